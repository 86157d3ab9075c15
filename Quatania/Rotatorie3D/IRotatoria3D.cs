/*
 * Interface of a 3D roundabout: reading it from the drawing, recomputing, drawing its 3D edges,
 * exporting profiles and reading or changing its drawing settings.
 */
using Quatania.CADInterfaceMgd;
using Quatania.CDFoundationMix.Group;
using Quatania.GenericDatoMgd;

namespace Quatania.Rotatorie3D
{
  public interface IRotatoria3D
  {
    int disegna(IEntityIDMgd id);
    int disegna3D(ICiglio3D ciglio);
    void liberaPtr();
    IGroup getCigli();
    string getNome();
    int aggiorna();
    int esporta(Point3DMgd pt);
    int ricalcola(ICiglio3D ciglio, int operazione, int tipoGruppo, IGroupMember membro, DatoMgd dato);
    int getDato(int tipo_dato, DatoMgd dato);
    int setDato(DatoMgd dato);
  }
}
