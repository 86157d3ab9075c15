using System;
using Quatania.GenericForms;

namespace Quatania.CDLabels
{
  /// <summary>
  /// The label styles of the styles folder, as a table of records; Modificato tells the observers
  /// (the forms showing it) that a style was added or removed.
  /// </summary>
  public interface ICDLabels_Observable : IDatiTable
  {
    event EventHandler Modificato;
    // scrive il file dello stile, e lo aggiunge se non c'è; 0 se il file non si può scrivere
    int Salva(IDatiRecord stile);
  }
}
