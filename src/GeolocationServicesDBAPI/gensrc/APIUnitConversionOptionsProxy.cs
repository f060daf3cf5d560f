/*
 * Owns or borrows a native UnitConversionOptions pointer and frees it when owned. The
 * parameterless constructor creates a new native object through Module1 and keeps m_owned at its
 * default of true. The other constructor adopts a given pointer with the caller's ownership flag.
 * Accessors go through getValidObject, which throws once the pointer is cleared. Dispose and the
 * finalizer both end in ReleaseUnmanagedResources, which nulls the pointer so later calls do
 * nothing.
 */
using System;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.Exceptions;
using Autodesk.Revit.Proxy.Exceptions.Contexts;

namespace Autodesk.Revit.Proxy.DB.Geolocation.Services
{
    internal unsafe class UnitConversionOptionsProxy : IDisposable
    {
        internal UnitConversionOptionsProxy()
        {
            m_pOwnedObject = Module1.CreateUnitConversionOptions();
            // Keeps this instance reachable until construction finishes, so the finalizer cannot
            // run on a half-built proxy.
            GC.KeepAlive(this);
        }
        internal UnitConversionOptionsProxy(UnitConversionOptions * pInstance, bool owned)
        {
            m_pOwnedObject = pInstance;
            m_owned = owned;
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Finalizer path: passes false, so release prefers the application's hospice over an
        /// immediate delete.
        /// </summary>
        ~UnitConversionOptionsProxy()
        {
            Dispose(false);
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
        /// Frees only owned pointers. Explicit disposal resets and deletes the 16-byte object at
        /// once. On the finalizer path, the object goes to the application's hospice if an
        /// application handle exists. Otherwise it is deleted directly only when the native runtime
        /// is ready, and left alone if not. Whenever the pointer was non-null it is then cleared,
        /// so a second call is a no-op.
        /// </summary>
        internal virtual void ReleaseUnmanagedResources(bool disposing)
        {
            UnitConversionOptions* proxyToBeDeleted = null;
            UnitConversionOptions* pObj = m_pOwnedObject;
            if (pObj != null)
            {
                if (!m_owned)
                {
                    // not owned: its owner releases it
                }
                else if (disposing)
                {
                    proxyToBeDeleted = pObj;
                    Module1.ResetUnitConversionOptions(proxyToBeDeleted);
                    Module1.delete((void*)proxyToBeDeleted, 16ul);
                }
                else if (Module1.GetRevitApplicationHandle() != null)
                {
                    DiscardedObjectsHospice* hospice = Module1.GetHospiceFromApplication(Module1.GetRevitApplicationHandle());
                    UnitConversionOptions* pObj_ = m_pOwnedObject;
                    Module1.DiscardUnitConversionOptions(hospice, pObj_);
                }
                else if (Module1.IsNativeRuntimeReady())
                {
                    proxyToBeDeleted = m_pOwnedObject;
                    if (proxyToBeDeleted != null)
                    {
                        Module1.ResetUnitConversionOptions(proxyToBeDeleted);
                        Module1.delete((void*)proxyToBeDeleted, 16ul);
                    }
                }
                m_pOwnedObject = null;
            }
        }
        internal UnitConversionOptions * getNativeObjectAsUnitConversionOptions()
        {
            UnitConversionOptions * pObj = getValidObject();
            return pObj;
        }
        protected UnitConversionOptions * getValidObject()
        {
            UnitConversionOptions * pObj = m_pOwnedObject;
            if (pObj == null)
            {
                // Reached after disposal, or when the proxy was built with a null pointer.
                string msg = "Cannot access disposed object of type UnitConversionOptions.";
                FunctionIdProxy functionId = new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\gensrc\\APIUnitConversionOptionsProxy.cpp", 154, "Autodesk::Revit::Proxy::DB::Geolocation::Services::UnitConversionOptionsProxy::getValidObject");
                throw new InvalidObjectExceptionProxy(functionId, msg);
            }
            return pObj;
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseUnmanagedResources(true);
                GC.SuppressFinalize(this);
            }
            else
            {
                ReleaseUnmanagedResources(false);
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        protected UnitConversionOptions* m_pOwnedObject;
        protected bool m_owned = true;
    }
}
