namespace Quatania.CADInterfaceMgd
{
  /// <summary>A drawing database.</summary>
  public interface IDatabaseMgd
  {
    int GetEntityID(out IEntityIDMgd id, string handle);
  }
}
