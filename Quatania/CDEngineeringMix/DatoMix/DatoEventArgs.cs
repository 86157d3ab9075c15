/*
 * Carries no data, so a handler learns only which object raised the event.
 */
using System;

namespace Quatania.CDEngineeringMix.DatoMix
{
  public class DatoEventArgs : EventArgs
  {
  }
}
