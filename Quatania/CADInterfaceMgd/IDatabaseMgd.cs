namespace Quatania.CADInterfaceMgd
{
  /// <summary>A drawing database.</summary>
  public interface IDatabaseMgd
  {
  }
}
