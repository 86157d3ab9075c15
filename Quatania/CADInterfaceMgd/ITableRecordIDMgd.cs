namespace Quatania.CADInterfaceMgd
{
  /// <summary>A record of one of the drawing's tables (layer, block, style...).</summary>
  public interface ITableRecordIDMgd
  {
    int GetDato(CADDatoArrayMgd dati);
    int SetDato(CADDatoArrayMgd dati);
  }

  public interface ILayerIDMgd : ITableRecordIDMgd
  {
    int GetIsLocked(ref bool bloccato);
    int SetIsLocked(bool bloccato);
  }
}
