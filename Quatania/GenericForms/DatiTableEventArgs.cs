using System;
using Quatania.GenericDatoMgd;

namespace Quatania.GenericForms
{
  public delegate void DatiTableEventHandler(object sender, DatiTableEventArgs e);

  /// <summary>A record of a table (and the datum concerned) for the grid's events.</summary>
  public class DatiTableEventArgs : EventArgs
  {
    public int Tipo { get; set; }
    public IDatiRecord Record { get; set; }
    public DatoMgd Dato { get; set; }

    public DatiTableEventArgs()
    {
    }

    public DatiTableEventArgs(int tipo, IDatiRecord record, DatoMgd dato)
    {
      Tipo = tipo;
      Record = record;
      Dato = dato;
    }
  }
}
