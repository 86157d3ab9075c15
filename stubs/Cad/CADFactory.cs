// Stand-in for the CAD program's factory of utilities, over the in-memory drawing of CadDrawing.
using Quatania.CADInterfaceMgd;

namespace Quatania.CADFactoryMgd
{
  public static class CADFactory
  {
    private static readonly EntityUtils entityUtils = new EntityUtils();
    private static readonly GeneralUtils generalUtils = new GeneralUtils();
    private static readonly TableUtils tableUtils = new TableUtils();

    public static IEntityUtilsMgd GetEntityUtils() { return entityUtils; }
    public static IGeneralUtilsMgd GetGeneralUtils() { return generalUtils; }
    public static ITableUtilsMgd GetTableUtils() { return tableUtils; }
    public static IModelingUtilsMgd GetModelingUtils() { return modelingUtils; }
    private static readonly ModelingUtils modelingUtils = new ModelingUtils();
  }
}
