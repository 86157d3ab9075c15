namespace BIM_REGAPPS_MGD
{
  /// <summary>Names of the xdata applications of the BIM objects.</summary>
  public static class BimRegApps
  {
    public const string CD_BIM = "CD_BIM";
    public const string CD_BIM_PSET = "CD_BIM_PSET";
    public const string CD_BIM_QSET = "CD_BIM_QSET";
    public const string CD_BIM_CLASSIFICATION = "CD_BIM_CLASSIFICATION";
    public const string CD_BIM_MATERIAL = "CD_BIM_MATERIAL";
    public const string CD_BIM_VOLUME = "CD_BIM_VOLUME";
    // il tipo (CD-C_NETWORKS[4]) di un elemento di rete tecnologica che è un collegamento
    public const string LINK = "LINK";
  }
}
