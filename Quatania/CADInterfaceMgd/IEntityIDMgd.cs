/*
 * Handle to one drawing entity: its data, layer, color, xdata and handle go in and out through
 * CADDatoArrayMgd requests and int results.
 */
namespace Quatania.CADInterfaceMgd
{
  public interface IEntityIDMgd
  {
    int GetGraphicalType();
    int GetXData(CADDatoArrayMgd dati);
    int GetXData(string app, CADDatoArrayMgd dati);
    int SetXData(CADDatoArrayMgd dati);
    int GetDato(CADDatoArrayMgd dati);
    int SetDato(CADDatoArrayMgd dati);
    int GetLayer(ref string layer);
    int SetLayer(string layer);
    int SetColor(int colore);
    int GetAsciiHandle(ref string handle);
    bool IsNull();
    bool IsValid();
  }
}
