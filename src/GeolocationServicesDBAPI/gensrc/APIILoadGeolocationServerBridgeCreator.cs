/*
 * Registers one bridge creator for ILoadGeolocationServerBase in MapOfBridgeCreators. create()
 * constructs it, the constructor adds it to the map, and the static field keeps the instance
 * referenced.
 */
using Autodesk.Revit.Proxy.DB.Analysis;
using Autodesk.Revit.Proxy.DB.ExternalService;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Structure;
using Autodesk.Revit.Proxy.Exceptions;
using Autodesk.Revit.Proxy.Exceptions.Contexts;

namespace Autodesk.Revit.Proxy.DB.Geolocation.Services
{
    internal unsafe class ILoadGeolocationServerBridgeCreator : InterfaceBridgeCreator
    {
        private ILoadGeolocationServerBridgeCreator()
        {
            MapOfBridgeCreators.add(typeof(ILoadGeolocationServerBase), this);
        }
        public static void create()
        {
            s_bridgeCreator = new ILoadGeolocationServerBridgeCreator();
        }
        private static ILoadGeolocationServerBridgeCreator s_bridgeCreator;
    }
}
