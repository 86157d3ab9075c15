namespace Quatania.CADInterfaceMgd
{
  /// <summary>
  /// A block reference (INSERT). GetAttributes fills each requested code (2 tag, 1 value, 8 layer,
  /// ...) with an array holding that code's value for every attribute, in the same order;
  /// SetAttributes writes such arrays back.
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
