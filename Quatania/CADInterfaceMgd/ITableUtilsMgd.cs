namespace Quatania.CADInterfaceMgd
{
  public interface ITableUtilsMgd
  {
    int FindLayerByName(out ILayerIDMgd id, string nome, IDatabaseMgd db = null);
    int AddLayer(out ILayerIDMgd id, string nome, CADDatoArrayMgd props = null, IDatabaseMgd db = null);
    int FindTableRecord(out ITableRecordIDMgd id, int tabella, string nome, IDatabaseMgd db = null);
    int FindLayerNamesByNamePrefix(string prefisso, CADDatoArrayMgd nomi);
    int Insert(out IBlockIDMgd id, string nome, IDatabaseMgd origine, IDatabaseMgd destinazione, bool sovrascrivi);
  }
}
