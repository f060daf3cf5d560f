/*
 * Checks when the native objects behind geolocation proxies are freed, both through explicit
 * Dispose and through garbage collection. MakeOwning builds an owning proxy of each root class
 * through a constructor, a Take function over a pointer slot, or a Creator. It returns that proxy
 * with the raw pointer and a delegate that reads the pointer back through the proxy. The tests
 * compare owning and non-owning proxies and Revit's own deletion of referenceable objects. They
 * also check what finalization does with and without a running application, where undisposed
 * owners are kept by the hospice, and IsLiveBlock and HospiceHolds report the state of each block.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Autodesk.Revit.Proxy.DB.Geolocation;
using Autodesk.Revit.Proxy.DB.Geolocation.Services;
using Autodesk.Revit.Proxy.Exceptions;
using Xunit;

public unsafe class ProxyLifetimeTests
{
    /// <summary>
    /// Message that every access through a proxy carries once the document object under it has been
    /// deleted.
    /// </summary>
    const string Deleted = "The referenced object is not valid, possibly because it has been deleted from the database, or its creation was undone.";

    /// <summary>
    /// A geographical coordinate is a 40-byte block, freed in these tests either by its owning
    /// proxy or by Revit's deletion.
    /// </summary>
    static GeographicalCoordinate* NewCoordinate() => (GeographicalCoordinate*)Module1.AllocateMemory2(40);

    [Fact]
    public void OwningProxyDestroysAndFreesItsObjectOnce()
    {
        GeographicalCoordinate* p = NewCoordinate();
        var owner = new GeographicalCoordinateProxy(p, true);
        var watcher = new GeographicalCoordinateProxy(p, false);
        // Two proxies over one object: disposing the owner frees the block and invalidates both,
        // including the non-owning watcher.
        Assert.True(owner.IsValidObject && watcher.IsValidObject);
        owner.Dispose();
        Assert.False(Module1.IsLiveBlock(p));
        Assert.False(watcher.IsValidObject);
        Assert.False(owner.IsValidObject);
        // Once invalid, reading the native pointer is refused with InvalidObjectExceptionProxy
        // rather than handing out the freed address.
        Assert.Throws<InvalidObjectExceptionProxy>(() => (IntPtr)owner.getNativeObjectAsGeographicalCoordinate());
        // A second Dispose of the owner and the Dispose of the watcher both return without freeing
        // anything again.
        owner.Dispose();
        watcher.Dispose();
    }

    // An owning proxy of each root class, made as Revit makes it, and an access to its object.
    static (IDisposable proxy, IntPtr native, Func<IntPtr> access) MakeOwning(string kind)
    {
        // The slot lives on this method's stack but is read only during the Take call, which
        // zeroes it and hands ownership to the proxy before the method returns.
        long* slot = stackalloc long[1];
        switch (kind)
        {
            case "Coordinate":
            {
                var p = NewCoordinate();
                var proxy = new GeographicalCoordinateProxy(p, true);
                return (proxy, (IntPtr)p, () => (IntPtr)proxy.getNativeObjectAsGeographicalCoordinate());
            }
            case "BoundingBox":
            {
                var p = (GeolocationBoundingBox*)Module1.AllocateMemory2(64);
                GeolocationBoundingBoxProxy proxy = null;
                *slot = (long)p;
                Module1.TakeGeolocationBoundingBox((PacketSlot*)slot, ref proxy);
                return (proxy, (IntPtr)p, () => (IntPtr)proxy.getNativeObjectAsGeolocationBoundingBox());
            }
            case "JsonRecord":
            {
                var p = (GeolocationJsonRecord*)Module1.AllocateMemory2(40);
                GeolocationJsonRecordProxy proxy = null;
                *slot = (long)p;
                Module1.TakeGeolocationJsonRecord((ContextSlot*)slot, ref proxy);
                return (proxy, (IntPtr)p, () => (IntPtr)proxy.getNativeObjectAsGeolocationJsonRecord());
            }
            case "UnitConversionOptions":
            {
                var p = (UnitConversionOptions*)Module1.AllocateMemory2(16);
                UnitConversionOptionsProxy proxy = null;
                *slot = (long)p;
                Module1.TakeUnitConversionOptions((ResultSlot*)slot, ref proxy);
                return (proxy, (IntPtr)p, () => (IntPtr)proxy.getNativeObjectAsUnitConversionOptions());
            }
            case "GeolocationData":
            {
                var p = (BasicGeolocationData*)Module1.AllocateMemory2(8);
                // The GeolocationData kind is an owning proxy over a BasicGeolocationData block.
                var proxy = new BasicGeolocationDataProxy(p, true);
                return (proxy, (IntPtr)p, () => (IntPtr)proxy.getNativeObjectAsBasicGeolocationData());
            }
            default:
            {
                // Any other kind, including GeolocationBase, is an AdvancedGeolocation made by its
                // Creator with owned true and read back through the base-class accessor.
                var p = (AdvancedGeolocation*)Module1.AllocateMemory2(8);
                var proxy = (GeolocationBaseProxy)Module1.AdvancedGeolocationProxy_AdvancedGeolocation_Creator(p, true);
                return (proxy, (IntPtr)p, () => (IntPtr)proxy.getNativeObjectAsGeolocationBase());
            }
        }
    }

    /// <summary>
    /// Names that MakeOwning understands; the last one falls to its default case.
    /// </summary>
    public static TheoryData<string> Kinds => new TheoryData<string> { "Coordinate", "BoundingBox", "JsonRecord", "UnitConversionOptions", "GeolocationData", "GeolocationBase" };

    [Theory]
    [MemberData(nameof(Kinds))]
    public void EachOwningProxyFreesOnceAndThenRefusesAccess(string kind)
    {
        var (proxy, native, access) = MakeOwning(kind);
        // Before disposal the accessor gives exactly the pointer that MakeOwning allocated.
        Assert.Equal(native, access());
        proxy.Dispose();
        Assert.False(Module1.IsLiveBlock((void*)native));
        Assert.Throws<InvalidObjectExceptionProxy>(() => access());
        // Disposing an already disposed owner is harmless.
        proxy.Dispose();
    }

    // Revit's own deletion of a document object of each referenceable class.
    public static TheoryData<string> Referenceables => new TheoryData<string> { "Coordinate", "BoundingBox", "JsonRecord", "GeolocationData" };

    [Theory]
    [MemberData(nameof(Referenceables))]
    public void ReferenceProxyFollowsTheDocumentObject(string kind)
    {
        // 64 bytes is enough for each class used below, so one allocation serves every case.
        void* p = Module1.AllocateMemory2(64);
        IDisposable proxy;
        Func<bool> isValid;
        Func<IntPtr> access;
        Action delete;
        switch (kind)
        {
            case "Coordinate":
            {
                var reference = new GeographicalCoordinateProxy((GeographicalCoordinate*)p, false);
                (proxy, isValid, access) = (reference, () => reference.IsValidObject, () => (IntPtr)reference.getNativeObjectAsGeographicalCoordinate());
                delete = () => Module1.DeleteGeographicalCoordinate((GeographicalCoordinate*)p, 1);
                break;
            }
            case "BoundingBox":
            {
                var reference = new GeolocationBoundingBoxProxy((GeolocationBoundingBox*)p, false);
                (proxy, isValid, access) = (reference, () => reference.IsValidObject, () => (IntPtr)reference.getNativeObjectAsGeolocationBoundingBox());
                delete = () => Module1.DeleteBoundingBox((GeolocationBoundingBox*)p, 1);
                break;
            }
            case "JsonRecord":
            {
                var reference = new GeolocationJsonRecordProxy((GeolocationJsonRecord*)p, false);
                (proxy, isValid, access) = (reference, () => reference.IsValidObject, () => (IntPtr)reference.getNativeObjectAsGeolocationJsonRecord());
                delete = () => Module1.DeleteJsonRecord((GeolocationJsonRecord*)p, 1);
                break;
            }
            default:
            {
                DerivedGeolocationDataProxy reference = null;
                // The GeolocationData case wraps the block as DerivedGeolocationData through
                // WrapDerivedGeolocationData, which yields a non-owning proxy.
                Module1.WrapDerivedGeolocationData((DerivedGeolocationData*)p, ref reference);
                (proxy, isValid, access) = (reference, () => reference.IsValidObject, () => (IntPtr)reference.getNativeObjectAsDerivedGeolocationData());
                // Deleting this kind takes two steps, ResetGeolocationData and then FreeGeoData to
                // release the block.
                delete = () => { Module1.ResetGeolocationData((GeolocationData*)p); Module1.FreeGeoData(p); };
                break;
            }
        }
        Assert.True(isValid());
        Assert.Equal((IntPtr)p, access());
        delete();
        // After Revit's deletion the proxy reports itself invalid, and any access throws with the
        // Deleted message. Disposing it afterwards does not throw.
        Assert.False(isValid());
        Assert.Equal(Deleted, Assert.Throws<InvalidObjectExceptionProxy>(() => access()).Message);
        proxy.Dispose();
    }

    [Fact]
    public void DisposingAReferenceLeavesTheObjectAndItsOtherReferences()
    {
        var p = (BasicGeolocationData*)Module1.AllocateMemory2(8);
        BasicGeolocationDataProxy first = null, second = null;
        // Two non-owning proxies over one block come from two conversion paths.
        Module1.ToManagedBasicGeolocationData(p, ref first);
        Module1.ConvertBasicGeolocationData(p, ref second, default);
        // Disposing the first leaves the block live and the second proxy valid; only the first
        // becomes invalid.
        first.Dispose();
        Assert.True(Module1.IsLiveBlock(p));
        Assert.False(first.IsValidObject);
        Assert.Throws<InvalidObjectExceptionProxy>(() => (IntPtr)first.getNativeObjectAsBasicGeolocationData());
        Assert.True(second.IsValidObject);
        second.Dispose();
        // No proxy owns the block, so the test frees it by hand.
        Module1.FreeGeoData(p);
    }

    /// <summary>
    /// NoInlining keeps both proxies in a frame that has returned before Collect runs, so nothing
    /// in the caller can keep them reachable.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void AbandonNonOwning(UnitConversionOptions* options, GeolocationBase* geolocation)
    {
        new UnitConversionOptionsProxy(options, false);
        new GeolocationBaseProxy(geolocation, false);
    }

    [Fact]
    public void DisposedOrCollectedNonOwningProxyOfANonReferenceableClassLeavesTheObject()
    {
        var options = (UnitConversionOptions*)Module1.AllocateMemory2(16);
        var geolocation = (GeolocationBase*)Module1.AllocateMemory2(8);
        new UnitConversionOptionsProxy(options, false).Dispose();
        new GeolocationBaseProxy(geolocation, false).Dispose();
        AbandonNonOwning(options, geolocation);
        Collect();
        // Neither disposal nor finalization of these non-owning proxies frees their objects, so
        // both blocks are still live here.
        Assert.True(Module1.IsLiveBlock(options) && Module1.IsLiveBlock(geolocation));
        Module1.delete(options);
        Module1.delete(geolocation);
    }

    /// <summary>
    /// Only the raw pointer is returned, so the owning proxy becomes unreachable as soon as this
    /// frame returns.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static IntPtr Abandon(string kind) => MakeOwning(kind).native;

    /// <summary>
    /// Runs a full collection and then waits for finalizers, so that whatever the finalizers do is
    /// visible to the next assertion.
    /// </summary>
    internal static void Collect()
    {
        GC.Collect();
        GC.WaitForPendingFinalizers();
    }

    [Theory]
    [MemberData(nameof(Kinds))]
    public void UndisposedOwnerGoesToTheRunningApplicationsHospice(string kind)
    {
        // With an application running, finalizing an undisposed owner hands its object to the
        // hospice, which keeps the block alive instead of freeing it.
        Module1.StartRevitApplication();
        try
        {
            IntPtr p = Abandon(kind);
            Collect();
            Assert.True(Module1.HospiceHolds((void*)p));
            Assert.True(Module1.IsLiveBlock((void*)p));
        }
        finally
        {
            // Closing in finally keeps a failed assertion from leaving the application started for
            // later tests.
            Module1.CloseRevitApplication();
        }
    }

    [Theory]
    [MemberData(nameof(Kinds))]
    public void UndisposedOwnerWithoutApplicationIsFreedAtOnce(string kind)
    {
        // With no application running, finalizing the abandoned owner frees its object directly,
        // and the hospice never holds it.
        IntPtr p = Abandon(kind);
        Collect();
        Assert.False(Module1.HospiceHolds((void*)p));
        Assert.False(Module1.IsLiveBlock((void*)p));
    }

    // The 8-byte link that a proxy's weak pointer allocated.
    static IntPtr LinkOf(object proxy)
    {
        const BindingFlags Field = BindingFlags.NonPublic | BindingFlags.Instance;
        // Reflection reads the proxy's m_wpRefObject field and then that object's m_weakPtr, an
        // unmanaged pointer boxed as System.Reflection.Pointer that Pointer.Unbox turns into an
        // address.
        object weakPointer = proxy.GetType().GetField("m_wpRefObject", Field).GetValue(proxy);
        return (IntPtr)Pointer.Unbox(weakPointer.GetType().GetField("m_weakPtr", Field).GetValue(weakPointer));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static IntPtr[] AbandonOwnerAndReference(string kind)
    {
        var (owner, native, _) = MakeOwning(kind);
        // A non-owning proxy of the same class over the owner's object; the default arm covers
        // GeolocationData with BasicGeolocationDataProxy.
        object reference = kind switch
        {
            "Coordinate" => new GeographicalCoordinateProxy((GeographicalCoordinate*)native, false),
            "BoundingBox" => new GeolocationBoundingBoxProxy((GeolocationBoundingBox*)native, false),
            "JsonRecord" => new GeolocationJsonRecordProxy((GeolocationJsonRecord*)native, false),
            _ => new BasicGeolocationDataProxy((BasicGeolocationData*)native, false),
        };
        // Only the link addresses leave this frame, so both proxies are unreachable when the
        // caller collects.
        return new[] { LinkOf(owner), LinkOf(reference) };
    }

    [Theory]
    [MemberData(nameof(Referenceables))]
    public void UndisposedOwnerAndReferenceReleaseTheirLinks(string kind)
    {
        IntPtr[] links = AbandonOwnerAndReference(kind);
        // Both links are live while the proxies are unfinalized, and finalizing the owner and the
        // reference frees both of them.
        Assert.All(links, link => Assert.True(Module1.IsLiveBlock((void*)link)));
        Collect();
        Assert.All(links, link => Assert.False(Module1.IsLiveBlock((void*)link)));
    }

    [Fact]
    public void NewGeolocationObjectsAreOwnedByTheirProxy()
    {
        foreach (GeolocationBaseProxy proxy in new GeolocationBaseProxy[] { new BasicGeolocationProxy(), new DerivedGeolocationProxy(), new EngineeringGeolocationProxy() })
        {
            // A proxy made by its public constructor allocates its own native object and owns it,
            // so Dispose frees it.
            GeolocationBase* p = proxy.getNativeObjectAsGeolocationBase();
            Assert.True(Module1.IsLiveBlock(p));
            proxy.Dispose();
            Assert.False(Module1.IsLiveBlock(p));
        }
        var options = new UnitConversionOptionsProxy();
        UnitConversionOptions* o = options.getNativeObjectAsUnitConversionOptions();
        Assert.True(Module1.IsLiveBlock(o));
        options.Dispose();
        Assert.False(Module1.IsLiveBlock(o));
    }

    [Fact]
    public void CreatorsGiveTheirProxyOverAnOwnedObjectAndRefuseAnUnownedOne()
    {
        var creators = new (Type type, Func<IntPtr, bool, object> create)[]
        {
            (typeof(BasicGeolocationProxy), (p, owned) => Module1.BasicGeolocationProxy_BasicGeolocation_Creator((BasicGeolocation*)p, owned)),
            (typeof(DerivedGeolocationProxy), (p, owned) => Module1.DerivedGeolocationProxy_DerivedGeolocation_Creator((DerivedGeolocation*)p, owned)),
            (typeof(EngineeringGeolocationProxy), (p, owned) => Module1.EngineeringGeolocationProxy_EngineeringGeolocation_Creator((EngineeringGeolocation*)p, owned)),
            (typeof(AdvancedGeolocationProxy), (p, owned) => Module1.AdvancedGeolocationProxy_AdvancedGeolocation_Creator((AdvancedGeolocation*)p, owned)),
            (typeof(GeolocationBaseProxy), (p, owned) => Module1.GeolocationBaseProxy_GeolocationBase_Creator((GeolocationBase*)p, owned)),
        };
        foreach (var (type, create) in creators)
        {
            IntPtr p = (IntPtr)Module1.AllocateMemory2(8);
            // With owned true each Creator returns a proxy of exactly its class over the given
            // pointer, and disposing that proxy frees the block.
            var proxy = (GeolocationBaseProxy)create(p, true);
            Assert.IsType(type, proxy);
            Assert.Equal(p, (IntPtr)proxy.getNativeObjectAsGeolocationBase());
            proxy.Dispose();
            Assert.False(Module1.IsLiveBlock((void*)p));
            // With owned false every Creator here throws, because none of these classes is
            // referenceable; the message is built from the class's Name.
            var e = Assert.Throws<InternalExceptionProxy>(() => create(IntPtr.Zero, false));
            Assert.Equal("owned should be true for the Creator of class " + type.Name + ", the class is not referenceable.", e.Message);
        }
    }
}
