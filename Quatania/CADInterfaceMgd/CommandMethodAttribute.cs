using System;

namespace Quatania.CADInterfaceMgd
{
  /// <summary>Marks a method as a command of the CAD program: the host finds it by this type name
  /// and runs it under the given command name.</summary>
  [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
  public sealed class CommandMethodAttribute : Attribute
  {
    public CommandMethodAttribute(string globalName) : this(globalName, CommandFlags.Modal)
    {
    }

    public CommandMethodAttribute(string globalName, CommandFlags flags)
    {
      GlobalName = globalName;
      Flags = flags;
    }

    public string GlobalName { get; }
    public CommandFlags Flags { get; }
  }
}
