namespace Quatania.CADInterfaceMgd
{
  public interface ITableUtilsMgd
  {
    int FindLayerByName(out ILayerIDMgd id, string nome, IDatabaseMgd db = null);
    int AddLayer(out ILayerIDMgd id, string nome, CADDatoArrayMgd props = null, IDatabaseMgd db = null);
    int FindTableRecord(out ITableRecordIDMgd id, int tabella, string nome, IDatabaseMgd db = null);
    int FindLayerNamesByNamePrefix(string prefisso, CADDatoArrayMgd nomi);
    // aggiunge a nomi (codice 2) i nomi dei record della tabella; il loro numero
    int GetTableRecordNames(int tabella, CADDatoArrayMgd nomi, IDatabaseMgd db = null);
    int Insert(out IBlockIDMgd id, string nome, IDatabaseMgd sorgente, IDatabaseMgd db, bool conserva);
    // aggiunge un record alla tabella (un nome di blocco "*X" è anonimo: il CAD lo numera)
    int AddTableRecord(out ITableRecordIDMgd id, int tabella, string nome, CADDatoArrayMgd dati, IDatabaseMgd db = null);
  }
}
