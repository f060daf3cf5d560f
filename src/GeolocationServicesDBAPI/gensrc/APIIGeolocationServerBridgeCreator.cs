/*
 * Registers one bridge creator for IGeolocationServerBase in MapOfBridgeCreators. create()
 * constructs it, the private constructor adds it to the map, and the static field holds the
 * registered instance.
 */
using Autodesk.Revit.Proxy.DB.Analysis;
using Autodesk.Revit.Proxy.DB.ExternalService;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Structure;
using Autodesk.Revit.Proxy.Exceptions;
using Autodesk.Revit.Proxy.Exceptions.Contexts;

namespace Autodesk.Revit.Proxy.DB.Geolocation.Services
{
    internal unsafe class IGeolocationServerBridgeCreator : InterfaceBridgeCreator
    {
        private IGeolocationServerBridgeCreator()
        {
            MapOfBridgeCreators.add(typeof(IGeolocationServerBase), this);
        }
        public static void create()
        {
            s_bridgeCreator = new IGeolocationServerBridgeCreator();
        }
        private static IGeolocationServerBridgeCreator s_bridgeCreator;
    }
}
