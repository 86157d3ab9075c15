/*
 * Gives each named DLL a message dictionary through one shared factory; these dictionaries return
 * every message unchanged.
 */
using System.Collections.Generic;

namespace Quatania.CDTranslatorMgd
{
  public interface IDizionarioMgd
  {
    string TrMsg(string msg);
    void scarica();
  }

  public abstract class IDizionarioFactoryMgd
  {
    /// <summary>
    /// The single factory instance that getFactory returns.
    /// </summary>
    private static readonly IDizionarioFactoryMgd factory = new DizionarioFactory();

    public static IDizionarioFactoryMgd getFactory()
    {
      return factory;
    }

    public abstract IDizionarioMgd getDizionario(string nomeDll);
  }

  internal class DizionarioFactory : IDizionarioFactoryMgd
  {
    private readonly Dictionary<string, IDizionarioMgd> dizionari = new Dictionary<string, IDizionarioMgd>();

    public override IDizionarioMgd getDizionario(string nomeDll)
    {
      // One dictionary per name: it is created on the first request and returned again on later
      // ones.
      if (!dizionari.TryGetValue(nomeDll, out IDizionarioMgd d))
        dizionari[nomeDll] = d = new Dizionario();
      return d;
    }
  }

  // i testi sono in italiano, la lingua di base: senza traduzioni il messaggio resta com'è
  internal class Dizionario : IDizionarioMgd
  {
    public string TrMsg(string msg)
    {
      return msg;
    }

    /// <summary>
    /// This dictionary holds nothing to release.
    /// </summary>
    public void scarica()
    {
    }
  }
}
