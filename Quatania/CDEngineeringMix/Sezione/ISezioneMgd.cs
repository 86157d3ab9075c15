using Quatania.CDFoundationMix;
using Quatania.GenericDatoMgd;

namespace Quatania.CDEngineeringMix.Sezione
{
  /// <summary>A cross section.</summary>
  public interface ISezioneMgd : ICDObjectMgd
  {
    public enum ESezMember
    {
      eSezNome = 1,
      eSezProg = 2,
      eSezLargSx = 3,
      eSezLargDx = 4,
      eSezLayer = 5,
    }

    // nome e layer in stringa, progressiva e larghezze in reale; 1 se il membro c'è
    int getDato(int membro, DatoMgd dato);
    int setDato(int membro, DatoMgd dato);
  
    // (CD_LOFT2 di 002) la matrice 4x4 dal sistema del cartiglio della sezione al disegno
    int GetMatrix3DSezTr(out double[,] mat);
  }
}
