/*
 * Checks the Module1 converters that move values between managed proxies and their native
 * counterparts, working directly on raw blocks from AllocateMemory2 and on stack slots. Two tables
 * drive loops. One pairs each proxy-to-native converter with the name its validating parameter
 * reports. The other pairs each slot-taking reader with the byte size of the native object it
 * takes. The tests cover the three null rules of a conversion parameter, how scalars, enums,
 * strings, GUIDs and points cross in both directions, how ownership leaves a pointer slot, and how
 * native vectors and maps become managed lists and dictionaries, with IsLiveBlock confirming every
 * free.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.ExternalService;
using Autodesk.Revit.Proxy.DB.Geolocation;
using Autodesk.Revit.Proxy.DB.Geolocation.Services;
using Autodesk.Revit.Proxy.Exceptions;
using Xunit;

public unsafe class ConverterTests
{
    /// <summary>
    /// Builds a parameter with the default option. Under it, a null proxy makes a converter throw
    /// ArgumentNullExceptionProxy whose ParamName is the given name, which the null-rule test
    /// checks against each table entry's name.
    /// </summary>
    static ManagedProxyToNativeParameter Validate(string name) => new ManagedProxyToNativeParameter(name, ManagedProxyToNativeOption.Default);
    /// <summary>
    /// With ReturnNullWithNoValidationError, a null proxy is written as a zero pointer instead of
    /// being refused.
    /// </summary>
    static readonly ManagedProxyToNativeParameter NullAllowed = new ManagedProxyToNativeParameter("value", ManagedProxyToNativeOption.ReturnNullWithNoValidationError);

    [Fact]
    public void ProxyGivesItsNativePointer()
    {
        // A bounding box is 64 bytes throughout these tests; the owning proxy made next frees this
        // block when it is disposed at the end.
        var p = (GeolocationBoundingBox*)Module1.AllocateMemory2(64);
        var proxy = new GeolocationBoundingBoxProxy(p, true);
        GeolocationBoundingBox* target = null;
        // The writer stores the proxy's own native pointer into the target, so target and p
        // compare equal as addresses rather than as copies of an object.
        Module1.WriteBoundingBoxPointer(ref proxy, &target, Validate("box"), default);
        Assert.True(target == p);
        proxy.Dispose();
    }

    // The null rule of each managed-to-native converter of a proxy class, given a null proxy.
    static readonly (string name, Action<IntPtr, ManagedProxyToNativeParameter> convert)[] NullConverters =
    {
        ("BoundingBox", (t, c) => Module1.ToNativeGeolocationBoundingBox(null, (GeolocationBoundingBox**)t, c)),
        ("GeolocationBase", (t, c) => Module1.ToNativeGeolocationBase(null, (GeolocationBase**)t, c)),
        ("Transform", (t, c) => Module1.ToNativeTransform(null, (TransformBlock**)t, c)),
        ("DerivedData", (t, c) => Module1.ToNativeDerivedGeolocationData(null, (DerivedGeolocationData**)t, c)),
        ("EngineeringData", (t, c) => Module1.ToNativeEngineeringGeolocationData(null, (EngineeringGeolocationData**)t, c)),
        ("ForgeTypeId", (t, c) => Module1.ToNativeForgeTypeId(null, (ForgeTypeId**)t, c)),
        ("JsonRecord", (t, c) => Module1.ToNativeGeolocationJsonRecord(null, (GeolocationJsonRecord**)t, c)),
        ("AdvancedData", (t, c) => Module1.ConvertAdvancedGeolocationDataProxyToNative(null, (AdvancedGeolocationData**)t, c)),
        ("Coordinate", (t, c) => Module1.ConvertGeographicalCoordinateProxyToNative(null, (GeographicalCoordinate**)t, c)),
        ("BasicData", (t, c) => Module1.ConvertBasicGeolocationDataProxyToNative(null, (BasicGeolocationData**)t, c)),
        ("LoadData", (t, c) => Module1.ConvertLoadGeolocationDataProxyToNative(null, (LoadGeolocationData**)t, c)),
    };

    [Fact]
    public void NullProxyIsLeftWrittenAsZeroOrRefusedByItsParameter()
    {
        // One 8-byte slot serves every converter because each target is a single pointer; it is
        // reset to 7 on each pass so that a zero write can be told apart from no write.
        long* target = stackalloc long[1];
        foreach (var (name, convert) in NullConverters)
        {
            *target = 7L;
            // With no parameter at all the converter returns without writing, so the 7 survives.
            // NullAllowed then writes zero, and a validating parameter throws and reports the name
            // it was built with.
            convert((IntPtr)target, null);
            Assert.Equal(7L, *target);
            convert((IntPtr)target, NullAllowed);
            Assert.Equal(0L, *target);
            var e = Assert.Throws<ArgumentNullExceptionProxy>(() => convert((IntPtr)target, Validate(name)));
            Assert.Equal(name, e.ParamName);
        }
    }

    [Fact]
    public void ValuesAreWrittenToTheirNativeForm()
    {
        bool flag = true, nativeFlag = false;
        Module1.WriteNativeBool(ref flag, &nativeFlag, null, default);
        Assert.True(nativeFlag);
        double length = 2.5, nativeLength = 0;
        Module1.ToNativeDouble(ref length, &nativeLength, null);
        Assert.Equal(2.5, nativeLength);
        int n1 = 0, n2 = 0, n3 = 0, n4 = 0;
        // Enums are made from raw integers and written as the same integers, so 1, 2 and 3 land in
        // n1 to n3, and ToNativeScaleFactorEstimationMethod writes the same 1 as
        // WriteScaleFactorMethod.
        var method = (ScaleFactorEstimationMethodProxy)1;
        var encoding = (CrsEncodingTypeProxy)2;
        var error = (GeolocationErrorProxy)3;
        Module1.WriteScaleFactorMethod(ref method, (ScaleFactorEstimationMethod.Enum*)&n1, null, default);
        Module1.WriteCrsEncodingType(ref encoding, (CrsEncodingType.Enum*)&n2, null, default);
        Module1.WriteGeolocationError(ref error, (GeolocationError.Enum*)&n3, null, default);
        Module1.ToNativeScaleFactorEstimationMethod(ref method, (ScaleFactorEstimationMethod.Enum*)&n4, null);
        Assert.Equal((1, 2, 3, 1), (n1, n2, n3, n4));
        AString text = default;
        // A name with a non-ASCII letter checks that the ü survives the trip into the native
        // string and back out of its wide buffer.
        Module1.WriteNativeString("Zürich", &text, null, default);
        Assert.Equal("Zürich", new string(Module1.GetAStringWideBuffer(&text)));
        Guid id = Guid.NewGuid(), nativeId = default;
        // The Guid's 16 bytes go unchanged into the native GUID layout, so reading nativeId back
        // as a Guid gives the original value.
        Module1.WriteNativeGuid(ref id, (GUIDvalue*)&nativeId, null, default);
        Assert.Equal(id, nativeId);
        Guid serviceId = Guid.NewGuid(), nativeServiceId = default;
        var service = new ExternalServiceIdProxy(serviceId);
        // The service id proxy is written as the Guid it was built from, which the assertion reads
        // straight back out of the same 16 bytes.
        Module1.WriteExternalServiceId(ref service, (ExternalServiceId*)&nativeServiceId, null, default);
        Assert.Equal(serviceId, nativeServiceId);
        XYZUtils.XYZ point = default;
        // The proxy's three coordinates are copied into the X, Y and Z fields of the native point.
        Module1.WriteXyzToNative(new XYZProxy(1, 2, 3), &point, null, default);
        Assert.Equal((1.0, 2.0, 3.0), (point.X, point.Y, point.Z));
        // The AString's first pointer-sized field is the block WriteNativeString allocated, so it
        // is freed here by hand.
        Module1.delete(*(void**)&text);
    }

    // Each way of taking an owned object out of its unique_ptr slot.
    static readonly (string name, ulong size, Func<IntPtr, IDisposable> take)[] Takers =
    {
        ("Coordinate", 40, s => { GeographicalCoordinateProxy m = null; Module1.ToManagedGeographicalCoordinateOrNull((RouteKey*)s, ref m); return m; }),
        ("CoordinateFromNative", 40, s => { GeographicalCoordinateProxy m = null; Module1.ConvertCoordinateFromNative((RouteKey*)s, ref m, default); return m; }),
        ("BoundingBox", 64, s => { GeolocationBoundingBoxProxy m = null; Module1.ReadBoundingBoxProxy((PacketSlot*)s, ref m, default); return m; }),
        ("GeolocationBase", 8, s => { GeolocationBaseProxy m = null; Module1.ConvertGeolocationBaseFromNative((FrameCounter*)s, ref m, default); return m; }),
        ("GeolocationBaseOrNull", 8, s => { GeolocationBaseProxy m = null; Module1.ToManagedGeolocationBaseOrNull((FrameCounter*)s, ref m); return m; }),
        ("Transform", 8, s => { TransformProxy m = null; Module1.ConvertTransformFromNative((SessionKey*)s, ref m, default); return m; }),
        ("ForgeTypeId", 8, s => { ForgeTypeIdProxy m = null; Module1.ReadForgeTypeIdProxy((StreamPosition*)s, ref m, default); return m; }),
        ("JsonRecord", 40, s => { GeolocationJsonRecordProxy m = null; Module1.ConvertJsonRecordFromNative((ContextSlot*)s, ref m, default); return m; }),
        ("UnitConversionOptions", 16, s => { UnitConversionOptionsProxy m = null; Module1.ToManagedUnitConversionOptionsOrNull((ResultSlot*)s, ref m); return m; }),
    };

    [Fact]
    public void TakingEmptiesAFullSlotIntoAnOwningProxyAndGivesNullForAnEmptyOne()
    {
        // A single slot is reused for every taker. Each taker must zero it, which is what lets the
        // second take at the end of the pass see an empty slot.
        long* slot = stackalloc long[1];
        foreach (var (name, size, take) in Takers)
        {
            // size is the byte size of the native class that the taker wraps, for example 40 for a
            // coordinate and 8 for a transform.
            void* p = Module1.AllocateMemory2(size);
            *slot = (long)p;
            // Taking moves the pointer into an owning proxy and zeroes the slot. Disposing that
            // proxy frees the block, and a second take from the zeroed slot yields null rather
            // than a proxy over nothing.
            IDisposable proxy = take((IntPtr)slot);
            Assert.NotNull(proxy);
            Assert.Equal(0L, *slot);
            proxy.Dispose();
            Assert.False(Module1.IsLiveBlock(p), name);
            Assert.Null(take((IntPtr)slot));
        }
    }

    [Fact]
    public void PeekReadsTheSlotWhileDisposeAndDeleteDestroyAndZeroIt()
    {
        // The slot is a heap block here, not stack memory, because deleting through it frees the
        // slot as well as the record, as the check below shows.
        var record = (GeolocationJsonRecord*)Module1.AllocateMemory2(40);
        var slot = (ContextSlot*)Module1.AllocateMemory2(8);
        *(long*)slot = (long)record;
        // The non-owning watcher shows that a deletion made through the slot marks existing
        // proxies of the record invalid.
        var watcher = new GeolocationJsonRecordProxy(record, false);
        // Peeking returns the pointer held in the slot without taking it, so the slot still holds
        // the record for the deletion that follows.
        Assert.True(Module1.PeekJsonRecord(slot) == record);
        Module1.DeleteJsonRecord(slot, 1);
        Assert.False(watcher.IsValidObject);
        Assert.False(Module1.IsLiveBlock(record) || Module1.IsLiveBlock(slot));
        watcher.Dispose();

        // DisposeCoordinate frees the coordinate and zeroes the key, so the second call on the
        // zeroed key finds nothing to free.
        var coordinate = (GeographicalCoordinate*)Module1.AllocateMemory2(40);
        RouteKey key;
        *(long*)&key = (long)coordinate;
        Module1.DisposeCoordinate(&key);
        Assert.Equal(0L, *(long*)&key);
        Assert.False(Module1.IsLiveBlock(coordinate));
        Module1.DisposeCoordinate(&key);
    }

    [Fact]
    public void NativeValuesAreReadIntoManagedOnes()
    {
        bool nativeFlag = true, flag = false;
        Module1.ReadNativeBool(&nativeFlag, ref flag, default);
        Assert.True(flag);
        double nativeLength = 2.5, length = 0;
        Module1.ReadNativeDouble(&nativeLength, ref length, default);
        Assert.Equal(2.5, length);
        // Each reader turns the native integer into the proxy enum of the same value, so 1 to 4
        // come back in order.
        int n1 = 1, n2 = 2, n3 = 3, n4 = 4;
        ScaleFactorEstimationMethodProxy method = default;
        GeolocationTypeProxy type = default;
        GeolocationErrorProxy error = default;
        CrsEncodingTypeProxy encoding = default;
        Module1.ReadScaleFactorMethod((ScaleFactorEstimationMethod.Enum*)&n1, ref method, default);
        Module1.ReadGeolocationType((GeolocationType.Enum*)&n2, ref type, default);
        Module1.ReadGeolocationError((GeolocationError.Enum*)&n3, ref error, default);
        Module1.ReadCrsEncodingType((CrsEncodingType.Enum*)&n4, ref encoding, default);
        Assert.Equal((1, 2, 3, 4), ((int)method, (int)type, (int)error, (int)encoding));
        AString nativeText = default;
        // The text is first written natively and then read back, so both directions are checked
        // against the same non-ASCII string.
        Module1.ConvertStringToNative("Zürich", &nativeText, null);
        string text = null;
        Module1.ReadNativeString(&nativeText, ref text, default);
        Assert.Equal("Zürich", text);
        Guid nativeId = Guid.NewGuid(), id = default;
        Module1.ReadNativeGuid((GUIDvalue*)&nativeId, ref id, default);
        Assert.Equal(nativeId, id);
        // Frees the buffer that ConvertStringToNative allocated, held in the AString's first
        // field.
        Module1.delete(*(void**)&nativeText);
    }

    [Fact]
    public void NativeCollectionsBecomeManagedOnes()
    {
        // A native vector is laid out as three pointers: first element, end of used elements and
        // end of capacity. Here both ends are records + 2, a full vector of two records.
        var records = (long*)Module1.AllocateMemory2(16);
        records[0] = (long)Module1.AllocateMemory2(40);
        records[1] = (long)Module1.AllocateMemory2(40);
        long* vector = stackalloc long[3] { (long)records, (long)(records + 2), (long)(records + 2) };
        IList<GeolocationJsonRecordProxy> list = null;
        // Reading takes ownership: each element pointer in the storage is zeroed, and each
        // resulting proxy owns its record, so disposing it frees that record.
        Module1.ToManagedGeolocationJsonRecordList((JobTicket*)vector, ref list);
        Assert.Equal(2, list.Count);
        Assert.Equal(0L, records[0] | records[1]);
        foreach (var record in list)
        {
            GeolocationJsonRecord* p = record.getNativeObjectAsGeolocationJsonRecord();
            record.Dispose();
            Assert.False(Module1.IsLiveBlock(p));
        }
        // Only the emptied element storage is left to free.
        Module1.delete(records);

        XYZUtils.XYZ* points = stackalloc XYZUtils.XYZ[2];
        points[0] = new XYZUtils.XYZ { X = 1, Y = 2, Z = 3 };
        points[1] = new XYZUtils.XYZ { X = 4, Y = 5, Z = 6 };
        // The same three-pointer layout over two XYZ values; the points are copied by value into
        // XYZProxy objects.
        long* pointVector = stackalloc long[3] { (long)points, (long)(points + 2), (long)(points + 2) };
        IList<XYZProxy> xyz = null;
        Module1.ToManagedXyzList((Point*)pointVector, ref xyz);
        Assert.Equal(new[] { 1.0, 2, 3, 4, 5, 6 }, new[] { xyz[0].X, xyz[0].Y, xyz[0].Z, xyz[1].X, xyz[1].Y, xyz[1].Z });

        // A map: its list's head node, then the count; each node is next, prev, key and AString value.
        long* map = (long*)Module1.AllocateMemory2(64);
        // Each node is 32 bytes. The head is a sentinel, and the next links run head, wkt, epsg
        // and back to head; the prev links are not set by this test.
        long* head = (long*)Module1.AllocateMemory2(32);
        long* wkt = (long*)Module1.AllocateMemory2(32);
        long* epsg = (long*)Module1.AllocateMemory2(32);
        (map[0], map[1]) = ((long)head, 2);
        (head[0], wkt[0], epsg[0]) = ((long)wkt, (long)epsg, (long)head);
        (wkt[2], epsg[2]) = (1, 2);
        // wkt + 3 is byte offset 24, the value field of the node, where the AString is built in
        // place.
        Module1.ConvertStringToNative("GEOGCS[WGS 84]", (AString*)(wkt + 3), null);
        Module1.ConvertStringToNative("EPSG:4326", (AString*)(epsg + 3), null);
        IDictionary<CrsEncodingTypeProxy, string> encodings = null;
        Module1.ToManagedCrsEncodingTypeMap((CoordinateSystem*)map, ref encodings);
        Assert.Equal("GEOGCS[WGS 84]", encodings[(CrsEncodingTypeProxy)1]);
        Assert.Equal("EPSG:4326", encodings[(CrsEncodingTypeProxy)2]);
        Assert.Equal(2, encodings.Count);
        // Destroying the list frees each node together with the string it holds, points the head
        // back at itself and zeroes the count. The head and map blocks stay for the test to free.
        Module1.DestroyNativeList((std.NativeBlock64*)map);
        Assert.False(Module1.IsLiveBlock(wkt) || Module1.IsLiveBlock(epsg));
        Assert.Equal((long)head, head[0]);
        Assert.Equal(0L, map[1]);
        Module1.delete(head);
        Module1.delete(map);
    }
}
