namespace CDBIMUTILS
{
  /// <summary>A sewer network. Declared for the build: its 3D is issue 2 of 3 of parts 001-002.</summary>
  public class Sewer
  {
    public string NomeRete { get; set; } = "";
    public bool IsUsed { get; set; }

    public void Create3D()
    {
    }
  }
}
