namespace Quatania.CADInterfaceMgd
{
  /// <summary>A drawing database.</summary>
  public interface IDatabaseMgd
  {
    // l'entità del disegno con quell'handle
    int GetEntityID(out IEntityIDMgd id, string handle);
  }
}
