using System;
using Quatania.CADInterfaceMgd;
using Quatania.CDFoundationMix;
using Quatania.GenericDatoMgd;

namespace Quatania.CDEngineeringMix.Sezione
{
  public class CDSezione : CDObject, ISezioneMgd
  {
    public string Nome = "";
    public double Prog;
    public double LargSx;
    public double LargDx;
    public string Layer = "0";
    // l'entità della sezione nel disegno, null finché non è disegnata
    public IEntityIDMgd Id;

    public CDSezione(int _classe)
    {
      classe = _classe;
    }

    public int getDato(int membro, DatoMgd dato)
    {
      switch ((ISezioneMgd.ESezMember)membro)
      {
        case ISezioneMgd.ESezMember.eSezNome: dato.stringa = Nome; return 1;
        case ISezioneMgd.ESezMember.eSezProg: dato.reale = Prog; return 1;
        case ISezioneMgd.ESezMember.eSezLargSx: dato.reale = LargSx; return 1;
        case ISezioneMgd.ESezMember.eSezLargDx: dato.reale = LargDx; return 1;
        case ISezioneMgd.ESezMember.eSezLayer: dato.stringa = Layer; return 1;
      }
      return 0;
    }

    public int setDato(int membro, DatoMgd dato)
    {
      switch ((ISezioneMgd.ESezMember)membro)
      {
        case ISezioneMgd.ESezMember.eSezNome: Nome = dato.stringa; return 1;
        case ISezioneMgd.ESezMember.eSezProg: Prog = dato.reale; return 1;
        case ISezioneMgd.ESezMember.eSezLargSx: LargSx = dato.reale; return 1;
        case ISezioneMgd.ESezMember.eSezLargDx: LargDx = dato.reale; return 1;
        case ISezioneMgd.ESezMember.eSezLayer: Layer = dato.stringa; return 1;
      }
      return 0;
    }
  
    // dal sistema del cartiglio (x distanza dall'asse, positiva a destra nel verso delle
    // progressive; y quota) al disegno, nel punto del tracciato alla progressiva della sezione
    public int GetMatrix3DSezTr(out double[,] mat)
    {
      mat = null;
      if (Asse == null || Asse.PuntoAProg(Prog, out Point3DMgd p, out double a) == 0)
        return 0;
      mat = new double[,] { { Math.Sin(a), 0, Math.Cos(a), p.x }, { -Math.Cos(a), 0, Math.Sin(a), p.y }, { 0, 1, 0, 0 }, { 0, 0, 0, 1 } };
      return 1;
    }

    // il tracciato delle sezioni caricate da caricaSezioniPlanimetriche
    public Tracciato.CDTracciato Asse;
  }
}
