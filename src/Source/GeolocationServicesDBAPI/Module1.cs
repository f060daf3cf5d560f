/*
 * Moves geolocation values between managed proxy objects and native memory, where most handle
 * types are treated as one 8-byte slot holding a single native pointer or GC handle. Take helpers
 * return a slot's pointer and zero the slot, so ownership passes to the caller. Peek helpers read
 * the pointer without zeroing. Most Dispose helpers reset the pointed-to object, free it and zero
 * the slot. Read and Write helpers convert single values in each direction; owner-tagged readers
 * turn a zero slot into null before delegating. Proxy-link helpers get, set and release objects
 * held through ProxyLink, and the rest allocate, iterate, copy and swap raw vector and list
 * storage.
 */
using Autodesk.Revit;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.ExternalService;
using Autodesk.Revit.Proxy.DB.Geolocation;
using Autodesk.Revit.Proxy.DB.Geolocation.Services;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

#nullable disable
internal partial class Module1
{
  /// <summary>
  /// Moves ownership out of the slot: the stored pointer is returned and the slot is zeroed. For
  /// example, a slot holding 0x2000 returns 0x2000 and afterwards reads 0, so the caller alone now
  /// answers for the block.
  /// </summary>
  internal static unsafe TransformBlock* TakeTransform(SessionKey* h)
  {
    TransformBlock* num = (TransformBlock*) *(long*) h;
    *(long*) h = 0L;
    return num;
  }

  /// <summary>
  /// Hands the stored pointer straight to FreeBasicInstance, with no reset step first. It then
  /// zeroes the slot so the slot no longer names the released block.
  /// </summary>
  internal static unsafe void DisposeTransform(SessionKey* h)
  {
    FreeBasicInstance((void*) *(long*) h);
    *(long*) h = 0L;
  }

  /// <summary>
  /// Same take-and-zero move as TakeTransform, for a coordinate slot. After the call the caller
  /// must free the returned coordinate, because the slot no longer refers to it.
  /// </summary>
  internal static unsafe GeographicalCoordinate* TakeCoordinate(RouteKey* h)
  {
    GeographicalCoordinate* num = (GeographicalCoordinate*) *(long*) h;
    *(long*) h = 0L;
    return num;
  }

  /// <summary>
  /// Frees an owned coordinate and leaves the slot empty. Because the slot is zeroed in every case,
  /// calling this twice on one slot reaches ResetCoordinate and FreeGeoData only once.
  /// </summary>
  internal static unsafe void DisposeCoordinate(RouteKey* h)
  {
    GeographicalCoordinate* geographicalCoordinatePtr = (GeographicalCoordinate*) *(long*) h;
    if (geographicalCoordinatePtr != null)
    {
      // The reset must run before FreeGeoData, because the object's contents can no longer be
      // reached once its memory is freed.
      ResetCoordinate(geographicalCoordinatePtr);
      FreeGeoData((void*) geographicalCoordinatePtr);
    }
    *(long*) h = 0L;
  }

  /// <summary>
  /// Releases the GC handle stored in the slot and zeroes the slot, so the managed target can be
  /// collected once nothing else refers to it.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void FreeGcHandle(NativeGcHandle* h)
  {
    // A zero slot becomes an unallocated GCHandle, and Free on it throws
    // InvalidOperationException. The slot must therefore hold a live handle made by one of the
    // Alloc helpers below.
    GCHandle gcHandle = (GCHandle) new IntPtr(*(long*) h);
    gcHandle.Free();
    *(long*) h = 0L;
  }

  /// <summary>
  /// Gives h a new GCHandle of its own to the object that r's handle refers to, rather than copying
  /// r's handle value. Afterwards h and r hold two distinct handles to one target, and each must be
  /// freed separately with FreeGcHandle. Any value already in h is overwritten without being freed.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe NativeGcHandle* CopyGcHandle(NativeGcHandle* h, NativeGcHandle* r)
  {
    object target = ((GCHandle) new IntPtr(*(long*) r)).Target;
    IntPtr num = (IntPtr) GCHandle.Alloc(target);
    *(long*) h = (long) num;
    return h;
  }

  /// <summary>
  /// GCHandle.Alloc with one argument makes a Normal handle: it keeps the Type object alive until
  /// freed but does not pin it. The handle's integer value goes into the slot, and h is returned so
  /// calls can be chained.
  /// </summary>
  internal static unsafe APIUnmanagedBoxes.NativeBlock8* AllocTypeGcHandle(APIUnmanagedBoxes.NativeBlock8* h, Type pObject)
  {
    IntPtr num = (IntPtr) GCHandle.Alloc(pObject);
    *(long*) h = (long) num;
    return h;
  }

  /// <summary>
  /// Take-and-zero for unit conversion options; the returned pointer is the caller's to release.
  /// </summary>
  internal static unsafe UnitConversionOptions* TakeUnitOptions(ResultSlot* h)
  {
    UnitConversionOptions* num = (UnitConversionOptions*) *(long*) h;
    *(long*) h = 0L;
    return num;
  }

  /// <summary>
  /// Frees owned unit options and then zeroes the slot. A zero slot skips the reset and the delete.
  /// </summary>
  internal static unsafe void DisposeUnitOptions(ResultSlot* h)
  {
    UnitConversionOptions* unitConversionOptionsPtr = (UnitConversionOptions*) *(long*) h;
    if (unitConversionOptionsPtr != null)
    {
      ResetUnitConversionOptions(unitConversionOptionsPtr);
      // Memory is returned with a sized delete of 16 bytes, unlike the other Dispose helpers here,
      // which each call their own free routine.
      delete((void*) unitConversionOptionsPtr, 16UL);
    }
    *(long*) h = 0L;
  }

  /// <summary>
  /// Take-and-zero for a bounding box slot; after the call the slot reads 0.
  /// </summary>
  internal static unsafe GeolocationBoundingBox* TakeBoundingBox(PacketSlot* h)
  {
    GeolocationBoundingBox* num = (GeolocationBoundingBox*) *(long*) h;
    *(long*) h = 0L;
    return num;
  }

  /// <summary>
  /// Resets the bounding box, then returns its memory through FreeAdvancedBuffer. The slot is
  /// zeroed in every case, so a repeat call finds 0 and does nothing.
  /// </summary>
  internal static unsafe void DisposeBoundingBox(PacketSlot* h)
  {
    GeolocationBoundingBox* geolocationBoundingBoxPtr = (GeolocationBoundingBox*) *(long*) h;
    if (geolocationBoundingBoxPtr != null)
    {
      ResetBoundingBox(geolocationBoundingBoxPtr);
      FreeAdvancedBuffer((void*) geolocationBoundingBoxPtr);
    }
    *(long*) h = 0L;
  }

  /// <summary>
  /// Take-and-zero for a geolocation base slot. No release helper for this slot type appears in the
  /// class, so the caller must release the returned object through other means.
  /// </summary>
  internal static unsafe GeolocationBase* TakeGeolocationBase(FrameCounter* h)
  {
    GeolocationBase* num = (GeolocationBase*) *(long*) h;
    *(long*) h = 0L;
    return num;
  }

  /// <summary>
  /// Reads the pointer without zeroing, so the slot keeps ownership; use TakeGeolocationBase to
  /// move it out.
  /// </summary>
  internal static unsafe GeolocationBase* PeekGeolocationBase(FrameCounter* h) => (GeolocationBase*) *(long*) h;

  /// <summary>
  /// Take-and-zero for a JSON record slot.
  /// </summary>
  internal static unsafe GeolocationJsonRecord* TakeJsonRecord(ContextSlot* h)
  {
    GeolocationJsonRecord* num = (GeolocationJsonRecord*) *(long*) h;
    *(long*) h = 0L;
    return num;
  }

  /// <summary>
  /// Same reset-then-free order as DisposeCoordinate, here through ResetJsonRecord and FreeBlock.
  /// DeleteJsonRecord repeats these steps and can also free the slot itself.
  /// </summary>
  internal static unsafe void DisposeJsonRecord(ContextSlot* h)
  {
    GeolocationJsonRecord* geolocationJsonRecordPtr = (GeolocationJsonRecord*) *(long*) h;
    if (geolocationJsonRecordPtr != null)
    {
      ResetJsonRecord(geolocationJsonRecordPtr);
      FreeBlock((void*) geolocationJsonRecordPtr);
    }
    *(long*) h = 0L;
  }

  /// <summary>
  /// Take-and-zero for a ForgeTypeId slot.
  /// </summary>
  internal static unsafe ForgeTypeId* TakeForgeTypeId(StreamPosition* h)
  {
    ForgeTypeId* num = (ForgeTypeId*) *(long*) h;
    *(long*) h = 0L;
    return num;
  }

  /// <summary>
  /// Releases the owned ForgeTypeId through ResetTypeId and then ReleaseHandle. This matches what
  /// DeleteForgeTypeId does when flags is 1.
  /// </summary>
  internal static unsafe void DisposeForgeTypeId(StreamPosition* h)
  {
    ForgeTypeId* forgeTypeIdPtr = (ForgeTypeId*) *(long*) h;
    if (forgeTypeIdPtr != null)
    {
      ResetTypeId(forgeTypeIdPtr);
      ReleaseHandle((void*) forgeTypeIdPtr);
    }
    *(long*) h = 0L;
  }

  /// <summary>
  /// Zeroes h before handing h and other to AssignGCHandle, so the destination starts empty. Any
  /// value h held before is discarded without being released.
  /// </summary>
  internal static unsafe NativeHandle8* MoveNativeSlot(NativeHandle8* h, NativeHandle8* other)
  {
    *(long*) h = 0L;
    AssignGCHandle((NativeRef8*) h, (NativeRef8*) other);
    return h;
  }

  /// <summary>
  /// Always resets the object. Bit 1 of flags then decides whether its memory is freed, and bit 4
  /// chooses the way. For example, flags 0 only resets; flags 1 resets and calls ReleaseHandle;
  /// flags 5 resets and calls delete with 8 bytes. The pointer is returned in every case.
  /// </summary>
  internal static unsafe void* DeleteForgeTypeId(ForgeTypeId* h, uint flags)
  {
    ResetTypeId(h);
    if ((flags & 1) != 0)
    {
      if ((flags & 4) == 0)
        ReleaseHandle((void*) h);
      else
        delete((void*) h, 8UL);
    }
    return (void*) h;
  }

  /// <summary>
  /// The text is copied into a new managed string, so later changes to the native AString do not
  /// show up in managedObj.
  /// </summary>
  internal static unsafe void ReadNativeString(AString* nativeObj, ref string managedObj, _api_proxytype_tag_astring tag)
  {
    managedObj = new string(GetAStringWideBuffer(nativeObj));
  }

  internal static unsafe void ReadNativeDouble(double* nativeObj, ref double managedObj, _api_proxytype_tag_implicit tag)
  {
    managedObj = *nativeObj;
  }

  internal static unsafe void ReadScaleFactorMethod(
    ScaleFactorEstimationMethod.Enum* nativeObj,
    ref ScaleFactorEstimationMethodProxy managedObj,
    _api_proxytype_tag_enum tag)
  {
    // Reinterprets the 4-byte native value as the proxy enum without a range check. A native value
    // that the proxy enum does not name comes through as its bare number.
    managedObj = (ScaleFactorEstimationMethodProxy) (*(int*) nativeObj);
  }

  internal static unsafe void ReadNativeBool(bool* nativeObj, ref bool managedObj, _api_proxytype_tag_implicit tag)
  {
    // Any nonzero byte reads as true. For example, a stored byte of 2 gives true, and only 0 gives
    // false.
    managedObj = (uint) *(byte*) nativeObj > 0U;
  }

  /// <summary>
  /// Always writes exactly 1 or 0, so a bool that this method writes and ReadNativeBool reads back
  /// keeps its value.
  /// </summary>
  internal static unsafe void WriteNativeBool(
    ref bool managedObj,
    bool* nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_implicit tag)
  {
    *(byte*) nativeObj = managedObj ? (byte) 1 : (byte) 0;
  }

  /// <summary>
  /// Tag overloads like this one let a generic conversion pick the right helper by the tag type;
  /// the work itself is done in ConvertXYZProxyToNative.
  /// </summary>
  internal static unsafe void WriteXyzToNative(
    XYZProxy managedObj,
    XYZUtils.XYZ* nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_xyz tag)
  {
    ConvertXYZProxyToNative(managedObj, nativeObj, convParam);
  }

  internal static unsafe void WriteNativeDouble(
    ref double managedObj,
    double* nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_implicit tag)
  {
    *nativeObj = managedObj;
  }

  /// <summary>
  /// Writes the enum's integer value as 4 bytes, mirroring ReadScaleFactorMethod; proxy and native
  /// values must therefore share the same numbering.
  /// </summary>
  internal static unsafe void WriteScaleFactorMethod(
    ref ScaleFactorEstimationMethodProxy managedObj,
    ScaleFactorEstimationMethod.Enum* nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_enum tag)
  {
    *(int*) nativeObj = (int) managedObj;
  }

  /// <summary>
  /// Same 4-byte integer write as WriteScaleFactorMethod, for the CRS encoding type.
  /// </summary>
  internal static unsafe void WriteCrsEncodingType(
    ref CrsEncodingTypeProxy managedObj,
    CrsEncodingType.Enum* nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_enum tag)
  {
    *(int*) nativeObj = (int) managedObj;
  }

  internal static unsafe void WriteNativeString(
    string managedObj,
    AString* nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_astring tag)
  {
    ConvertStringToNative(managedObj, nativeObj, convParam);
  }

  /// <summary>
  /// Owner-tagged reader: a zero slot gives a null proxy, and ConvertGeographicalCoordinateToProxy
  /// is only called for a non-null pointer.
  /// </summary>
  internal static unsafe void ReadCoordinateProxy(
    RouteKey* nativeObj,
    ref GeographicalCoordinateProxy managedObj,
    _api_proxytype_tag_owner tag)
  {
    if (*(long*) nativeObj == 0L)
      managedObj = null;
    else
      ConvertGeographicalCoordinateToProxy(nativeObj, ref managedObj);
  }

  /// <summary>
  /// Writes through a pointer-to-pointer, so the converter can store a new coordinate address in
  /// *nativeObj.
  /// </summary>
  internal static unsafe void WriteCoordinatePointer(
    ref GeographicalCoordinateProxy managedObj,
    GeographicalCoordinate** nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_refclass tag)
  {
    ConvertGeographicalCoordinateProxyToNative(managedObj, nativeObj, convParam);
  }

  /// <summary>
  /// A zero slot maps to null. Otherwise TakeGeolocationBoundingBox is used rather than a plain
  /// conversion, which matches the take-and-zero pattern of owner slots.
  /// </summary>
  internal static unsafe void ReadBoundingBoxProxy(
    PacketSlot* nativeObj,
    ref GeolocationBoundingBoxProxy managedObj,
    _api_proxytype_tag_owner tag)
  {
    if (*(long*) nativeObj == 0L)
      managedObj = null;
    else
      TakeGeolocationBoundingBox(nativeObj, ref managedObj);
  }

  /// <summary>
  /// Null-on-zero reader for a geolocation base slot.
  /// </summary>
  internal static unsafe void ReadGeolocationBaseProxy(
    FrameCounter* nativeObj,
    ref GeolocationBaseProxy managedObj,
    _api_proxytype_tag_owner tag)
  {
    if (*(long*) nativeObj == 0L)
      managedObj = null;
    else
      ConvertGeolocationBaseToProxy(nativeObj, ref managedObj);
  }

  /// <summary>
  /// Null-on-zero reader for a transform slot. ConvertTransformFromNative below does the same
  /// conversion without the zero check.
  /// </summary>
  internal static unsafe void ReadTransformProxy(
    SessionKey* nativeObj,
    ref TransformProxy managedObj,
    _api_proxytype_tag_owner tag)
  {
    if (*(long*) nativeObj == 0L)
      managedObj = null;
    else
      ConvertTransformToProxy(nativeObj, ref managedObj);
  }

  /// <summary>
  /// Delegates to ToNativeGeolocationBase, which receives the address of the native pointer and may
  /// store a new address there.
  /// </summary>
  internal static unsafe void WriteGeolocationBasePointer(
    ref GeolocationBaseProxy managedObj,
    GeolocationBase** nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_refclass tag)
  {
    ToNativeGeolocationBase(managedObj, nativeObj, convParam);
  }

  /// <summary>
  /// Overload for a bare TransformBlock pointer. Unlike ReadTransformProxy, it does not check for
  /// null before converting.
  /// </summary>
  internal static unsafe void ConvertTransformFromNative(
    TransformBlock* nativeObj,
    ref TransformProxy managedObj,
    _api_proxytype_tag_refclass tag)
  {
    ConvertTransformToProxy(nativeObj, ref managedObj);
  }

  internal static unsafe void WriteTransformPointer(
    ref TransformProxy managedObj,
    TransformBlock** nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_refclass tag)
  {
    ToNativeTransform(managedObj, nativeObj, convParam);
  }

  internal static unsafe void WriteBoundingBoxPointer(
    ref GeolocationBoundingBoxProxy managedObj,
    GeolocationBoundingBox** nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_refclass tag)
  {
    ToNativeGeolocationBoundingBox(managedObj, nativeObj, convParam);
  }

  /// <summary>
  /// Null-on-zero reader for a ForgeTypeId slot.
  /// </summary>
  internal static unsafe void ReadForgeTypeIdProxy(
    StreamPosition* nativeObj,
    ref ForgeTypeIdProxy managedObj,
    _api_proxytype_tag_owner tag)
  {
    if (*(long*) nativeObj == 0L)
      managedObj = null;
    else
      ConvertForgeTypeIdToProxy(nativeObj, ref managedObj);
  }

  /// <summary>
  /// Null-on-zero reader; a non-zero JSON record slot goes through TakeGeolocationJsonRecord.
  /// </summary>
  internal static unsafe void ReadJsonRecordProxy(
    ContextSlot* nativeObj,
    ref GeolocationJsonRecordProxy managedObj,
    _api_proxytype_tag_owner tag)
  {
    if (*(long*) nativeObj == 0L)
      managedObj = null;
    else
      TakeGeolocationJsonRecord(nativeObj, ref managedObj);
  }

  internal static unsafe void WriteJsonRecordPointer(
    ref GeolocationJsonRecordProxy managedObj,
    GeolocationJsonRecord** nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_refclass tag)
  {
    ToNativeGeolocationJsonRecord(managedObj, nativeObj, convParam);
  }

  /// <summary>
  /// Reinterprets the stored int as GeolocationTypeProxy without a range check.
  /// </summary>
  internal static unsafe void ReadGeolocationType(
    GeolocationType.Enum* nativeObj,
    ref GeolocationTypeProxy managedObj,
    _api_proxytype_tag_enum tag)
  {
    managedObj = (GeolocationTypeProxy) (*(int*) nativeObj);
  }

  /// <summary>
  /// Null-on-zero reader; non-zero unit options go through TakeUnitConversionOptions.
  /// </summary>
  internal static unsafe void ReadUnitOptionsProxy(
    ResultSlot* nativeObj,
    ref UnitConversionOptionsProxy managedObj,
    _api_proxytype_tag_owner tag)
  {
    if (*(long*) nativeObj == 0L)
      managedObj = null;
    else
      TakeUnitConversionOptions(nativeObj, ref managedObj);
  }

  internal static unsafe void WriteForgeTypeIdPointer(
    ref ForgeTypeIdProxy managedObj,
    ForgeTypeId** nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_refclass tag)
  {
    ToNativeForgeTypeId(managedObj, nativeObj, convParam);
  }

  /// <summary>
  /// Copies the native GUID into the managed Guid through ConvertGuidFromNative.
  /// </summary>
  internal static unsafe void ReadNativeGuid(
    GUIDvalue* nativeObj,
    ref Guid managedObj,
    _api_proxytype_tag_guidvalue tag)
  {
    ConvertGuidFromNative(nativeObj, ref managedObj);
  }

  /// <summary>
  /// A null pointer gives a null proxy. Otherwise a new wrapper is made around the same native
  /// object, with false as its second constructor argument, so two calls give two distinct
  /// wrappers.
  /// </summary>
  internal static unsafe void ConvertAdvancedGeolocationData(
    AdvancedGeolocationData* nativeObj,
    ref AdvancedGeolocationDataProxy managedObj,
    _api_proxytype_tag_refclass tag)
  {
    if (nativeObj == null)
      managedObj = null;
    else
      managedObj = new AdvancedGeolocationDataProxy(nativeObj, false);
  }

  /// <summary>
  /// Stores the error enum as its 4-byte integer, mirroring ReadGeolocationError.
  /// </summary>
  internal static unsafe void WriteGeolocationError(
    ref GeolocationErrorProxy managedObj,
    GeolocationError.Enum* nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_enum tag)
  {
    *(int*) nativeObj = (int) managedObj;
  }

  /// <summary>
  /// char and ushort are both 16-bit units, so the pointer casts pass the same text to
  /// FormatAString with no conversion.
  /// </summary>
  internal static unsafe void FormatNativeString(AString* h, char* fmt, char* n, char* p, char* r, char* s)
  {
    FormatAString(h, fmt, (ushort*) n, (ushort*) p, (ushort*) r, (ushort*) s);
  }

  /// <summary>
  /// Null-or-wrap, as in ConvertAdvancedGeolocationData, for basic geolocation data.
  /// </summary>
  internal static unsafe void ConvertBasicGeolocationData(
    BasicGeolocationData* nativeObj,
    ref BasicGeolocationDataProxy managedObj,
    _api_proxytype_tag_refclass tag)
  {
    if (nativeObj == null)
      managedObj = null;
    else
      managedObj = new BasicGeolocationDataProxy(nativeObj, false);
  }

  /// <summary>
  /// Null-or-wrap for derived geolocation data.
  /// </summary>
  internal static unsafe void ConvertDerivedGeolocationData(
    DerivedGeolocationData* nativeObj,
    ref DerivedGeolocationDataProxy managedObj,
    _api_proxytype_tag_refclass tag)
  {
    if (nativeObj == null)
      managedObj = null;
    else
      managedObj = new DerivedGeolocationDataProxy(nativeObj, false);
  }

  /// <summary>
  /// Null-or-wrap for engineering geolocation data.
  /// </summary>
  internal static unsafe void ConvertEngineeringGeolocationData(
    EngineeringGeolocationData* nativeObj,
    ref EngineeringGeolocationDataProxy managedObj,
    _api_proxytype_tag_refclass tag)
  {
    if (nativeObj == null)
      managedObj = null;
    else
      managedObj = new EngineeringGeolocationDataProxy(nativeObj, false);
  }

  /// <summary>
  /// Fills the native GUID from the managed Guid through ConvertGuidToNative.
  /// </summary>
  internal static unsafe void WriteNativeGuid(
    ref Guid managedObj,
    GUIDvalue* nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_guidvalue tag)
  {
    ConvertGuidToNative(ref managedObj, nativeObj, convParam);
  }

  /// <summary>
  /// The external service id is passed to its converter by value, not by ref, as in
  /// WriteNativeString.
  /// </summary>
  internal static unsafe void WriteExternalServiceId(
    ref ExternalServiceIdProxy managedObj,
    ExternalServiceId* nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_guid tag)
  {
    ConvertExternalServiceIdToNative(managedObj, nativeObj, convParam);
  }

  internal static unsafe void WriteAdvancedDataPointer(
    ref AdvancedGeolocationDataProxy managedObj,
    AdvancedGeolocationData** nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_refclass tag)
  {
    ConvertAdvancedGeolocationDataProxyToNative(managedObj, nativeObj, convParam);
  }

  /// <summary>
  /// Reinterprets the stored int as GeolocationErrorProxy without a range check.
  /// </summary>
  internal static unsafe void ReadGeolocationError(
    GeolocationError.Enum* nativeObj,
    ref GeolocationErrorProxy managedObj,
    _api_proxytype_tag_enum tag)
  {
    managedObj = (GeolocationErrorProxy) (*(int*) nativeObj);
  }

  internal static unsafe void WriteBasicDataPointer(
    ref BasicGeolocationDataProxy managedObj,
    BasicGeolocationData** nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_refclass tag)
  {
    ConvertBasicGeolocationDataProxyToNative(managedObj, nativeObj, convParam);
  }

  internal static unsafe void WriteDerivedDataPointer(
    ref DerivedGeolocationDataProxy managedObj,
    DerivedGeolocationData** nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_refclass tag)
  {
    ToNativeDerivedGeolocationData(managedObj, nativeObj, convParam);
  }

  internal static unsafe void WriteEngineeringDataPointer(
    ref EngineeringGeolocationDataProxy managedObj,
    EngineeringGeolocationData** nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_refclass tag)
  {
    ToNativeEngineeringGeolocationData(managedObj, nativeObj, convParam);
  }

  /// <summary>
  /// Null-or-wrap for load geolocation data.
  /// </summary>
  internal static unsafe void ConvertLoadGeolocationData(
    LoadGeolocationData* nativeObj,
    ref LoadGeolocationDataProxy managedObj,
    _api_proxytype_tag_refclass tag)
  {
    if (nativeObj == null)
      managedObj = null;
    else
      managedObj = new LoadGeolocationDataProxy(nativeObj, false);
  }

  internal static unsafe void WriteLoadDataPointer(
    ref LoadGeolocationDataProxy managedObj,
    LoadGeolocationData** nativeObj,
    ManagedProxyToNativeParameter convParam,
    _api_proxytype_tag_refclass tag)
  {
    ConvertLoadGeolocationDataProxyToNative(managedObj, nativeObj, convParam);
  }

  /// <summary>
  /// Converts from a bare ForgeTypeId pointer, with no null check of its own.
  /// </summary>
  internal static unsafe void ConvertForgeTypeIdFromNative(
    ForgeTypeId* nativeObj,
    ref ForgeTypeIdProxy managedObj,
    _api_proxytype_tag_refclass tag)
  {
    ConvertForgeTypeIdToProxy(nativeObj, ref managedObj);
  }

  /// <summary>
  /// Returns its argument unchanged.
  /// </summary>
  internal static unsafe std.NativeBlock64* PassThroughElementRef(std.NativeBlock64* _Arg) => _Arg;

  /// <summary>
  /// Reads the JSON record that the proxy link holds, through GetReferenceableFromProxy.
  /// </summary>
  internal static unsafe GeolocationJsonRecord* GetJsonRecordPointer(BitmapCursor* h)
  {
    return (GeolocationJsonRecord*) GetReferenceableFromProxy((ProxyLink*) h);
  }

  /// <summary>
  /// A null ptr links the proxy to nothing. Otherwise the link receives the result of
  /// CloneReferenceable, not ptr itself, so ptr stays the caller's. The same pattern recurs in the
  /// other Set helpers below.
  /// </summary>
  internal static unsafe BitmapCursor* SetJsonRecordPointer(BitmapCursor* h, GeolocationJsonRecord* ptr)
  {
    IntPtr num;
    if (ptr == null)
      num = IntPtr.Zero;
    else
      num = new IntPtr((void*) CloneReferenceable((ReferenceableClass*) ptr));
    LinkProxyToReferenceable((ProxyLink*) h, (ReferenceableClass*) num.ToPointer());
    return h;
  }

  /// <summary>
  /// memmove handles overlapping ranges. The byte count is count times 8, so for example 3 elements
  /// move 24 bytes. The bool argument is not read.
  /// </summary>
  internal static unsafe void CopyEightByteElements(void* toObj, void* fromObj, ulong count, [MarshalAs(UnmanagedType.U1)] bool unused)
  {
    memmove(toObj, fromObj, count * 8UL);
  }

  /// <summary>
  /// Reads a transform slot without clearing it.
  /// </summary>
  internal static unsafe TransformBlock* PeekTransform(SessionKey* h) => (TransformBlock*) *(long*) h;

  /// <summary>
  /// Reads the bounding box that the proxy link holds.
  /// </summary>
  internal static unsafe GeolocationBoundingBox* GetBoundingBoxPointer(IndexCache* h)
  {
    return (GeolocationBoundingBox*) GetReferenceableFromProxy((ProxyLink*) h);
  }

  /// <summary>
  /// Null ptr clears the link; otherwise the link gets the result of CloneReferenceable.
  /// </summary>
  internal static unsafe IndexCache* SetBoundingBoxPointer(IndexCache* h, GeolocationBoundingBox* ptr)
  {
    IntPtr num;
    if (ptr == null)
      num = IntPtr.Zero;
    else
      num = new IntPtr((void*) CloneReferenceable((ReferenceableClass*) ptr));
    LinkProxyToReferenceable((ProxyLink*) h, (ReferenceableClass*) num.ToPointer());
    return h;
  }

  /// <summary>
  /// Reads a coordinate slot without clearing it.
  /// </summary>
  internal static unsafe GeographicalCoordinate* PeekCoordinate(RouteKey* h) => (GeographicalCoordinate*) *(long*) h;

  internal static unsafe GeographicalCoordinate* GetCoordinatePointer(OffsetTable* h)
  {
    return (GeographicalCoordinate*) GetReferenceableFromProxy((ProxyLink*) h);
  }

  /// <summary>
  /// Null ptr clears the link; otherwise it is linked to the result of CloneReferenceable.
  /// </summary>
  internal static unsafe OffsetTable* SetCoordinatePointer(OffsetTable* h, GeographicalCoordinate* ptr)
  {
    IntPtr num;
    if (ptr == null)
      num = IntPtr.Zero;
    else
      num = new IntPtr((void*) CloneReferenceable((ReferenceableClass*) ptr));
    LinkProxyToReferenceable((ProxyLink*) h, (ReferenceableClass*) num.ToPointer());
    return h;
  }

  /// <summary>
  /// Second overload of AllocTypeGcHandle for a NativeGcHandle slot. The Normal handle it stores
  /// must later be released with FreeGcHandle.
  /// </summary>
  internal static unsafe NativeGcHandle* AllocTypeGcHandle(NativeGcHandle* h, Type t)
  {
    IntPtr num = (IntPtr) GCHandle.Alloc(t);
    *(long*) h = (long) num;
    return h;
  }

  internal static unsafe UnitConversionOptions* PeekUnitOptions(ResultSlot* h) => (UnitConversionOptions*) *(long*) h;

  /// <summary>
  /// Returns the vector's first word, the start of its storage, without changing the handle.
  /// </summary>
  internal static unsafe std.VectorElement* GetVectorBuffer(CoordinateSystems.VectorHandle* h) => (std.VectorElement*) *(long*) h;

  /// <summary>
  /// A vector counts as holding storage when its first word is nonzero.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool VectorHasData(CoordinateSystems.VectorHandle* h)
  {
    long num = *(long*) h;
    return num != 0L;
  }

  /// <summary>
  /// Zeroes only the first word and frees nothing, so any storage it pointed to must already be
  /// released or owned elsewhere.
  /// </summary>
  internal static unsafe CoordinateSystems.VectorHandle* ClearVectorHandle(CoordinateSystems.VectorHandle* h)
  {
    *(long*) h = 0L;
    return h;
  }

  internal static unsafe GeolocationBoundingBox* PeekBoundingBox(PacketSlot* h) => (GeolocationBoundingBox*) *(long*) h;

  internal static unsafe GeolocationJsonRecord* PeekJsonRecord(ContextSlot* h) => (GeolocationJsonRecord*) *(long*) h;

  internal static unsafe ForgeTypeId* PeekForgeTypeId(StreamPosition* h) => (ForgeTypeId*) *(long*) h;

  /// <summary>
  /// Reads the geolocation data that the proxy link holds.
  /// </summary>
  internal static unsafe GeolocationData* GetGeolocationDataPointer(TagCache* h)
  {
    return (GeolocationData*) GetReferenceableFromProxy((ProxyLink*) h);
  }

  /// <summary>
  /// Null ptr clears the link; otherwise it is linked to the result of CloneReferenceable.
  /// </summary>
  internal static unsafe TagCache* SetGeolocationDataPointer(TagCache* h, GeolocationData* ptr)
  {
    IntPtr num;
    if (ptr == null)
      num = IntPtr.Zero;
    else
      num = new IntPtr((void*) CloneReferenceable((ReferenceableClass*) ptr));
    LinkProxyToReferenceable((ProxyLink*) h, (ReferenceableClass*) num.ToPointer());
    return h;
  }

  /// <summary>
  /// Same memmove as CopyEightByteElements with a 24-byte stride, the stride AdvanceXyzIterator
  /// also uses. For example, 2 elements move 48 bytes.
  /// </summary>
  internal static unsafe void CopyTwentyFourByteElements(void* toObj, void* fromObj, ulong count, [MarshalAs(UnmanagedType.U1)] bool unused)
  {
    memmove(toObj, fromObj, count * 24UL);
  }

  /// <summary>
  /// Does what DisposeJsonRecord does; then, when bit 1 of flags is set, it also deletes the 8-byte
  /// slot itself. For example, flags 1 frees both the record and the slot, while flags 0 frees the
  /// record and keeps the zeroed slot.
  /// </summary>
  internal static unsafe void* DeleteJsonRecord(ContextSlot* h, uint flags)
  {
    GeolocationJsonRecord* geolocationJsonRecordPtr = (GeolocationJsonRecord*) *(long*) h;
    if (geolocationJsonRecordPtr != null)
    {
      ResetJsonRecord(geolocationJsonRecordPtr);
      FreeBlock((void*) geolocationJsonRecordPtr);
    }
    *(long*) h = 0L;
    if ((flags & 1) != 0)
      delete((void*) h, 8UL);
    return (void*) h;
  }

  /// <summary>
  /// Releases the proxy link. If bit 1 of flags is set, it also frees the 8-byte holder; h is
  /// returned either way.
  /// </summary>
  internal static unsafe void* DeleteJsonRecordLink(BitmapCursor* h, uint flags)
  {
    ReleaseProxyLink((ProxyLink*) h);
    if ((flags & 1) != 0)
      delete((void*) h, 8UL);
    return (void*) h;
  }

  /// <summary>
  /// Same release-then-optional-delete as DeleteJsonRecordLink, for a bounding box link.
  /// </summary>
  internal static unsafe void* DeleteBoundingBoxLink(IndexCache* h, uint flags)
  {
    ReleaseProxyLink((ProxyLink*) h);
    if ((flags & 1) != 0)
      delete((void*) h, 8UL);
    return (void*) h;
  }

  /// <summary>
  /// Same pattern for a coordinate link.
  /// </summary>
  internal static unsafe void* DeleteCoordinateLink(OffsetTable* h, uint flags)
  {
    ReleaseProxyLink((ProxyLink*) h);
    if ((flags & 1) != 0)
      delete((void*) h, 8UL);
    return (void*) h;
  }

  /// <summary>
  /// Same pattern for a geolocation data link.
  /// </summary>
  internal static unsafe void* DeleteGeolocationDataLink(TagCache* h, uint flags)
  {
    ReleaseProxyLink((ProxyLink*) h);
    if ((flags & 1) != 0)
      delete((void*) h, 8UL);
    return (void*) h;
  }

  /// <summary>
  /// Same pattern for a base link.
  /// </summary>
  internal static unsafe void* DeleteBaseLink(MaskTable* h, uint flags)
  {
    ReleaseProxyLink((ProxyLink*) h);
    if ((flags & 1) != 0)
      delete((void*) h, 8UL);
    return (void*) h;
  }

  /// <summary>
  /// These Reset helpers release the link but never free the holder, unlike the Delete helpers
  /// above.
  /// </summary>
  internal static unsafe void ResetJsonRecordLink(BitmapCursor* h) => ReleaseProxyLink((ProxyLink*) h);

  internal static unsafe void ResetBoundingBoxLink(IndexCache* h) => ReleaseProxyLink((ProxyLink*) h);

  internal static unsafe void ResetCoordinateLink(OffsetTable* h) => ReleaseProxyLink((ProxyLink*) h);

  internal static unsafe void ResetGeolocationDataLink(TagCache* h) => ReleaseProxyLink((ProxyLink*) h);

  internal static unsafe void ResetBaseLink(MaskTable* h) => ReleaseProxyLink((ProxyLink*) h);

  /// <summary>
  /// Reinterprets the stored int as CrsEncodingTypeProxy.
  /// </summary>
  internal static unsafe void ReadCrsEncodingType(
    CrsEncodingType.Enum* nativeObj,
    ref CrsEncodingTypeProxy managedObj,
    _api_proxytype_tag_enum tag)
  {
    managedObj = (CrsEncodingTypeProxy) (*(int*) nativeObj);
  }

  /// <summary>
  /// The refclass-tagged readers from here on convert without a zero check; the owner-tagged
  /// readers above are the ones that map a zero slot to null.
  /// </summary>
  internal static unsafe void ConvertCoordinateFromNative(
    RouteKey* nativeObj,
    ref GeographicalCoordinateProxy managedObj,
    _api_proxytype_tag_refclass tag)
  {
    ConvertGeographicalCoordinateToProxy(nativeObj, ref managedObj);
  }

  /// <summary>
  /// Goes straight to TakeGeolocationBoundingBox even when the slot holds zero.
  /// </summary>
  internal static unsafe void ConvertBoundingBoxFromNative(
    PacketSlot* nativeObj,
    ref GeolocationBoundingBoxProxy managedObj,
    _api_proxytype_tag_refclass tag)
  {
    TakeGeolocationBoundingBox(nativeObj, ref managedObj);
  }

  internal static unsafe void ConvertGeolocationBaseFromNative(
    FrameCounter* nativeObj,
    ref GeolocationBaseProxy managedObj,
    _api_proxytype_tag_refclass tag)
  {
    ConvertGeolocationBaseToProxy(nativeObj, ref managedObj);
  }

  /// <summary>
  /// Overload that takes a transform slot rather than a bare TransformBlock pointer.
  /// </summary>
  internal static unsafe void ConvertTransformFromNative(
    SessionKey* nativeObj,
    ref TransformProxy managedObj,
    _api_proxytype_tag_refclass tag)
  {
    ConvertTransformToProxy(nativeObj, ref managedObj);
  }

  internal static unsafe void ConvertForgeTypeIdFromNative(
    StreamPosition* nativeObj,
    ref ForgeTypeIdProxy managedObj,
    _api_proxytype_tag_refclass tag)
  {
    ConvertForgeTypeIdToProxy(nativeObj, ref managedObj);
  }

  /// <summary>
  /// Goes straight to TakeGeolocationJsonRecord, with no zero check.
  /// </summary>
  internal static unsafe void ConvertJsonRecordFromNative(
    ContextSlot* nativeObj,
    ref GeolocationJsonRecordProxy managedObj,
    _api_proxytype_tag_refclass tag)
  {
    TakeGeolocationJsonRecord(nativeObj, ref managedObj);
  }

  /// <summary>
  /// Goes straight to TakeUnitConversionOptions, with no zero check.
  /// </summary>
  internal static unsafe void ConvertUnitOptionsFromNative(
    ResultSlot* nativeObj,
    ref UnitConversionOptionsProxy managedObj,
    _api_proxytype_tag_refclass tag)
  {
    TakeUnitConversionOptions(nativeObj, ref managedObj);
  }

  internal static unsafe std.VectorElement* PassThroughVectorElement(std.VectorElement* _Arg) => _Arg;

  /// <summary>
  /// Swaps the two stored pointers through a temporary. For example, if _Left holds A and _Right
  /// holds B, afterwards _Left holds B and _Right holds A.
  /// </summary>
  internal static unsafe void SwapDoublePointers(double** _Left, double** _Right)
  {
    double* numPtr = (double*) *(long*) _Left;
    *(long*) _Left = *(long*) _Right;
    *(long*) _Right = (long) numPtr;
  }

  /// <summary>
  /// Frees the buffer through FreeForgeTypeBuffer; the allocator and count arguments are not read.
  /// </summary>
  internal static unsafe void DeallocateVectorBuffer(CoordinateSystems.VectorAllocator* _Al, std.VectorElement* _Ptr, ulong _Count)
  {
    FreeForgeTypeBuffer((void*) _Ptr);
  }

  /// <summary>
  /// Passes the count and an alignment argument of 16 to AllocateAlignedBuffer; the allocator
  /// argument is not read.
  /// </summary>
  internal static unsafe std.VectorElement* AllocateVectorBuffer(CoordinateSystems.VectorAllocator* _Al, ulong _Count)
  {
    return (std.VectorElement*) AllocateAlignedBuffer(_Count, 16UL);
  }

  /// <summary>
  /// Logical negation of ListIteratorEquals.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorNotEqual(CoordinateSystems.IteratorBase* h, CoordinateSystems.IteratorSentinel* x) => !ListIteratorEquals(h, x);

  internal static unsafe std.ListElement* PeekListHead(CoordinateSystems.ListHandle* h) => (std.ListElement*) *(long*) h;

  /// <summary>
  /// Two pointer iterators are equal when they hold the same address.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool PointerIteratorEquals(std.PointerIterator* h, std.PointerIterator* _Right)
  {
    long num = *(long*) h;
    long right = *(long*) _Right;
    return num == right;
  }

  /// <summary>
  /// Steps the address forward by 8 bytes, the width of one stored pointer. For example, 0x1000
  /// becomes 0x1008.
  /// </summary>
  internal static unsafe std.PointerIterator* AdvancePointerIterator(std.PointerIterator* h)
  {
    *(long*) h = *(long*) h + 8L;
    return h;
  }

  /// <summary>
  /// Returns the iterator's current address as a ContextSlot pointer.
  /// </summary>
  internal static unsafe ContextSlot* DerefPointerIterator(std.PointerIterator* h) => (ContextSlot*) *(long*) h;

  /// <summary>
  /// Stores in n the result of AllocateNarrowBuffer applied to the source's first word, not that
  /// word itself; InitIteratorFromSourceRaw copies the word directly.
  /// </summary>
  internal static unsafe std.PointerIterator* InitIteratorFromSource(SourceIteratorHandle* h, std.PointerIterator* n)
  {
    *(long*) n = (long) AllocateNarrowBuffer((sbyte*) *(long*) h);
    return n;
  }

  internal static unsafe std.PointerIterator* InitIteratorFromSourceRaw(SourceIteratorHandle* h, std.PointerIterator* n)
  {
    *(long*) n = *(long*) h;
    return n;
  }

  internal static unsafe void NoOpDestroyVectorHolder(CoordinateSystems.NullableVectorHolder* h)
  {
  }

  /// <summary>
  /// Zeroes the holder's first word without freeing anything.
  /// </summary>
  internal static unsafe CoordinateSystems.NullableVectorHolder* ResetVectorHolder(CoordinateSystems.NullableVectorHolder* h)
  {
    *(long*) h = 0L;
    return h;
  }

  internal static unsafe void NoOpDestroyIteratorSentinel(CoordinateSystems.IteratorSentinel* h)
  {
  }

  internal static unsafe void NoOpDestroyTrivial(CoordinateSystems.TrivialDisposable* h)
  {
  }

  /// <summary>
  /// These casts reinterpret the vector handle's address as other views; none of them reads or
  /// changes memory.
  /// </summary>
  internal static unsafe CoordinateSystems.VectorAllocator* CastVectorToAllocator(CoordinateSystems.VectorHandle* h) => (CoordinateSystems.VectorAllocator*) h;

  internal static unsafe std.VectorElement** CastVectorToElementPointerPointer(CoordinateSystems.VectorHandle* h) => (std.VectorElement**) h;

  internal static unsafe std.VectorElement** ReinterpretVectorStorage(CoordinateSystems.VectorHandle* h) => (std.VectorElement**) h;

  /// <summary>
  /// A zero first word makes this a no-op. Otherwise DestroyRange runs on the stored value before
  /// the storage is freed, and then the word is zeroed, so a second call does nothing.
  /// </summary>
  internal static unsafe void ReleaseVectorStorage(CoordinateSystems.VectorHandle* h)
  {
    ulong num1 = (ulong) *(long*) h;
    if (num1 != 0UL)
    {
      long num2 = (long) num1;
      DestroyRange(num2);
      FreeForgeTypeBuffer((void*) *(long*) h);
      *(long*) h = 0L;
    }
  }

  /// <summary>
  /// XYZ iterators are equal when they hold the same address.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool XyzIteratorEquals(std.XyzIterator* h, std.XyzIterator* _Right)
  {
    long num = *(long*) h;
    long right = *(long*) _Right;
    return num == right;
  }

  /// <summary>
  /// Steps forward by 24 bytes, one XYZ element. For example, 0x1000 advanced twice becomes 0x1030.
  /// </summary>
  internal static unsafe std.XyzIterator* AdvanceXyzIterator(std.XyzIterator* h)
  {
    *(long*) h = *(long*) h + 24L;
    return h;
  }

  internal static unsafe XYZUtils.XYZ* DerefXyzIterator(std.XyzIterator* h) => (XYZUtils.XYZ*) *(long*) h;

  /// <summary>
  /// Like InitIteratorFromSource: n receives the AllocateNarrowBuffer result, not the raw word.
  /// </summary>
  internal static unsafe std.XyzIterator* InitXyzIteratorFromSource(Point* h, std.XyzIterator* n)
  {
    *(long*) n = (long) AllocateNarrowBuffer((sbyte*) *(long*) h);
    return n;
  }

  internal static unsafe std.XyzIterator* InitXyzIteratorFromSourceRaw(Point* h, std.XyzIterator* n)
  {
    *(long*) n = *(long*) h;
    return n;
  }

  /// <summary>
  /// Clears the slot's single word without releasing what it pointed to.
  /// </summary>
  internal static unsafe std.PointerSlot* ZeroPointerSlot(std.PointerSlot* h)
  {
    *(long*) h = 0L;
    return h;
  }

  internal static unsafe std.OwnedPointerSlot* ZeroOwnedSlot(std.OwnedPointerSlot* h)
  {
    *(long*) h = 0L;
    return h;
  }

  /// <summary>
  /// The allocator argument is not read; the node goes straight to FreeListNode.
  /// </summary>
  internal static unsafe void DeallocateListNode(CoordinateSystems.ListAllocator* _Al, std.ListElement* _Ptr) => FreeListNode(_Ptr);

  internal static unsafe double** PassThroughDoublePointers(double** _Arg) => _Arg;

  /// <summary>
  /// Passes the element pointer to DestroyRange as a list node link; the allocator argument is not
  /// read.
  /// </summary>
  internal static unsafe void DeallocateVectorElement(CoordinateSystems.VectorAllocator* _Al, std.VectorElement* _Ptr) => DestroyRange((std.ListNodeLink*) _Ptr);

  /// <summary>
  /// Frees through FreeForgeTypeBuffer, like DeallocateVectorBuffer; the count is not read.
  /// </summary>
  internal static unsafe void DeallocateListBuffer(CoordinateSystems.ListAllocator* _Al, std.ListElement* _Ptr, ulong _Count)
  {
    FreeForgeTypeBuffer((void*) _Ptr);
  }

  /// <summary>
  /// Passes the count and an alignment argument of 16 to AllocateAlignedBuffer, like
  /// AllocateVectorBuffer.
  /// </summary>
  internal static unsafe std.ListElement* AllocateListBuffer(CoordinateSystems.ListAllocator* _Al, ulong _Count)
  {
    return (std.ListElement*) AllocateAlignedBuffer(_Count, 16UL);
  }

  internal static unsafe void NoOpDestroyListTag(CoordinateSystems.ListAllocatorTag* h)
  {
  }

  internal static unsafe void NoOpDestroyIterator(CoordinateSystems.IteratorBase* h)
  {
  }

  internal static unsafe CoordinateSystems.ListAllocator* CastListToAllocator(CoordinateSystems.ListHandle* h) => (CoordinateSystems.ListAllocator*) h;

  internal static unsafe std.ListElement** CastListToNodePointerPointer(CoordinateSystems.ListHandle* h) => (std.ListElement**) h;

  /// <summary>
  /// A list handle counts as non-empty when its first word is nonzero.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ListHasData(CoordinateSystems.ListHandle* h)
  {
    long num = *(long*) h;
    return num != 0L;
  }

  /// <summary>
  /// Points the iterator at _Ptr by storing that address directly.
  /// </summary>
  internal static unsafe std.PointerIterator* SetPointerIteratorTarget(std.PointerIterator* h, ContextSlot* _Ptr)
  {
    *(long*) h = (long) _Ptr;
    return h;
  }

  /// <summary>
  /// Reads the cached location set that the proxy link holds.
  /// </summary>
  internal static unsafe CachedLocationSet* GetCachedLocationSetPointer(RetryCounter* h) => (CachedLocationSet*) GetReferenceableFromProxy((ProxyLink*) h);

  internal static unsafe CachedLocation* GetCachedLocationPointer(SpinGate* h) => (CachedLocation*) GetReferenceableFromProxy((ProxyLink*) h);

  /// <summary>
  /// Zeroes the node's first word without freeing anything.
  /// </summary>
  internal static unsafe std.ListNode* ZeroListNode(std.ListNode* h)
  {
    *(long*) h = 0L;
    return h;
  }

  /// <summary>
  /// Hands the slot to FreeListNodeSlot as a list node, then returns the same slot.
  /// </summary>
  internal static unsafe std.PointerSlot* ClearListHead(std.PointerSlot* h)
  {
    FreeListNodeSlot((std.ListNode*) h);
    return h;
  }

  /// <summary>
  /// Copies the link's first word into n.
  /// </summary>
  internal static unsafe std.PointerSlot* CopyListNodeLink(std.ListNodeLink* h, std.PointerSlot* n)
  {
    *(long*) n = *(long*) h;
    return n;
  }

  internal static unsafe std.VectorElement* GetVectorStorage(CoordinateSystems.VectorHandle* h) => (std.VectorElement*) *(long*) h;

  /// <summary>
  /// Frees p through FreeForgeTypeBuffer; the count argument is not read.
  /// </summary>
  internal static unsafe void DeallocateRawBuffer(CoordinateSystems.VectorAllocator* h, void* p, ulong count)
  {
    FreeForgeTypeBuffer(p);
  }

  internal static unsafe std.VectorElement* AllocateVectorElements(CoordinateSystems.VectorAllocator* h, ulong nObjects) => (std.VectorElement*) AllocateAlignedBuffer(nObjects, 16UL);

  /// <summary>
  /// Points the XYZ iterator at _Ptr directly.
  /// </summary>
  internal static unsafe std.XyzIterator* SetXyzIteratorTarget(std.XyzIterator* h, XYZUtils.XYZ* _Ptr)
  {
    *(long*) h = (long) _Ptr;
    return h;
  }

  /// <summary>
  /// Stores the node address in the slot; the allocator argument is not read.
  /// </summary>
  internal static unsafe std.PointerSlot* AssignPointerSlot(std.PointerSlot* h, std.ListNodeBase* node, std.ListNodeAllocator* allocator)
  {
    *(long*) h = (long) node;
    return h;
  }
}
