namespace Quatania.CADInterfaceMgd
{
  /// <summary>
  /// A polyline: its vertices go in and out as one item of group code 10 holding an array of
  /// points (code 10 each).
  /// </summary>
  public interface IPolylineIDMgd : IEntityIDMgd
  {
    int GetVertexes(CADDatoArrayMgd dati);
    int SetVertexes(CADDatoArrayMgd dati);
  
    // trasforma l'entità con la matrice 4x4
    int TransformBy(double[,] mat);
    int EraseVertex(int indice);
  }
}
