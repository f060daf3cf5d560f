/*
 * Wraps a pointer to a native GeolocationBase and decides, on dispose or finalization, how that
 * object is released. Callers get the pointer through getValidObject, which throws once release
 * has cleared it. An explicit Dispose resets and frees an owned object at once. The finalizer
 * instead hands it to the running application's hospice of discarded objects, or frees it itself
 * when no application is running but the native runtime reports ready. An unowned object is never
 * freed here: the wrapper only drops its pointer.
 */
using System;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.Exceptions;
using Autodesk.Revit.Proxy.Exceptions.Contexts;

namespace Autodesk.Revit.Proxy.DB.Geolocation
{
    internal unsafe class GeolocationBaseProxy : IDisposable
    {
        internal GeolocationBaseProxy(GeolocationBase * pInstance, bool owned)
        {
            m_pOwnedObject = pInstance;
            m_owned = owned;
            GC.KeepAlive(this);
        }
        ~GeolocationBaseProxy()
        {
            Dispose(false);
        }
        internal virtual void ReleaseUnmanagedResources(bool disposing)
        {
            GeolocationBase* proxyToBeDeleted = null;
            GeolocationBase* pObj = m_pOwnedObject;
            if (pObj != null)
            {
                if (!m_owned)
                {
                    // not owned: its owner releases it
                }
                else if (disposing)
                {
                    proxyToBeDeleted = pObj;
                    // The reset has to come before the memory is freed, because the other order
                    // would reset an object whose storage is already gone.
                    Module1.ResetGeolocationBase(proxyToBeDeleted);
                    Module1.delete((void*)proxyToBeDeleted, 8ul);
                }
                else if (Module1.GetRevitApplicationHandle() != null)
                {
                    DiscardedObjectsHospice* hospice = Module1.GetHospiceFromApplication(Module1.GetRevitApplicationHandle());
                    GeolocationBase* pObj_ = m_pOwnedObject;
                    Module1.DiscardGeolocationBase(hospice, pObj_);
                }
                else if (Module1.IsNativeRuntimeReady())
                {
                    proxyToBeDeleted = m_pOwnedObject;
                    if (proxyToBeDeleted != null)
                    {
                        Module1.ResetGeolocationBase(proxyToBeDeleted);
                        Module1.delete((void*)proxyToBeDeleted, 8ul);
                    }
                }
                // The pointer is cleared on every path, owned or not. After that, any
                // getValidObject call throws, and a second Dispose or a later finalizer finds
                // nothing to release.
                m_pOwnedObject = null;
            }
        }
        internal GeolocationBase * getNativeObjectAsGeolocationBase()
        {
            GeolocationBase * pObj = getValidObject();
            return pObj;
        }
        protected GeolocationBase * getValidObject()
        {
            GeolocationBase * pObj = m_pOwnedObject;
            if (pObj == null)
            {
                string msg = "Cannot access disposed object of type GeolocationBase.";
                FunctionIdProxy functionId = new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\gensrc\\APIGeolocationBaseProxy.cpp", 154, "Autodesk::Revit::Proxy::DB::Geolocation::GeolocationBaseProxy::getValidObject");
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
            // This keeps the wrapper reachable until Dispose has finished, so the finalizer cannot
            // start on another thread while the release is still running.
            GC.KeepAlive(this);
        }
        protected GeolocationBase* m_pOwnedObject;
        protected bool m_owned = true;
    }
}
