/*
 * Declares the CAD entity operations the program calls through an interface. It covers picking an
 * entity or polyline, getting selection sets, drawing entities, polylines and block references,
 * and erasing. Each method returns an int, and any new id or picked point comes back in out
 * parameters.
 */
using Quatania.GenericDatoMgd;

namespace Quatania.CADInterfaceMgd
{
  public interface IEntityUtilsMgd
  {
    int SelEntity(string prompt, out IEntityIDMgd id, out Point3DMgd pt);
    int SSGetEntity(CADDatoArrayMgd result, string mode, CADDatoArrayMgd punti, Point3DMgd pt, CADDatoArrayMgd filtro, int flag = 0);
    int DrawEntity(out IEntityIDMgd id, int tipo, CADDatoArrayMgd dati, ITableRecordIDMgd blocco);
    int EraseEntity(IEntityIDMgd id);
    int DrawBlockRef(out IBlockRefIDMgd id, ITableRecordIDMgd blocco, CADDatoArrayMgd dati, ITableRecordIDMgd spazio = null);
    int SelPolyline(string prompt, out IPolylineIDMgd id, out Point3DMgd pt);
    // inserisce il blocco del file di disegno
    int DrawBlockRef(out IBlockRefIDMgd id, string fileDisegno, CADDatoArrayMgd dati);
    int DrawPolyline(out IPolylineIDMgd id, int tipo, CADDatoArrayMgd dati, ITableRecordIDMgd blocco);
  }
}
