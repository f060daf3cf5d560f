// Stand-in for Revit's native runtime: its memory, its referenceable objects and the links that proxies hold
// to them, the destructors and creators of the geolocation objects, the running application and its
// hospice of discarded objects, AString, and the release of native exceptions and maps.
// Its state is process-wide and the finalizer thread uses it too, so it is kept under one lock.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    private static readonly object s_runtimeLock = new object();
    private static readonly HashSet<IntPtr> s_liveBlocks = new HashSet<IntPtr>();
    private static readonly Dictionary<IntPtr, IntPtr> s_proxyObjects = new Dictionary<IntPtr, IntPtr>();
    private static readonly Dictionary<IntPtr, int> s_proxyObjectLinks = new Dictionary<IntPtr, int>();
    private static readonly List<IntPtr> s_discarded = new List<IntPtr>();
    private static RevitApplication* s_application;

    // Memory: every block is zeroed and known until it is freed; freeing an unknown block is a fault.
    internal static void* AllocateMemory2(ulong size)
    {
        void* p = NativeMemory.AllocZeroed((nuint)Math.Max(size, 1UL));
        lock (s_runtimeLock) s_liveBlocks.Add((IntPtr)p);
        return p;
    }

    internal static void* AllocateLargeBlock(ulong size) => AllocateMemory2(size);

    internal static void* AllocateAlignedBuffer(ulong count, ulong size) => AllocateMemory2(count * size);

    internal static bool IsLiveBlock(void* p)
    {
        lock (s_runtimeLock) return s_liveBlocks.Contains((IntPtr)p);
    }

    internal static void delete(void* p)
    {
        if (p == null) return;
        lock (s_runtimeLock)
        {
            // The stub throws here, which C++ delete does not: freeing a pointer that was never
            // allocated, or was already freed, is undefined behaviour there rather than a reported
            // error.
            if (!s_liveBlocks.Remove((IntPtr)p)) throw new InvalidOperationException("Freeing a block that is not allocated.");
        }
        NativeMemory.Free(p);
    }

    internal static void delete(void* p, ulong size) => delete(p);
    internal static void FreeGeoData(void* p) => delete(p);
    internal static void FreeAdvancedBuffer(void* p) => delete(p);
    internal static void FreeBlock(void* p) => delete(p);
    internal static void ReleaseHandle(void* p) => delete(p);
    internal static void FreeBasicInstance(void* p) => delete(p);
    internal static void FreeForgeTypeBuffer(void* p) => delete(p);
    internal static void DeallocateBlock(void* p, ulong size) => delete(p);

    internal static void memmove(void* to, void* from, ulong count) => Buffer.MemoryCopy(from, to, count, count);

    internal static void ThrowBadArrayLength() => throw new OverflowException("bad array new length");

    // Referenceables: an object's links share one proxy object that holds the object until it is destroyed.
    internal static ReferenceableClass* CloneReferenceable(ReferenceableClass* p) => p;

    internal static void LinkProxyToReferenceable(ProxyLink* link, ReferenceableClass* p)
    {
        if (p == null) { *(long*)link = 0L; return; }
        lock (s_runtimeLock)
        {
            if (!s_proxyObjects.TryGetValue((IntPtr)p, out IntPtr proxyObject))
            {
                proxyObject = (IntPtr)NativeMemory.AllocZeroed(8);
                InitializeProxyObject((ProxyObject*)proxyObject, default, p);
                s_proxyObjects[(IntPtr)p] = proxyObject;
            }
            s_proxyObjectLinks[proxyObject] = s_proxyObjectLinks.GetValueOrDefault(proxyObject) + 1;
            *(long*)link = (long)proxyObject;
        }
    }

    internal static ReferenceableClass* GetReferenceableFromProxy(ProxyLink* link)
    {
        lock (s_runtimeLock) return *(long*)link == 0L ? null : *(ReferenceableClass**)*(long*)link;
    }

    internal static void ReleaseProxyLink(ProxyLink* link)
    {
        lock (s_runtimeLock)
        {
            IntPtr proxyObject = (IntPtr)(*(long*)link);
            *(long*)link = 0L;
            if (proxyObject == IntPtr.Zero || --s_proxyObjectLinks[proxyObject] > 0) return;
            s_proxyObjectLinks.Remove(proxyObject);
            if (*(long*)proxyObject != 0L) s_proxyObjects.Remove((IntPtr)(*(long*)proxyObject));
            NativeMemory.Free((void*)proxyObject);
        }
    }

    // Destructors: once an object is destroyed, every link to it reads null.
    private static void DestroyObject(void* p)
    {
        lock (s_runtimeLock)
        {
            if (s_proxyObjects.Remove((IntPtr)p, out IntPtr proxyObject)) *(long*)proxyObject = 0L;
        }
    }

    internal static void ResetCoordinate(GeographicalCoordinate* p) => DestroyObject(p);
    internal static void ResetBoundingBox(GeolocationBoundingBox* p) => DestroyObject(p);
    internal static void ResetJsonRecord(GeolocationJsonRecord* p) => DestroyObject(p);
    internal static void ResetUnitConversionOptions(UnitConversionOptions* p) => DestroyObject(p);
    internal static void ResetTypeId(ForgeTypeId* p) => DestroyObject(p);
    internal static void ResetGeolocationData(GeolocationData* p) => DestroyObject(p);
    internal static void ResetGeolocationBase(GeolocationBase* p) => DestroyObject(p);

    internal static BasicGeolocation* CreateBasicGeolocation() => (BasicGeolocation*)AllocateMemory2((ulong)sizeof(BasicGeolocation));
    internal static DerivedGeolocation* CreateDerivedGeolocation() => (DerivedGeolocation*)AllocateMemory2((ulong)sizeof(DerivedGeolocation));
    internal static EngineeringGeolocation* CreateEngineeringGeolocation() => (EngineeringGeolocation*)AllocateMemory2((ulong)sizeof(EngineeringGeolocation));
    internal static UnitConversionOptions* CreateUnitConversionOptions() => (UnitConversionOptions*)AllocateMemory2((ulong)sizeof(UnitConversionOptions));

    // The application: started by the host; its hospice holds the objects handed to it.
    internal static RevitApplication* StartRevitApplication()
    {
        lock (s_runtimeLock)
        {
            if (s_application == null)
            {
                s_application = (RevitApplication*)AllocateMemory2(8);
                *(DiscardedObjectsHospice**)s_application = (DiscardedObjectsHospice*)AllocateMemory2(8);
                s_discarded.Clear();
            }
            return s_application;
        }
    }

    internal static void CloseRevitApplication()
    {
        lock (s_runtimeLock)
        {
            if (s_application == null) return;
            delete(*(void**)s_application);
            delete(s_application);
            s_application = null;
        }
    }

    internal static RevitApplication* GetRevitApplicationHandle()
    {
        lock (s_runtimeLock) return s_application;
    }

    internal static DiscardedObjectsHospice* GetHospiceFromApplication(RevitApplication* application) => *(DiscardedObjectsHospice**)application;

    private static void Discard(DiscardedObjectsHospice* hospice, void* p)
    {
        lock (s_runtimeLock) s_discarded.Add((IntPtr)p);
    }

    internal static bool HospiceHolds(void* p)
    {
        lock (s_runtimeLock) return s_discarded.Contains((IntPtr)p);
    }

    internal static void DiscardCoordinate(DiscardedObjectsHospice* hospice, GeographicalCoordinate* p) => Discard(hospice, p);
    internal static void DiscardBoundingBox(DiscardedObjectsHospice* hospice, GeolocationBoundingBox* p) => Discard(hospice, p);
    internal static void DiscardJsonRecord(DiscardedObjectsHospice* hospice, GeolocationJsonRecord* p) => Discard(hospice, p);
    internal static void DiscardGeolocationData(DiscardedObjectsHospice* hospice, GeolocationData* p) => Discard(hospice, p);
    internal static void DiscardGeolocationBase(DiscardedObjectsHospice* hospice, GeolocationBase* p) => Discard(hospice, p);
    internal static void DiscardUnitConversionOptions(DiscardedObjectsHospice* hospice, UnitConversionOptions* p) => Discard(hospice, p);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeRuntimeReady() => true;

    // AString: its one field points at a NUL-ended UTF-16 buffer.
    internal static char* GetAStringWideBuffer(AString* s) => *(char**)s;

    internal static void SetAString(AString* s, string value)
    {
        char* buffer = (char*)AllocateMemory2((ulong)(value.Length + 1) * 2);
        value.AsSpan().CopyTo(new Span<char>(buffer, value.Length));
        delete(*(void**)s);
        *(char**)s = buffer;
    }

    internal static void FormatAString(AString* s, char* format, ushort* n, ushort* p, ushort* r, ushort* t)
    {
        string text = new string(format);
        foreach (ushort* argument in new[] { (IntPtr)n, (IntPtr)p, (IntPtr)r, (IntPtr)t })
        {
            int at = text.IndexOf("%s", StringComparison.Ordinal);
            if (at < 0) break;
            text = text.Substring(0, at) + new string((char*)argument) + text.Substring(at + 2);
        }
        SetAString(s, text);
    }

    internal static void ReleaseException(ApplicationException* exception) => delete(exception);

    // A map starts with its list: the head node, then the count; each node is next, prev, key and AString value.
    internal static void ReleaseNativeListHandle(std.NativeListHandle* map)
    {
        long head = *(long*)map;
        if (head == 0L) return;
        for (long node = *(long*)head; node != head;)
        {
            long next = *(long*)node;
            delete(*(void**)(node + 24));
            delete((void*)node);
            node = next;
        }
        *(long*)head = head;
        ((long*)head)[1] = head;
        ((long*)map)[1] = 0L;
    }
}
