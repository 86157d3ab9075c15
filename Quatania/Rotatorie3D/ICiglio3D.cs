/*
 * Interface through which the forms and charts work on one edge line of the roundabout: its length
 * and description, its calculation mode and reference ciglio, its point groups per mode, chart
 * display flags, parallel-plane settings and picking a progressive from a drawing point.
 */
using Quatania.CADInterfaceMgd;
using Quatania.CDFoundationMix.Group;
using Quatania.GenericDatoMgd;

namespace Quatania.Rotatorie3D
{
  public interface ICiglio3D
  {
    string getDescrizione();
    double getLunghezza();
    int getCodiceEnum();
    int getTipoCalcolo();
    void setTipoCalcolo(int tipoCalcolo);
    void setProfRif(int codice);
    ICiglio3D getCiglioRif();
    IGroup getPunti(int tipoCalcolo);
    int getTipiCalcolo(CADDatoArrayMgd tipi);
    CADDatoArrayMgd getPuntiAltCiglio(int tipoGruppo);
    int getVisualizzaSuGrafico(int tipoGruppo);
    void setVisualizzaSuGrafico(int tipoGruppo, int visualizza);
    int getUsaPianoParallelo();
    void setUsaPianoParallelo(int usa);
    void setDiffQuotaPiani(double diff);
    void highlight(double prog);
    int getProgDaPunto(ref double prog, Point3DMgd pt);
  }
}
