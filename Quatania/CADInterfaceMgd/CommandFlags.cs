using System;

namespace Quatania.CADInterfaceMgd
{
  /// <summary>How the CAD program runs a command: in the document (Modal) or in the application's
  /// context (Session).</summary>
  [Flags]
  public enum CommandFlags
  {
    Modal = 0,
    Session = 0x200000,
  }
}
