/*
 * Wraps a native IGeolocationServer pointer, cast up to IExternalServer, for the external-server
 * wrapper base, and is itself the base of the create and load server wrappers. Explicit disposal
 * runs the release hook and suppresses finalization, while finalization runs the hook alone. In
 * both cases base Dispose runs last, from a finally block, so it happens even if the hook throws.
 */
using System;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.Exceptions;
using Autodesk.Revit.Proxy.Exceptions.Contexts;

namespace Autodesk.Revit.Proxy.DB.Geolocation.Services
{
    internal unsafe partial class IGeolocationServerNativeWrapper : Autodesk.Revit.Proxy.DB.ExternalService.IExternalServerNativeWrapper, IGeolocationServerBase
    {
        internal IGeolocationServerNativeWrapper(IGeolocationServer * nativeIGeolocationServerInterface, bool owned) : 
                base((IExternalServer*)nativeIGeolocationServerInterface, owned)
        {
        }
        /// <summary>
        /// Passes owned as false explicitly; the one-argument constructors of the create and load
        /// wrappers reach this path.
        /// </summary>
        internal IGeolocationServerNativeWrapper(IGeolocationServer * nativeIGeolocationServerInterface) : base((IExternalServer*)nativeIGeolocationServerInterface, false)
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
        /// Empty here; an override frees extra unmanaged state and receives false when called from
        /// the finalizer.
        /// </summary>
        protected virtual void ReleaseUnmanagedResources(bool disposing)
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
                    Finalizing();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }
    }
}
