/*
 * Wraps natively allocated objects, chosen by an integer type code, in managed wrappers, recovers
 * the native pointer from a wrapper, and follows the Dispose(bool) pattern.
 */
namespace Quatania.CDGeometryMix;
using System;

using Quatania.CDFoundationMix;


public class CDGeometryFactory : ICDFactory, IDisposable
{
	public CDGeometryFactory()
	{
	}

	private void ReleaseManagedResources()
	{
	}

	public override ICDObjectMgd AllocaICDObject(int type)
	{
		return allocaICDObject(type);
	}

	public static unsafe ICDObject *getICDObjectUnwrapped(ICDObjectMgd cdObjMgd)
	{
		if (cdObjMgd == null)
		{
			return null;
		}

		// A wrapper that is not a CDObjectMgd makes this cast throw InvalidCastException instead
		// of returning null.
		return (ICDObject*)((CDObjectMgd)cdObjMgd).getPtr();
	}

	public static unsafe ICDObjectMgd allocaICDObject(int type)
	{
		return getICDObjectWrapper(AllocazioneNativa.allocaICDObject(type));
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			ReleaseManagedResources();
		}
	}

	public sealed override void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
