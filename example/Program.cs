// Plays Revit's part: starts the application, loads the module's bridges, and calls the geolocation proxies and converters.
using System;
using Autodesk.Revit.Proxy.DB.ExternalService;
using Autodesk.Revit.Proxy.DB.Geolocation;
using Autodesk.Revit.Proxy.DB.Geolocation.Services;
using Autodesk.Revit.Proxy.Exceptions;

internal static unsafe class Program
{
    private static void Main()
    {
        // Started before any bridge or proxy is used; CloseRevitApplication at the end of Main
        // pairs with it.
        Module1.StartRevitApplication();
        Module1.InvokeServerBridgeCreator();
        Module1.InvokeCreateServerBridgeCreator();
        Module1.InvokeLoadServerBridgeCreator();
        // True only when each base type maps to a creator of its matching bridge; && stops at the
        // first failed lookup.
        Console.WriteLine("Bridges registered: " + (MapOfBridgeCreators.find(typeof(IGeolocationServerBase)) is IGeolocationServerBridgeCreator
            && MapOfBridgeCreators.find(typeof(ICreateGeolocationServerBase)) is ICreateGeolocationServerBridgeCreator
            && MapOfBridgeCreators.find(typeof(ILoadGeolocationServerBase)) is ILoadGeolocationServerBridgeCreator));

        // The using disposes the proxy right after its one-line report.
        using (var geolocation = new BasicGeolocationProxy())
            Console.WriteLine("New BasicGeolocationProxy owns a native object: " + Module1.IsLiveBlock(geolocation.getNativeObjectAsGeolocationBase()));

        // The document's coordinate, handed over in its unique_ptr slot, and a reference to it.
        var coordinate = (GeographicalCoordinate*)Module1.AllocateMemory2(40);
        RouteKey slot;
        *(long*)&slot = (long)coordinate;
        GeographicalCoordinateProxy owner = null;
        Module1.ReadCoordinateProxy(&slot, ref owner, default);
        var reference = new GeographicalCoordinateProxy(coordinate, false);
        // True then True shows the pointer moved out of the slot into owner.
        Console.WriteLine("Owning proxy valid: " + owner.IsValidObject + ", slot emptied: " + (*(long*)&slot == 0L));
        Console.WriteLine("Referencing proxy valid: " + reference.IsValidObject);

        AString nativeText = default;
        string text = "Zürich, EPSG:2056";
        Module1.ToNativeString(ref text, &nativeText, null);
        // Clearing text means the printed value can only come from reading nativeText back.
        text = null;
        Module1.ReadNativeString(&nativeText, ref text);
        Console.WriteLine("String both ways: " + text);
        Guid id = new Guid("0f8fad5b-d9cb-469f-a165-70867728950e"), back = default;
        GUIDvalue nativeId;
        Module1.ToNativeGuidRef(ref id, &nativeId, null);
        // back starts as default, so the printed Guid is rebuilt from nativeId.
        Module1.ToManagedGuid(&nativeId, ref back);
        Console.WriteLine("Guid both ways: " + back);

        // Disposes the owner while reference still wraps the same coordinate; the next lines show
        // how reference then behaves.
        owner.Dispose();
        Console.WriteLine("After disposing the owner, the reference is valid: " + reference.IsValidObject);
        try
        {
            reference.getNativeObjectAsGeographicalCoordinate();
        }
        catch (InvalidObjectExceptionProxy e)
        {
            Console.WriteLine("Reference access: " + e.Message);
        }
        reference.Dispose();

        try
        {
            GeographicalCoordinate* target = null;
            owner = null;
            // Converts a null proxy with the Default option; any exception is printed by type name
            // and message.
            Module1.ToNativeGeographicalCoordinate(ref owner, &target, new ManagedProxyToNativeParameter("coordinate", ManagedProxyToNativeOption.Default));
        }
        catch (Exception e)
        {
            Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message);
        }
        Module1.CloseRevitApplication();
    }
}
