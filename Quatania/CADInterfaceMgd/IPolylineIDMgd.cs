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
    int EraseVertex(int indice);
    // matrice 4x4 di rototraslazione applicata ai vertici
    int TransformBy(double[,] matrice);
  }
}
