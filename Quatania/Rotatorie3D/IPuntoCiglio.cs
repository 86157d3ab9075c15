/*
 * Data access and setup of one point in a ciglio's group.
 */
using Quatania.GenericDatoMgd;

namespace Quatania.Rotatorie3D
{
  public interface IPuntoCiglio
  {
    int getDato(int tipo_dato, DatoMgd dato);
    int setDato(DatoMgd dato);
    int getCDIstanceType();
    void inizializza(ICiglio3D ciglio, bool daCiglio);
  }
}
