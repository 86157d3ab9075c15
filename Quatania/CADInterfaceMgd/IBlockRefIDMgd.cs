namespace Quatania.CADInterfaceMgd
{
  /// <summary>
  /// A block reference (INSERT). Its attributes go in and out as parallel arrays: each request
  /// code (2 tag, 1 value, 8 layer) gets an array with one item per attribute.
  /// </summary>
  public interface IBlockRefIDMgd : IEntityIDMgd
  {
    int GetAttributes(CADDatoArrayMgd dati);
    int SetAttributes(CADDatoArrayMgd dati);
    // esplode il blocco nelle sue entità; trasforma con la matrice 4x4
    int Explode();
    int TransformBy(double[,] mat);
  }
}
