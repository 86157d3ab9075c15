namespace CDBIMUTILS
{
  /// <summary>A sewer network, by name. Create3D does nothing: no sewer network model is here.</summary>
  public class Sewer
  {
    public string NomeRete { get; set; } = "";
    public bool IsUsed { get; set; }

    public void Create3D()
    {
    }
  }
}
