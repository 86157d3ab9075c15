using System;
using Quatania.CDFoundationMix;
using Quatania.CDEngineeringMix;

namespace Quatania.CDLabels
{
    public class CDLabelsFactory : CDEngineeringFactory, IDisposable
    {
        public CDLabelsFactory()
            : base() { }

        private void ReleaseManaged() { }

        /// <summary>
        /// Forwards the type code to allocaICDObject unchanged, with no checks of its own.
        /// </summary>
        public override ICDObjectMgd AllocaICDObject(int tipo)
        {
            return allocaICDObject(tipo);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Managed cleanup runs only when the disposing argument is true, as it is from
            // Dispose(); false does nothing.
            if (disposing)
            {
                ReleaseManaged();
            }
        }

        /// <summary>
        /// Sealed, so subclasses extend cleanup by overriding Dispose(bool) instead.
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
