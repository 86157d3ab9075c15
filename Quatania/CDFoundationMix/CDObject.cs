namespace Quatania.CDFoundationMix
{
  /// <summary>
  /// Common part of the CD objects written in managed code: nothing native to release, a copy is
  /// a member-wise clone, the class is the coreClass the object was made for.
  /// </summary>
  public abstract class CDObject : ICDObjectMgd
  {
    protected int classe;

    public virtual void liberaPtr() { }
    public object getCopia() { return MemberwiseClone(); }
    public virtual bool isValido() { return true; }
    public int isA(int tipo) { return tipo == classe ? 1 : 0; }
    public bool isPtrEqual(ICDObjectMgd altro) { return ReferenceEquals(this, altro); }
  }
}
