namespace Quatania.CDFoundationMix
{
  /// <summary>Base of the factories of CD objects: a new object by interface type, the managed
  /// wrapper of an unmanaged one.</summary>
  public abstract class ICDFactory
  {
    public abstract ICDObjectMgd AllocaICDObject(int type);

    public virtual void Dispose()
    {
    }

    protected static unsafe ICDObjectMgd getICDObjectWrapper(ICDObject* p)
    {
      return p == null ? null : new CDObjectMgd(p);
    }
  }
}
