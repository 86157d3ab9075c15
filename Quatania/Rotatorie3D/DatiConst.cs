namespace Quatania.Rotatorie3D
{
  /// <summary>
  /// Codes of the 3D roundabout: data of the points and of the settings, getDato flags, calculation
  /// modes (below 1000), ciglio codes (multiples of 1000, packed with a mode in getTipiCalcolo).
  /// </summary>
  public static class DatiConst
  {
    public const int PROG = 21001;
    public const int QUOTA = 21002;
    public const int PENDENZA = 21003;
    public const int QUOTA_CIGLIO = 21004;
    public const int DIFF_QUOTA = 21005;

    // impostazioni della rotatoria
    public const int LAYER_3D = 21010;
    public const int COLORE_3D = 21011;
    public const int LAYER_ESPORTA = 21012;
    public const int SCALA_VERTICALE = 21013;

    public const int DATIFOUND = 1;
    public const int DATICOMPILED = 2;
    public const int DATIFOUNDCOMPILED = 3;

    public const int TIPO_CALCOLO_VERTICE = 1;
    public const int TIPO_CALCOLO_PIANO = 2;
    public const int TIPO_CALCOLO_PENDENZA = 3;
    public const int TIPO_CALCOLO_VERIFICA = 4;

    public const int INTERNO = 1000;
    public const int ESTERNO = 2000;

    // tipo di un gruppo di punti = GRUPPO_PUNTI + modo di calcolo
    public const int GRUPPO_PUNTI = 5050;
  }
}
