using System.Collections;

namespace Quatania.CDChartElements
{
  /// <summary>The procedures a host offers under one group (scenario); enumerating the group gives
  /// its procedures.</summary>
  public interface IChartProcedureGroup : IEnumerable
  {
    string Name { get; }
    string GroupName { get; }
    IEnumerable Procedures { get; }
  }
}
