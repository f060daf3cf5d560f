/*
 * Converts values and geolocation objects between native memory and their managed proxy types in
 * both directions, and holds a few low-level helpers for critical sections and GCHandles.
 * Native-to-managed converters either wrap a pointer as a non-owning view (owned false) or take it
 * out of an 8-byte slot, zero the slot and make the proxy its owner (owned true).
 * Managed-to-native converters write the proxy's underlying native pointer into the caller's slot,
 * and a null proxy is handled according to the ManagedProxyToNativeParameter option. Enums,
 * booleans and doubles are copied by value, while lists and maps are walked element by element
 * into new managed collections. Many "Ref", "OrNull" and "Wrap" methods are thin adapters that
 * forward to one of these converters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.ExternalService;
using Autodesk.Revit.Proxy.DB.Geolocation;
using Autodesk.Revit.Proxy.DB.Geolocation.Services;
using Autodesk.Revit.Proxy.Exceptions;
using CoordinateSystems;
using o;

internal partial class Module1
{
    /// <summary>
    /// Wraps a native BasicGeolocation in a proxy that becomes its owner. Non-owned input is
    /// refused because this proxy type cannot act as a borrowed reference, so a caller must hand
    /// over ownership or get an InternalExceptionProxy.
    /// </summary>
    internal unsafe static object BasicGeolocationProxy_BasicGeolocation_Creator(BasicGeolocation* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        // Checking here means a borrowed pointer can never end up in a proxy that would later
        // treat it as its own.
        if (!owned)
        {
            string text = "owned should be true for the Creator of class BasicGeolocationProxy, the class is not referenceable.";
            throw new InternalExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\gensrc\\APIBasicGeolocationProxyTypeConverter.cpp", 13, "BasicGeolocationProxy_BasicGeolocation_Creator"), text);
        }
        return new BasicGeolocationProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Moves ownership of a bounding box out of a slot whose first 8 bytes hold the native pointer.
    /// A zero slot gives null and is left untouched. Otherwise the slot is zeroed and the pointer
    /// is wrapped with owned true, so the object now has exactly one owner. For example, a slot
    /// holding a nonzero address A ends up holding 0, and managedObj owns A.
    /// </summary>
    internal unsafe static void TakeGeolocationBoundingBox(PacketSlot* nativeObj, ref GeolocationBoundingBoxProxy managedObj)
    {
        // The raw value is read before the zero check; the cast result is only used once the slot
        // is known to be nonzero.
        GeolocationBoundingBox* ptr = (GeolocationBoundingBox*)(*(long*)nativeObj);
        if (*(long*)nativeObj == 0L)
        {
            managedObj = null;
            return;
        }
        // The pointer is kept in a local because the slot is cleared on the next line, before the
        // proxy is built.
        GeolocationBoundingBox* pNativeObj = ptr;
        *(long*)nativeObj = 0L;
        managedObj = new GeolocationBoundingBoxProxy(pNativeObj, true);
    }

    /// <summary>
    /// Writes the proxy's native pointer into *nativeObj. For a null proxy there are three
    /// outcomes. With no convParam, nothing is written and the slot keeps whatever it held. With
    /// the ReturnNullWithNoValidationError option, the slot is set to zero. With any other option,
    /// an ArgumentNullExceptionProxy is thrown that names convParam.ArgName.
    /// </summary>
    internal unsafe static void ToNativeGeolocationBoundingBox(GeolocationBoundingBoxProxy managedObj, GeolocationBoundingBox** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            // A null convParam means the caller gave no rule for null input, so the method returns
            // silently without touching *nativeObj.
            if (convParam != null)
            {
                if (convParam.Option == ManagedProxyToNativeOption.ReturnNullWithNoValidationError)
                {
                    *(long*)nativeObj = 0L;
                    return;
                }
                // This label identifies the converter in the exception's FunctionIdProxy, together
                // with the source location passed alongside it.
                string text = "APIGeolocationBoundingBoxProxyTypeConverter::ManagedToNative";
                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\inc\\APIGeolocationBoundingBoxProxyTypeConverter.h", 81, text), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = managedObj.getNativeObjectAsGeolocationBoundingBox();
        }
    }

    /// <summary>
    /// Follows the same null rules as ToNativeGeolocationBoundingBox: no convParam means no write,
    /// the null option writes zero, and anything else throws. A non-null proxy supplies its pointer
    /// through getNativeObjectAsGeolocationBase.
    /// </summary>
    internal unsafe static void ToNativeGeolocationBase(GeolocationBaseProxy managedObj, GeolocationBase** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam != null)
            {
                if (convParam.Option == ManagedProxyToNativeOption.ReturnNullWithNoValidationError)
                {
                    *(long*)nativeObj = 0L;
                    return;
                }
                string text = "APIGeolocationBaseProxyTypeConverter::ManagedToNative";
                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\inc\\APIGeolocationBaseProxyTypeConverter.h", 85, text), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = managedObj.getNativeObjectAsGeolocationBase();
        }
    }

    /// <summary>
    /// Applies the same null-handling contract to transforms, writing the pointer that
    /// getNativeObjectAsTrf returns into a TransformBlock slot.
    /// </summary>
    internal unsafe static void ToNativeTransform(TransformProxy managedObj, TransformBlock** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam != null)
            {
                if (convParam.Option == ManagedProxyToNativeOption.ReturnNullWithNoValidationError)
                {
                    *(long*)nativeObj = 0L;
                    return;
                }
                string text = "APITrfProxyTypeConverter::ManagedToNative";
                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Foundation\\UtilityAPI\\inc\\APITrfProxyTypeConverter.h", 69, text), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = managedObj.getNativeObjectAsTrf();
        }
    }

    /// <summary>
    /// Wraps a native pointer with owned false, so the proxy is only a view and the native side
    /// keeps responsibility for the object's lifetime. A null pointer gives a null proxy.
    /// </summary>
    internal unsafe static void ToManagedDerivedGeolocationData(DerivedGeolocationData* nativeObj, ref DerivedGeolocationDataProxy managedObj)
    {
        if (nativeObj == null)
        {
            managedObj = null;
            return;
        }
        managedObj = new DerivedGeolocationDataProxy(nativeObj, false);
    }

    /// <summary>
    /// Applies the same three-way null handling as the other ToNative converters, for
    /// DerivedGeolocationData.
    /// </summary>
    internal unsafe static void ToNativeDerivedGeolocationData(DerivedGeolocationDataProxy managedObj, DerivedGeolocationData** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam != null)
            {
                if (convParam.Option == ManagedProxyToNativeOption.ReturnNullWithNoValidationError)
                {
                    *(long*)nativeObj = 0L;
                    return;
                }
                string text = "APIDerivedGeolocationDataProxyTypeConverter::ManagedToNative";
                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\inc\\APIDerivedGeolocationDataProxyTypeConverter.h", 75, text), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = managedObj.getNativeObjectAsDerivedGeolocationData();
        }
    }

    /// <summary>
    /// Applies the same owned-only rule as the BasicGeolocation creator: passing false throws
    /// before any proxy is created.
    /// </summary>
    internal unsafe static object DerivedGeolocationProxy_DerivedGeolocation_Creator(DerivedGeolocation* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        if (!owned)
        {
            string text = "owned should be true for the Creator of class DerivedGeolocationProxy, the class is not referenceable.";
            throw new InternalExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\gensrc\\APIDerivedGeolocationProxyTypeConverter.cpp", 13, "DerivedGeolocationProxy_DerivedGeolocation_Creator"), text);
        }
        return new DerivedGeolocationProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Builds a non-owning view of the engineering data. The proxy must not outlive the native
    /// object it points to.
    /// </summary>
    internal unsafe static void ToManagedEngineeringGeolocationData(EngineeringGeolocationData* nativeObj, ref EngineeringGeolocationDataProxy managedObj)
    {
        if (nativeObj == null)
        {
            managedObj = null;
            return;
        }
        managedObj = new EngineeringGeolocationDataProxy(nativeObj, false);
    }

    /// <summary>
    /// Applies the same null contract as the other managed-to-native converters, for
    /// EngineeringGeolocationData.
    /// </summary>
    internal unsafe static void ToNativeEngineeringGeolocationData(EngineeringGeolocationDataProxy managedObj, EngineeringGeolocationData** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam != null)
            {
                if (convParam.Option == ManagedProxyToNativeOption.ReturnNullWithNoValidationError)
                {
                    *(long*)nativeObj = 0L;
                    return;
                }
                string text = "APIEngineeringGeolocationDataProxyTypeConverter::ManagedToNative";
                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\inc\\APIEngineeringGeolocationDataProxyTypeConverter.h", 75, text), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = managedObj.getNativeObjectAsEngineeringGeolocationData();
        }
    }

    /// <summary>
    /// Throws unless ownership is handed over, then returns a proxy that owns the native
    /// EngineeringGeolocation.
    /// </summary>
    internal unsafe static object EngineeringGeolocationProxy_EngineeringGeolocation_Creator(EngineeringGeolocation* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        if (!owned)
        {
            string text = "owned should be true for the Creator of class EngineeringGeolocationProxy, the class is not referenceable.";
            throw new InternalExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\gensrc\\APIEngineeringGeolocationProxyTypeConverter.cpp", 13, "EngineeringGeolocationProxy_EngineeringGeolocation_Creator"), text);
        }
        return new EngineeringGeolocationProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Records the critical section pointer in the block's first 8 bytes, then enters the section.
    /// The block is returned so the caller can later pass it to LeaveCriticalBlock. The pointer is
    /// stored before entering so that the matching leave always finds the same section.
    /// </summary>
    internal unsafe static DiscardedObjectsHospice.CriticalBlock* EnterCriticalBlock(DiscardedObjectsHospice.CriticalBlock* block, _RTL_CRITICAL_SECTION* cs)
    {
        *(long*)block = (long)cs;
        EnterCriticalSection(cs);
        return block;
    }

    /// <summary>
    /// Reads back the section pointer stored by EnterCriticalBlock and leaves it. A Win32 critical
    /// section must be left on the thread that entered it, so the two calls must be paired on one
    /// thread.
    /// </summary>
    internal unsafe static void LeaveCriticalBlock(DiscardedObjectsHospice.CriticalBlock* block)
    {
        LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**)block);
    }

    /// <summary>
    /// Serves as a release callback for values that own nothing, so a shared release path can be
    /// called on them unconditionally.
    /// </summary>
    internal unsafe static void NoOpRelease(void* value)
    {
    }

    /// <summary>
    /// Returns the 8-byte value at the start of the wrapper, unchanged.
    /// </summary>
    internal unsafe static long ReadHandleValue(Int64Wrapper* wrapper)
    {
        return *(long*)wrapper;
    }

    /// <summary>
    /// Applies the same null contract as the other ToNative converters: no convParam means no
    /// write, the null option writes zero, and any other option throws.
    /// </summary>
    internal unsafe static void ToNativeForgeTypeId(ForgeTypeIdProxy managedObj, ForgeTypeId** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam != null)
            {
                if (convParam.Option == ManagedProxyToNativeOption.ReturnNullWithNoValidationError)
                {
                    *(long*)nativeObj = 0L;
                    return;
                }
                string text = "APIForgeTypeIdProxyTypeConverter::ManagedToNative";
                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Foundation\\UtilityAPI\\inc\\APIForgeTypeIdProxyTypeConverter.h", 69, text), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = managedObj.getNativeObjectAsForgeTypeId();
        }
    }

    /// <summary>
    /// Follows the same take-and-clear pattern as TakeGeolocationBoundingBox. After a non-null
    /// take, the slot reads zero and the returned proxy owns the record.
    /// </summary>
    internal unsafe static void TakeGeolocationJsonRecord(ContextSlot* nativeObj, ref GeolocationJsonRecordProxy managedObj)
    {
        GeolocationJsonRecord* ptr = (GeolocationJsonRecord*)(*(long*)nativeObj);
        if (*(long*)nativeObj == 0L)
        {
            managedObj = null;
            return;
        }
        GeolocationJsonRecord* pNativeObj = ptr;
        *(long*)nativeObj = 0L;
        managedObj = new GeolocationJsonRecordProxy(pNativeObj, true);
    }

    /// <summary>
    /// Writes the record's native pointer into the slot. Null input is handled by the same option
    /// rules as the other converters.
    /// </summary>
    internal unsafe static void ToNativeGeolocationJsonRecord(GeolocationJsonRecordProxy managedObj, GeolocationJsonRecord** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam != null)
            {
                if (convParam.Option == ManagedProxyToNativeOption.ReturnNullWithNoValidationError)
                {
                    *(long*)nativeObj = 0L;
                    return;
                }
                string text = "APIGeolocationJsonRecordProxyTypeConverter::ManagedToNative";
                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\inc\\APIGeolocationJsonRecordProxyTypeConverter.h", 81, text), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = managedObj.getNativeObjectAsGeolocationJsonRecord();
        }
    }

    /// <summary>
    /// Refuses borrowed pointers and otherwise creates an owning GeolocationBaseProxy.
    /// ConvertGeolocationBaseToProxy always calls it with true.
    /// </summary>
    internal unsafe static object GeolocationBaseProxy_GeolocationBase_Creator(GeolocationBase* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        if (!owned)
        {
            string text = "owned should be true for the Creator of class GeolocationBaseProxy, the class is not referenceable.";
            throw new InternalExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\gensrc\\APIGeolocationBaseProxyTypeConverter.cpp", 13, "GeolocationBaseProxy_GeolocationBase_Creator"), text);
        }
        return new GeolocationBaseProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Moves ownership of the options out of the slot: a zero slot gives null, and otherwise the
    /// slot is cleared and the pointer is wrapped as owned.
    /// </summary>
    internal unsafe static void TakeUnitConversionOptions(ResultSlot* nativeObj, ref UnitConversionOptionsProxy managedObj)
    {
        UnitConversionOptions* ptr = (UnitConversionOptions*)(*(long*)nativeObj);
        if (*(long*)nativeObj == 0L)
        {
            managedObj = null;
            return;
        }
        UnitConversionOptions* pNativeObj = ptr;
        *(long*)nativeObj = 0L;
        managedObj = new UnitConversionOptionsProxy(pNativeObj, true);
    }

    /// <summary>
    /// Views the 64-bit block as a list handle and passes it to the same release routine that
    /// DestroyNativeListDirect uses.
    /// </summary>
    internal unsafe static void DestroyNativeList(std.NativeBlock64* block)
    {
        ReleaseNativeListHandle((std.NativeListHandle*)block);
    }

    /// <summary>
    /// Releases the exception through its ApplicationException base pointer, so one release routine
    /// serves this derived type.
    /// </summary>
    internal unsafe static void DestroyInvalidExternalObjectException(InvalidExternalObjectException* exception)
    {
        ReleaseException((ApplicationException*)exception);
    }

    /// <summary>
    /// Calls the creator's static create and discards any result.
    /// </summary>
    internal static void InvokeCreateServerBridgeCreator()
    {
        ICreateGeolocationServerBridgeCreator.create();
    }

    /// <summary>
    /// Calls the static create and then returns the constructor pointer unchanged, so it can be
    /// chained where a constructor result is expected.
    /// </summary>
    internal unsafe static ICreateGeolocationServerBridgeCreatorConstructor* PassThroughCreateServerBridgeCreator(ICreateGeolocationServerBridgeCreatorConstructor* constructor)
    {
        ICreateGeolocationServerBridgeCreator.create();
        return constructor;
    }

    /// <summary>
    /// Calls IGeolocationServerBridgeCreator.create and discards any result.
    /// </summary>
    internal static void InvokeServerBridgeCreator()
    {
        IGeolocationServerBridgeCreator.create();
    }

    /// <summary>
    /// Calls IGeolocationServerBridgeCreator.create and then hands back the same constructor
    /// pointer it received.
    /// </summary>
    internal unsafe static IGeolocationServerBridgeCreatorConstructor* PassThroughServerBridgeCreator(IGeolocationServerBridgeCreatorConstructor* constructor)
    {
        IGeolocationServerBridgeCreator.create();
        return constructor;
    }

    /// <summary>
    /// Wraps load data as a non-owning view, or gives null for a null pointer.
    /// </summary>
    internal unsafe static void ToManagedLoadGeolocationData(LoadGeolocationData* nativeObj, ref LoadGeolocationDataProxy managedObj)
    {
        if (nativeObj == null)
        {
            managedObj = null;
            return;
        }
        managedObj = new LoadGeolocationDataProxy(nativeObj, false);
    }

    /// <summary>
    /// Calls ILoadGeolocationServerBridgeCreator.create and discards any result.
    /// </summary>
    internal static void InvokeLoadServerBridgeCreator()
    {
        ILoadGeolocationServerBridgeCreator.create();
    }

    /// <summary>
    /// Calls the load creator's create and returns the constructor pointer it was given.
    /// </summary>
    internal unsafe static ILoadGeolocationServerBridgeCreatorConstructor* PassThroughLoadServerBridgeCreator(ILoadGeolocationServerBridgeCreatorConstructor* constructor)
    {
        ILoadGeolocationServerBridgeCreator.create();
        return constructor;
    }

    /// <summary>
    /// Tears down the options object, and frees its memory only when bit 0 of flags is set. For
    /// example, with flags 1 the object is reset and then its 16-byte block is freed; with flags 0
    /// it is only reset and the storage stays with the caller. In both cases the same address is
    /// returned.
    /// </summary>
    internal unsafe static void* DestroyUnitConversionOptions(UnitConversionOptions* options, uint flags)
    {
        ResetUnitConversionOptions(options);
        if ((flags & 1U) != 0U)
        {
            delete((void*)options, 16UL);
        }
        return options;
    }

    /// <summary>
    /// Copies the string's wide-character buffer into a new managed string. The copy reads up to
    /// the first null character, so later changes to the native string do not affect the result.
    /// </summary>
    internal unsafe static void ReadNativeString(AString* nativeObj, ref string managedObj)
    {
        managedObj = new string(GetAStringWideBuffer(nativeObj));
    }

    /// <summary>
    /// Copies the 8-byte double value as is.
    /// </summary>
    internal unsafe static void ReadNativeDouble(double* nativeObj, ref double managedObj)
    {
        managedObj = *(double*)nativeObj;
    }

    /// <summary>
    /// Reinterprets the native enum as its int value. No range check is done, so a native value
    /// with no named member still becomes a numeric proxy value.
    /// </summary>
    internal unsafe static void ToManagedScaleFactorEstimationMethod(ScaleFactorEstimationMethod.Enum* nativeObj, ref ScaleFactorEstimationMethodProxy managedObj)
    {
        managedObj = (ScaleFactorEstimationMethodProxy)(*(int*)nativeObj);
    }

    /// <summary>
    /// Treats any nonzero byte as true, so a byte of 2, for example, also maps to true.
    /// </summary>
    internal unsafe static void ToManagedBool(bool* nativeObj, ref bool managedObj)
    {
        managedObj = *(byte*)nativeObj != 0;
    }

    /// <summary>
    /// Stores the flag directly; convParam is not consulted, because a bool has no null case.
    /// </summary>
    internal unsafe static void ToNativeBool(ref bool managedObj, bool* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = managedObj;
    }

    /// <summary>
    /// Forwards to ConvertXYZProxyToNative, which receives the proxy value and the target point
    /// together with convParam.
    /// </summary>
    internal unsafe static void ToNativeXYZ(ref XYZProxy managedObj, XYZUtils.XYZ* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ConvertXYZProxyToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Copies the double straight into the target; convParam plays no part.
    /// </summary>
    internal unsafe static void ToNativeDouble(ref double managedObj, double* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = managedObj;
    }

    /// <summary>
    /// Writes the enum's int value into the native enum slot without validating it.
    /// </summary>
    internal unsafe static void ToNativeScaleFactorEstimationMethod(ref ScaleFactorEstimationMethodProxy managedObj, ScaleFactorEstimationMethod.Enum* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    /// <summary>
    /// Passes a default map tag to the conversion routine below; the tag's value is not read there.
    /// </summary>
    internal unsafe static void ToManagedCrsEncodingTypeMap(CoordinateSystem* nativeObj, ref IDictionary<CrsEncodingTypeProxy, string> managedObj)
    {
        _api_proxytype_tag_map apiproxytype_tag_map = default;
        ConvertCrsEncodingTypeMapFromNative(nativeObj, ref managedObj, apiproxytype_tag_map);
    }

    /// <summary>
    /// Walks a linked list whose head acts as the end marker. The iterator starts from the head's
    /// link and the loop stops when it comes back to the head, so a head that links to itself gives
    /// an empty map. Each node holds an int key at offset 16 and a string at offset 24. Because
    /// entries are written through the indexer, a key that repeats keeps the value of its last
    /// node.
    /// </summary>
    internal unsafe static void ConvertCrsEncodingTypeMapFromNative(CoordinateSystem* nativeObj, ref IDictionary<CrsEncodingTypeProxy, string> managedObj, _api_proxytype_tag_map tag)
    {
        std.ListElement* head = PeekListHead((CoordinateSystems.ListHandle*)nativeObj);
        CoordinateSystems.IteratorBase it = default;
        CoordinateSystems.IteratorSentinel end = default;
        // Loads the first node's address from the link stored at offset 0 of the head.
        CopyListNodeLink((std.ListNodeLink*)head, (std.PointerSlot*)&it);
        *(long*)&end = (long)head;
        Dictionary<CrsEncodingTypeProxy, string> map = new Dictionary<CrsEncodingTypeProxy, string>();
        while (IteratorNotEqual(&it, &end))
        {
            long node = *(long*)&it;
            string value = null;
            ReadNativeString((AString*)(node + 24), ref value);
            // The int key is cast to CrsEncodingTypeProxy without checking that it names a defined
            // member.
            map[(CrsEncodingTypeProxy)(*(int*)(node + 16))] = value;
            // Advances by reading the current node's link at offset 0, the same way the walk
            // started from the head.
            CopyListNodeLink((std.ListNodeLink*)node, (std.PointerSlot*)&it);
        }
        managedObj = map;
    }

    internal unsafe static void ToNativeCrsEncodingType(ref CrsEncodingTypeProxy managedObj, CrsEncodingType.Enum* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    /// <summary>
    /// Forwards to ConvertStringToNative, which fills the native AString from the managed string.
    /// </summary>
    internal unsafe static void ToNativeString(ref string managedObj, AString* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ConvertStringToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Reports whether the slot's first 8 bytes are zero; the second argument is ignored.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNullGeographicalCoordinate(RouteKey* x, void* unused)
    {
        return *(long*)x == 0L;
    }

    /// <summary>
    /// Gives null for an empty slot; otherwise conversion is done by
    /// ConvertGeographicalCoordinateToProxy.
    /// </summary>
    internal unsafe static void ToManagedGeographicalCoordinateOrNull(RouteKey* nativeObj, ref GeographicalCoordinateProxy managedObj)
    {
        if (*(long*)nativeObj == 0L)
        {
            managedObj = null;
            return;
        }
        ConvertGeographicalCoordinateToProxy(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Forwards the proxy and convParam to ConvertGeographicalCoordinateProxyToNative.
    /// </summary>
    internal unsafe static void ToNativeGeographicalCoordinate(ref GeographicalCoordinateProxy managedObj, GeographicalCoordinate** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ConvertGeographicalCoordinateProxyToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Treats a zero first word in the slot as a null bounding box; the second argument is ignored.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNullGeolocationBoundingBox(PacketSlot* x, void* unused)
    {
        return *(long*)x == 0L;
    }

    /// <summary>
    /// The zero check here repeats the one inside TakeGeolocationBoundingBox. For a nonzero slot,
    /// this call leaves the slot zeroed and the proxy owning the box.
    /// </summary>
    internal unsafe static void ToManagedGeolocationBoundingBoxOrNull(PacketSlot* nativeObj, ref GeolocationBoundingBoxProxy managedObj)
    {
        if (*(long*)nativeObj == 0L)
        {
            managedObj = null;
            return;
        }
        TakeGeolocationBoundingBox(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Treats a zero first word as a null base; the second argument is ignored.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNullGeolocationBase(FrameCounter* x, void* unused)
    {
        return *(long*)x == 0L;
    }

    /// <summary>
    /// Treats a zero first word as a null transform; the second argument is ignored.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNullTransform(SessionKey* x, void* unused)
    {
        return *(long*)x == 0L;
    }

    /// <summary>
    /// Gives null for an empty slot, and otherwise hands off to ConvertGeolocationBaseToProxy.
    /// </summary>
    internal unsafe static void ToManagedGeolocationBaseOrNull(FrameCounter* nativeObj, ref GeolocationBaseProxy managedObj)
    {
        if (*(long*)nativeObj == 0L)
        {
            managedObj = null;
            return;
        }
        ConvertGeolocationBaseToProxy(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Passes the pointer returned by TakeGeolocationBase to the creator with owned true, so the
    /// returned proxy owns the base object. The cast is to the proxy type the creator builds.
    /// </summary>
    internal unsafe static void ConvertGeolocationBaseToProxy(FrameCounter* nativeObj, ref GeolocationBaseProxy managedObj)
    {
        if (*(long*)nativeObj == 0L)
        {
            managedObj = null;
            return;
        }
        managedObj = (GeolocationBaseProxy)GeolocationBaseProxy_GeolocationBase_Creator(TakeGeolocationBase(nativeObj), true);
    }

    /// <summary>
    /// Gives null for an empty slot; otherwise the transform is built by ConvertTransformToProxy.
    /// </summary>
    internal unsafe static void ToManagedTransformOrNull(SessionKey* nativeObj, ref TransformProxy managedObj)
    {
        if (*(long*)nativeObj == 0L)
        {
            managedObj = null;
            return;
        }
        ConvertTransformToProxy(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Adapts a by-ref argument to the by-value converter; managedObj itself is never reassigned.
    /// </summary>
    internal unsafe static void ToNativeGeolocationBaseRef(ref GeolocationBaseProxy managedObj, GeolocationBase** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ToNativeGeolocationBase(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Forwards the transform block to ConvertTransformToProxy.
    /// </summary>
    internal unsafe static void ToManagedTransform(TransformBlock* nativeObj, ref TransformProxy managedObj)
    {
        ConvertTransformToProxy(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Adapts the by-ref signature to ToNativeTransform, which has the same null rules.
    /// </summary>
    internal unsafe static void ToNativeTransformRef(ref TransformProxy managedObj, TransformBlock** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ToNativeTransform(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Treats a zero first word as an absent type id; the second argument is ignored.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNullForgeTypeIdHandle(StreamPosition* x, void* unused)
    {
        return *(long*)x == 0L;
    }

    /// <summary>
    /// Treats a zero first word as an absent record; the second argument is ignored.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNullGeolocationJsonRecord(ContextSlot* x, void* unused)
    {
        return *(long*)x == 0L;
    }

    /// <summary>
    /// Adapts the by-ref signature to ToNativeGeolocationBoundingBox without writing back to
    /// managedObj.
    /// </summary>
    internal unsafe static void ToNativeGeolocationBoundingBoxRef(ref GeolocationBoundingBoxProxy managedObj, GeolocationBoundingBox** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ToNativeGeolocationBoundingBox(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Passes a default array tag to the conversion routine below; the tag's value is not read
    /// there.
    /// </summary>
    internal unsafe static void ToManagedXyzList(Point* nativeObj, ref IList<XYZProxy> managedObj)
    {
        _api_proxytype_tag_arr apiproxytype_tag_arr = default;
        ConvertXyzListFromNative(nativeObj, ref managedObj, apiproxytype_tag_arr);
    }

    /// <summary>
    /// Reads a begin pointer from the first 8 bytes and an end pointer from the next 8 bytes, then
    /// copies each point between them into a new XYZProxy. If begin equals end, the list is empty.
    /// The proxies hold copied coordinates, so the list does not depend on the native storage
    /// afterwards.
    /// </summary>
    internal unsafe static void ConvertXyzListFromNative(Point* nativeObj, ref IList<XYZProxy> managedObj, _api_proxytype_tag_arr tag)
    {
        std.XyzIterator it = default;
        std.XyzIterator last = default;
        SetXyzIteratorTarget(&it, (XYZUtils.XYZ*)(*(long*)nativeObj));
        SetXyzIteratorTarget(&last, (XYZUtils.XYZ*)((long*)nativeObj)[1]);
        List<XYZProxy> list = new List<XYZProxy>();
        for (; !XyzIteratorEquals(&it, &last); AdvanceXyzIterator(&it))
        {
            XYZUtils.XYZ* xyz = DerefXyzIterator(&it);
            list.Add(new XYZProxy(xyz->X, xyz->Y, xyz->Z));
        }
        managedObj = list;
    }

    /// <summary>
    /// Gives null for a zero slot; otherwise conversion is done by ConvertForgeTypeIdToProxy.
    /// </summary>
    internal unsafe static void ToManagedForgeTypeIdOrNull(StreamPosition* nativeObj, ref ForgeTypeIdProxy managedObj)
    {
        if (*(long*)nativeObj == 0L)
        {
            managedObj = null;
            return;
        }
        ConvertForgeTypeIdToProxy(nativeObj, ref managedObj);
    }

    /// <summary>
    /// For a nonzero slot, the record is taken, which leaves the slot zeroed and the proxy as
    /// owner.
    /// </summary>
    internal unsafe static void ToManagedGeolocationJsonRecordOrNull(ContextSlot* nativeObj, ref GeolocationJsonRecordProxy managedObj)
    {
        if (*(long*)nativeObj == 0L)
        {
            managedObj = null;
            return;
        }
        TakeGeolocationJsonRecord(nativeObj, ref managedObj);
    }

    internal unsafe static void ToNativeGeolocationJsonRecordRef(ref GeolocationJsonRecordProxy managedObj, GeolocationJsonRecord** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ToNativeGeolocationJsonRecord(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Casts the native int to the proxy enum without a range check.
    /// </summary>
    internal unsafe static void ToManagedGeolocationType(GeolocationType.Enum* nativeObj, ref GeolocationTypeProxy managedObj)
    {
        managedObj = (GeolocationTypeProxy)(*(int*)nativeObj);
    }

    /// <summary>
    /// Treats a zero first word as absent options; the second argument is ignored.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNullUnitConversionOptions(ResultSlot* x, void* unused)
    {
        return *(long*)x == 0L;
    }

    /// <summary>
    /// Gives null for an empty slot; otherwise the options are taken, which zeroes the slot and
    /// makes the proxy the owner.
    /// </summary>
    internal unsafe static void ToManagedUnitConversionOptionsOrNull(ResultSlot* nativeObj, ref UnitConversionOptionsProxy managedObj)
    {
        if (*(long*)nativeObj == 0L)
        {
            managedObj = null;
            return;
        }
        TakeUnitConversionOptions(nativeObj, ref managedObj);
    }

    internal unsafe static void ToNativeForgeTypeIdRef(ref ForgeTypeIdProxy managedObj, ForgeTypeId** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ToNativeForgeTypeId(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Forwards to ConvertGuidFromNative, which fills managedObj.
    /// </summary>
    internal unsafe static void ToManagedGuid(GUIDvalue* nativeObj, ref Guid managedObj)
    {
        ConvertGuidFromNative(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Wraps advanced data as a non-owning view, or gives null for a null pointer.
    /// </summary>
    internal unsafe static void ToManagedAdvancedGeolocationData(AdvancedGeolocationData* nativeObj, ref AdvancedGeolocationDataProxy managedObj)
    {
        if (nativeObj == null)
        {
            managedObj = null;
            return;
        }
        managedObj = new AdvancedGeolocationDataProxy(nativeObj, false);
    }

    /// <summary>
    /// Writes the error enum's int value into the native enum slot.
    /// </summary>
    internal unsafe static void ToNativeGeolocationError(ref GeolocationErrorProxy managedObj, GeolocationError.Enum* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    /// <summary>
    /// Wraps basic data with owned false, or gives null for a null pointer.
    /// </summary>
    internal unsafe static void ToManagedBasicGeolocationData(BasicGeolocationData* nativeObj, ref BasicGeolocationDataProxy managedObj)
    {
        if (nativeObj == null)
        {
            managedObj = null;
            return;
        }
        managedObj = new BasicGeolocationDataProxy(nativeObj, false);
    }

    /// <summary>
    /// Behaves like ToManagedDerivedGeolocationData: a non-owning wrapper, or null for a null
    /// pointer.
    /// </summary>
    internal unsafe static void WrapDerivedGeolocationData(DerivedGeolocationData* nativeObj, ref DerivedGeolocationDataProxy managedObj)
    {
        if (nativeObj == null)
        {
            managedObj = null;
            return;
        }
        managedObj = new DerivedGeolocationDataProxy(nativeObj, false);
    }

    /// <summary>
    /// Behaves like ToManagedEngineeringGeolocationData: a non-owning wrapper, or null for a null
    /// pointer.
    /// </summary>
    internal unsafe static void WrapEngineeringGeolocationData(EngineeringGeolocationData* nativeObj, ref EngineeringGeolocationDataProxy managedObj)
    {
        if (nativeObj == null)
        {
            managedObj = null;
            return;
        }
        managedObj = new EngineeringGeolocationDataProxy(nativeObj, false);
    }

    /// <summary>
    /// Forwards the Guid by reference to ConvertGuidToNative.
    /// </summary>
    internal unsafe static void ToNativeGuidRef(ref Guid managedObj, GUIDvalue* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ConvertGuidToNative(ref managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Forwards the service id and convParam to ConvertExternalServiceIdToNative.
    /// </summary>
    internal unsafe static void ToNativeExternalServiceId(ref ExternalServiceIdProxy managedObj, ExternalServiceId* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ConvertExternalServiceIdToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Forwards to ConvertAdvancedGeolocationDataProxyToNative, which handles null input.
    /// </summary>
    internal unsafe static void ToNativeAdvancedGeolocationData(ref AdvancedGeolocationDataProxy managedObj, AdvancedGeolocationData** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ConvertAdvancedGeolocationDataProxyToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Casts the native int to GeolocationErrorProxy without validating it.
    /// </summary>
    internal unsafe static void ToManagedGeolocationError(GeolocationError.Enum* nativeObj, ref GeolocationErrorProxy managedObj)
    {
        managedObj = (GeolocationErrorProxy)(*(int*)nativeObj);
    }

    /// <summary>
    /// Forwards to ConvertBasicGeolocationDataProxyToNative.
    /// </summary>
    internal unsafe static void ToNativeBasicGeolocationData(ref BasicGeolocationDataProxy managedObj, BasicGeolocationData** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ConvertBasicGeolocationDataProxyToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Adapts the by-ref signature to ToNativeDerivedGeolocationData.
    /// </summary>
    internal unsafe static void ToNativeDerivedGeolocationDataRef(ref DerivedGeolocationDataProxy managedObj, DerivedGeolocationData** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ToNativeDerivedGeolocationData(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Adapts the by-ref signature to ToNativeEngineeringGeolocationData.
    /// </summary>
    internal unsafe static void ToNativeEngineeringGeolocationDataRef(ref EngineeringGeolocationDataProxy managedObj, EngineeringGeolocationData** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ToNativeEngineeringGeolocationData(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Behaves like ToManagedLoadGeolocationData: a non-owning view, or null for a null pointer.
    /// </summary>
    internal unsafe static void WrapLoadGeolocationData(LoadGeolocationData* nativeObj, ref LoadGeolocationDataProxy managedObj)
    {
        if (nativeObj == null)
        {
            managedObj = null;
            return;
        }
        managedObj = new LoadGeolocationDataProxy(nativeObj, false);
    }

    /// <summary>
    /// Passes the by-ref proxy to ConvertLoadGeolocationDataProxyToNative.
    /// </summary>
    internal unsafe static void ToNativeLoadGeolocationDataRef(ref LoadGeolocationDataProxy managedObj, LoadGeolocationData** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ConvertLoadGeolocationDataProxyToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Follows the same three-way null rules as the other converters. A non-null proxy supplies its
    /// pointer through getNativeObjectAsGeolocationData, and that pointer is cast to the
    /// LoadGeolocationData type.
    /// </summary>
    internal unsafe static void ConvertLoadGeolocationDataProxyToNative(LoadGeolocationDataProxy managedObj, LoadGeolocationData** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam == null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.ReturnNullWithNoValidationError)
            {
                *(long*)nativeObj = 0L;
                return;
            }
            string text = "APILoadGeolocationDataProxyTypeConverter::ManagedToNative";
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\inc\\APILoadGeolocationDataProxyTypeConverter.h", 75, text), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (LoadGeolocationData*)managedObj.getNativeObjectAsGeolocationData();
    }

    /// <summary>
    /// The owner-array tag selects the routine below, which takes ownership of each element.
    /// </summary>
    internal unsafe static void ToManagedGeolocationJsonRecordList(JobTicket* nativeObj, ref IList<GeolocationJsonRecordProxy> managedObj)
    {
        _api_proxytype_tag_ownerarr apiproxytype_tag_ownerarr = default;
        ConvertJsonRecordFromNative(nativeObj, ref managedObj, apiproxytype_tag_ownerarr);
    }

    /// <summary>
    /// Walks the pointer slots between the begin and end addresses stored in the first two 8-byte
    /// fields, taking each record into an owning proxy. Every taken slot is zeroed, so the native
    /// array keeps only zeros for the moved records. A slot that is already zero becomes a null
    /// entry in the list.
    /// </summary>
    internal unsafe static void ConvertJsonRecordFromNative(JobTicket* nativeObj, ref IList<GeolocationJsonRecordProxy> managedObj, _api_proxytype_tag_ownerarr tag)
    {
        std.PointerIterator it = default;
        std.PointerIterator last = default;
        SetPointerIteratorTarget(&it, (ContextSlot*)(*(long*)nativeObj));
        SetPointerIteratorTarget(&last, (ContextSlot*)((long*)nativeObj)[1]);
        List<GeolocationJsonRecordProxy> list = new List<GeolocationJsonRecordProxy>();
        for (; !PointerIteratorEquals(&it, &last); AdvancePointerIterator(&it))
        {
            GeolocationJsonRecordProxy record = null;
            TakeGeolocationJsonRecord(DerefPointerIterator(&it), ref record);
            list.Add(record);
        }
        managedObj = list;
    }

    /// <summary>
    /// Forwards the type id to ConvertForgeTypeIdToProxy.
    /// </summary>
    internal unsafe static void ToManagedForgeTypeId(ForgeTypeId* nativeObj, ref ForgeTypeIdProxy managedObj)
    {
        ConvertForgeTypeIdToProxy(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Releases the list handle directly, the same way DestroyNativeList does after its cast.
    /// </summary>
    internal unsafe static void DestroyNativeListDirect(std.NativeListHandle* list)
    {
        ReleaseNativeListHandle(list);
    }

    /// <summary>
    /// Treats the stored 8 bytes as a GCHandle and returns its target. The handle stays allocated.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static object GetGCHandleTarget(NativeRef8* handle)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)handle);
        return gcHandle.Target;
    }

    /// <summary>
    /// Frees the handle and zeroes its slot, so a later read of the slot sees zero rather than a
    /// freed handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FreeGCHandle(NativeRef8* handle)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)handle);
        gcHandle.Free();
        *(long*)handle = 0L;
    }

    /// <summary>
    /// Gives the target slot a new Normal handle to the same object, instead of copying the handle
    /// value. This lets the source and target slots be freed separately.
    /// </summary>
    [SpecialName]
    internal unsafe static NativeRef8* AssignGCHandle(NativeRef8* target, NativeRef8* source)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)source);
        IntPtr ptr = (IntPtr)GCHandle.Alloc(gcHandle.Target, GCHandleType.Normal);
        *(long*)target = (long)ptr;
        return target;
    }

    /// <summary>
    /// Allocates a Normal handle, which keeps the object alive until FreeGCHandle is called on the
    /// slot, and stores that handle in the target slot.
    /// </summary>
    internal unsafe static NativeRef8* AllocateGCHandle(NativeRef8* target, object callbackToWrap)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(callbackToWrap, GCHandleType.Normal);
        *(long*)target = (long)ptr;
        return target;
    }
}
