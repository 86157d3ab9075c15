/*
 * Keeps group members in memory, each one wrapping the object passed to Aggiungi, and enumerates
 * them in the order they were added.
 */
using System.Collections;
using System.Collections.Generic;

namespace Quatania.CDFoundationMix.Group
{
  public class CDGroup : IGroup
  {
    private readonly List<IGroupMember> membri = new List<IGroupMember>();

    public int Count { get { return membri.Count; } }

    public void Aggiungi(object contenuto)
    {
      membri.Add(new CDGroupMember(contenuto));
    }

    public void Svuota()
    {
      membri.Clear();
    }

    /// <summary>
    /// The enumerator yields the CDGroupMember wrappers, not the objects added; getContenuto
    /// reaches those.
    /// </summary>
    public IEnumerator GetEnumerator() { return membri.GetEnumerator(); }

    public void liberaPtr()
    {
    }

    /// <summary>
    /// getTipo always returns 0, and this class never raises the three record events.
    /// </summary>
    public int getTipo() { return 0; }
    public event Quatania.GenericForms.DatiTableEventHandler RecordAdded;
    public event Quatania.GenericForms.DatiTableEventHandler RecordChanged;
    public event Quatania.GenericForms.DatiTableEventHandler RecordRemoved;
  }
}
