using Quatania.GenericDatoMgd;

namespace Quatania.CADInterfaceMgd
{
  public interface IGeneralUtilsMgd
  {
    void Prompt(string msg);
    void UpdateDisplay();
    int LockCurDoc(bool lockDoc);
    int GetPoint(Point3DMgd basePt, string prompt, out Point3DMgd pt);
    int GetInt(string prompt, ref int valore);
    int GetReal(string prompt, ref double valore);
    int GetString(int spazi, string prompt, out string valore);
    int GetCurDb(out IDatabaseMgd db);
    int ReadDbFromFile(out IDatabaseMgd db, string file);
  }
}
