using Quatania.CDEngineeringMix.Sezione;
using Quatania.CDFoundationMix;
using Quatania.GenericDatoMgd;

namespace Quatania.CDEngineeringMix.Tracciato
{
  /// <summary>An alignment.</summary>
  public interface ITracciato : ICDObjectMgd
  {
    // dato.tipo: 22400 nome, 22403 nome interno, 22153 progressiva iniziale, 22154 finale;
    // il bit 0 del risultato dice che il dato c'è
    int getDato(DatoMgd dato);
    // progressiva del punto del tracciato più vicino a pt; 1 se trovata
    int getDatiSuPunto(Point3DMgd pt, ref double pk);
    // disegna le sezioni della raccolta; il numero di sezioni disegnate (0: nessuna)
    int DisegnaSezioniPlanimetriche(ISezioniMgd sezioni, int modo);
    int DisegnaSezionePlanimetrica(ISezioneMgd sezione);
    Quatania.CADInterfaceMgd.IEntityIDMgd getEntityID();
    // il cartiglio di profilo del tracciato, null se non c'è
    GestOggetto.IGestioneOggettoMgd getCartiglioProfilo();
  
    // le sezioni planimetriche del tracciato nella raccolta (CD_LOFT2 di 002)
    int caricaSezioniPlanimetriche(ISezioniMgd sezioni);
    // punto e azimut (radianti dall'asse x) alla progressiva; ptInc e pendenza il tracciato in
    // pianta non li ha: ptInc resta com'è, pendenza 0. 0 se la progressiva è fuori
    int getDatiAProg(double pk, Point3DMgd pt, ref double azimut, Point3DMgd ptInc, ref double pendenza);
    // carica il tracciato dell'entità; 0 se non è un tracciato
    int caricaDaId(Quatania.CADInterfaceMgd.IEntityIDMgd id);
  }
}
