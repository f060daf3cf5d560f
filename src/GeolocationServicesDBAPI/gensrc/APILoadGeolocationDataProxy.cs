/*
 * Proxy for a native LoadGeolocationData, handed to GeolocationDataProxy as a GeolocationData
 * pointer. Dispose runs the release hook, suppressing finalization when disposal is explicit, then
 * calls base Dispose in a finally block.
 */
using System;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.Exceptions;
using Autodesk.Revit.Proxy.Exceptions.Contexts;

namespace Autodesk.Revit.Proxy.DB.Geolocation.Services
{
    internal unsafe class LoadGeolocationDataProxy : GeolocationDataProxy
    {
        internal LoadGeolocationDataProxy(LoadGeolocationData * pInstance, bool owned) : base((GeolocationData*)pInstance, owned)
        {
        }
        internal LoadGeolocationDataProxy(LoadGeolocationData * pInstance) : base((GeolocationData*)pInstance)
        {
        }
        private void Deleting()
        {
            ReleaseUnmanagedResources(true);
            GC.SuppressFinalize(this);
        }
        private void Finalizing()
        {
            ReleaseUnmanagedResources(false);
        }
        /// <summary>
        /// Empty here; an override frees extra unmanaged state and gets false when reached from the
        /// finalizer.
        /// </summary>
        internal virtual void ReleaseUnmanagedResources(bool disposing)
        {
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Deleting();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                try
                {
                    // Calls the hook directly instead of through Finalizing; both run
                    // ReleaseUnmanagedResources(false), so the effect is the same.
                    ReleaseUnmanagedResources(false);
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }
    }
}
