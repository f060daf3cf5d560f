// Stand-in for Revit's managed proxy framework: function ids, the proxy exceptions, the managed-to-native
// parameter, the bridge-creator map, the external server wrapper, and the proxies and converters of the
// other Revit modules (Transform, ForgeTypeId, XYZ, ExternalServiceId, string, Guid).
using System;
using System.Collections.Generic;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.ExternalService;
using Autodesk.Revit.Proxy.Exceptions;

internal enum ManagedProxyToNativeOption { Default, ReturnNullWithNoValidationError }

internal class ManagedProxyToNativeParameter
{
    internal ManagedProxyToNativeParameter(string argName, ManagedProxyToNativeOption option) { ArgName = argName; Option = option; }
    internal string ArgName { get; }
    internal ManagedProxyToNativeOption Option { get; }
    public override string ToString() => "The input argument \"" + ArgName + "\" should not be null.";
}

namespace Autodesk.Revit.Proxy.Exceptions
{
    internal class FunctionIdProxy
    {
        internal FunctionIdProxy(string file, int line, string function) { }
    }

    internal class InvalidObjectExceptionProxy : InvalidOperationException
    {
        internal InvalidObjectExceptionProxy(FunctionIdProxy functionId, string message) : base(message) { }
    }

    internal class InternalExceptionProxy : Exception
    {
        internal InternalExceptionProxy(FunctionIdProxy functionId, string message) : base(message) { }
    }

    internal class ArgumentNullExceptionProxy : ArgumentNullException
    {
        internal ArgumentNullExceptionProxy(FunctionIdProxy functionId, string argName, string message) : base(argName, message) { }
    }
}

namespace Autodesk.Revit.Proxy.DB.ExternalService
{
    internal class InterfaceBridgeCreator { }

    internal static class MapOfBridgeCreators
    {
        private static readonly Dictionary<Type, InterfaceBridgeCreator> s_creators = new Dictionary<Type, InterfaceBridgeCreator>();
        internal static void add(Type type, InterfaceBridgeCreator creator) { lock (s_creators) s_creators[type] = creator; }
        internal static InterfaceBridgeCreator find(Type type) { lock (s_creators) return s_creators.TryGetValue(type, out InterfaceBridgeCreator creator) ? creator : null; }
    }

    internal unsafe class IExternalServerNativeWrapper : IDisposable
    {
        private IExternalServer* m_pServer;
        private readonly bool m_owned;
        internal IExternalServerNativeWrapper(IExternalServer* server, bool owned) { m_pServer = server; m_owned = owned; }
        ~IExternalServerNativeWrapper() { Dispose(false); }
        protected virtual void Dispose(bool disposing)
        {
            if (m_owned && m_pServer != null) Module1.delete(m_pServer);
            m_pServer = null;
        }
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    }

    internal class ExternalServiceIdProxy
    {
        internal ExternalServiceIdProxy(Guid guid) { Guid = guid; }
        internal Guid Guid { get; }
    }
}

namespace Autodesk.Revit.Proxy.DB
{
    internal unsafe class TransformProxy : IDisposable
    {
        private TransformBlock* m_pObject;
        private readonly bool m_owned;
        internal TransformProxy(TransformBlock* p, bool owned) { m_pObject = p; m_owned = owned; }
        internal TransformBlock* getNativeObjectAsTrf() => m_pObject;
        public void Dispose()
        {
            if (m_owned) Module1.FreeBasicInstance(m_pObject);
            m_pObject = null;
        }
    }

    internal unsafe class ForgeTypeIdProxy : IDisposable
    {
        private ForgeTypeId* m_pObject;
        private readonly bool m_owned;
        internal ForgeTypeIdProxy(ForgeTypeId* p, bool owned) { m_pObject = p; m_owned = owned; }
        internal ForgeTypeId* getNativeObjectAsForgeTypeId() => m_pObject;
        public void Dispose()
        {
            if (m_owned && m_pObject != null) { Module1.ResetTypeId(m_pObject); Module1.ReleaseHandle(m_pObject); }
            m_pObject = null;
        }
    }

    internal class XYZProxy
    {
        internal XYZProxy(double x, double y, double z) { X = x; Y = y; Z = z; }
        internal double X { get; }
        internal double Y { get; }
        internal double Z { get; }
    }
}

internal unsafe partial class Module1
{
    internal static void ConvertTransformToProxy(SessionKey* nativeObj, ref TransformProxy managedObj)
    {
        TransformBlock* p = TakeTransform(nativeObj);
        managedObj = p == null ? null : new TransformProxy(p, true);
    }

    internal static void ConvertTransformToProxy(TransformBlock* nativeObj, ref TransformProxy managedObj)
    {
        managedObj = nativeObj == null ? null : new TransformProxy(nativeObj, false);
    }

    internal static void ConvertForgeTypeIdToProxy(StreamPosition* nativeObj, ref ForgeTypeIdProxy managedObj)
    {
        ForgeTypeId* p = TakeForgeTypeId(nativeObj);
        managedObj = p == null ? null : new ForgeTypeIdProxy(p, true);
    }

    internal static void ConvertForgeTypeIdToProxy(ForgeTypeId* nativeObj, ref ForgeTypeIdProxy managedObj)
    {
        managedObj = nativeObj == null ? null : new ForgeTypeIdProxy(nativeObj, false);
    }

    // A null value is left as it is, unless the parameter asks for validation.
    private static bool IsNullValue(object managedObj, ManagedProxyToNativeParameter convParam, string function)
    {
        if (managedObj != null) return false;
        if (convParam != null && convParam.Option != ManagedProxyToNativeOption.ReturnNullWithNoValidationError)
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("ProxyFramework", 0, function), convParam.ArgName, convParam.ToString());
        return true;
    }

    internal static void ConvertXYZProxyToNative(XYZProxy managedObj, XYZUtils.XYZ* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (IsNullValue(managedObj, convParam, "APIXYZProxyTypeConverter::ManagedToNative")) return;
        nativeObj->X = managedObj.X;
        nativeObj->Y = managedObj.Y;
        nativeObj->Z = managedObj.Z;
    }

    internal static void ConvertStringToNative(string managedObj, AString* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (IsNullValue(managedObj, convParam, "APIStringTypeConverter::ManagedToNative")) return;
        SetAString(nativeObj, managedObj);
    }

    internal static void ConvertGuidFromNative(GUIDvalue* nativeObj, ref Guid managedObj)
    {
        managedObj = *(Guid*)nativeObj;
    }

    internal static void ConvertGuidToNative(ref Guid managedObj, GUIDvalue* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        *(Guid*)nativeObj = managedObj;
    }

    internal static void ConvertExternalServiceIdToNative(ExternalServiceIdProxy managedObj, ExternalServiceId* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (IsNullValue(managedObj, convParam, "APIExternalServiceIdProxyTypeConverter::ManagedToNative")) return;
        *(Guid*)nativeObj = managedObj.Guid;
    }
}
