/*
 * Keeps a named group of chart procedures, tagged with a group name, in one private list. Add
 * appends to the list in call order, without checking for null or duplicates, and both Procedures
 * and GetEnumerator read that same list.
 */
using System.Collections;
using System.Collections.Generic;
using Quatania.CDChartElements;

namespace Quatania.Examples.StyleEditor
{
  /// <summary>A group of procedures the host offers to the editor.</summary>
  public class GruppoProcedure : IChartProcedureGroup
  {
    private readonly List<IChartProcedure> _procedure = new List<IChartProcedure>();

    public GruppoProcedure(string nome, string gruppo)
    {
      Name = nome;
      GroupName = gruppo;
    }

    public string Name { get; private set; }
    public string GroupName { get; private set; }
    /// <summary>
    /// Gives the list itself rather than a copy, so procedures added later show up through it too.
    /// </summary>
    public IEnumerable Procedures { get { return _procedure; } }

    public void Add(IChartProcedure proc)
    {
      _procedure.Add(proc);
    }

    public IEnumerator GetEnumerator()
    {
      return _procedure.GetEnumerator();
    }
  }
}
