// Stand-in for Revit's native types and the Microsoft C++ runtime, STL, Win32, COM, ATL and MFC types
// that the module names. They are opaque blocks of the size the code implies (8 bytes where it implies none).
using System.Runtime.InteropServices;

// Revit's native geolocation objects.
internal struct GeolocationData { private long m_storage; }
internal struct CreateGeolocationData { private long m_storage; }
internal struct AdvancedGeolocationData { private long m_storage; }
internal struct BasicGeolocationData { private long m_storage; }
internal struct DerivedGeolocationData { private long m_storage; }
internal struct EngineeringGeolocationData { private long m_storage; }
internal struct LoadGeolocationData { private long m_storage; }
internal struct GeolocationBase { private long m_storage; }
internal struct AdvancedGeolocation { private long m_storage; }
internal struct BasicGeolocation { private long m_storage; }
internal struct DerivedGeolocation { private long m_storage; }
internal struct EngineeringGeolocation { private long m_storage; }
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct GeographicalCoordinate { private long m_storage; }
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct GeolocationBoundingBox { private long m_storage; }
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct GeolocationJsonRecord { private long m_storage; }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct UnitConversionOptions { private long m_storage; }
internal struct CachedLocation { private long m_storage; }
internal struct CachedLocationSet { private long m_storage; }
internal struct TransformBlock { private long m_storage; }
internal struct IExternalServer { private long m_storage; }
internal struct IGeolocationServer { private long m_storage; }
internal struct ICreateGeolocationServer { private long m_storage; }
internal struct ILoadGeolocationServer { private long m_storage; }
internal struct IGeolocationServerBridgeCreatorConstructor { private long m_storage; }
internal struct ICreateGeolocationServerBridgeCreatorConstructor { private long m_storage; }
internal struct ILoadGeolocationServerBridgeCreatorConstructor { private long m_storage; }
internal struct ScaleFactorEstimationMethod { internal enum Enum { } }
internal struct GeolocationType { internal enum Enum { } }
internal struct GeolocationError { internal enum Enum { } }
internal struct CrsEncodingType { internal enum Enum { } }

// Values: AString holds a NUL-ended UTF-16 buffer; GUIDvalue and ExternalServiceId a GUID.
internal struct AString { private long m_storage; }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct GUIDvalue { private long m_storage; }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ExternalServiceId { private long m_storage; }
namespace XYZUtils { internal struct XYZ { internal double X, Y, Z; } }

// Containers: a vector is first, last and end pointers; a map starts with its list (head node, size).
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct Point { private long m_storage; }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct JobTicket { private long m_storage; }
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct CoordinateSystem { private long m_storage; }

// unique_ptr slots and proxy links: one pointer each.
internal struct RouteKey { private long m_storage; }
internal struct SessionKey { private long m_storage; }
internal struct PacketSlot { private long m_storage; }
internal struct FrameCounter { private long m_storage; }
internal struct StreamPosition { private long m_storage; }
internal struct ContextSlot { private long m_storage; }
internal struct ResultSlot { private long m_storage; }
internal struct TagCache { private long m_storage; }
internal struct OffsetTable { private long m_storage; }
internal struct IndexCache { private long m_storage; }
internal struct BitmapCursor { private long m_storage; }
internal struct MaskTable { private long m_storage; }
internal struct ProxyLink { private long m_storage; }
internal struct RetryCounter { private long m_storage; }
internal struct SpinGate { private long m_storage; }
internal struct NativeGcHandle { private long m_storage; }
internal struct Int64Wrapper { private long m_storage; }
internal struct SourceIteratorHandle { private long m_storage; }
internal struct NativeHandleHolder { private long m_storage; }
internal struct NameBlock { private long m_storage; }

// Revit's native runtime.
internal struct RevitApplication { private long m_storage; }
internal struct DiscardedObjectsHospice { private long m_storage; internal struct CriticalBlock { private long m_storage; } }
internal struct ReferenceableClass { private long m_storage; internal struct ProxyHolder { private long m_storage; } }
internal struct ProxyObject { private long m_storage; }
internal enum ProxyFlag { }
internal struct ReferenceCount { private long m_storage; }
internal struct PrivateReferenceCount { private long m_storage; }
internal struct ThreadSafeReferenceCount { private long m_storage; }
internal struct FieldLocation { private long m_storage; }
internal struct OnDetachedField { internal struct OnDetachedFieldConcept { private long m_storage; } }
internal struct NativeRuntime { internal struct __clr_placement_new_t { private long m_storage; } }
internal struct _api_proxytype_tag_refclass { }
internal struct _api_proxytype_tag_owner { }
internal struct _api_proxytype_tag_ownerarr { }
internal struct _api_proxytype_tag_enum { }
internal struct _api_proxytype_tag_implicit { }
internal struct _api_proxytype_tag_astring { }
internal struct _api_proxytype_tag_guidvalue { }
internal struct _api_proxytype_tag_guid { }
internal struct _api_proxytype_tag_xyz { }
internal struct _api_proxytype_tag_arr { }
internal struct _api_proxytype_tag_map { }

// Revit's native exceptions and their error codes.
internal struct ApplicationException { private long m_storage; }
internal struct InvalidExternalObjectException { private long m_storage; }
internal struct RevitServerNativeException { private long m_storage; }
internal struct RevitServerCommunicationNativeException { private long m_storage; }
internal struct RevitServerInternalNativeException { private long m_storage; }
internal struct RevitServerLowDiskSpaceNativeException { private long m_storage; }
internal struct RevitServerUnauthorizedNativeException { private long m_storage; }
internal struct RevitServerUnauthenticatedUserNativeException { private long m_storage; }
internal struct RevitServerCollaborationNotAvailableNativeException { private long m_storage; }
internal struct RevitServerModelAlreadyExistsNativeException { private long m_storage; }
internal struct RevitServerModelNameBreaksConventionNativeException { private long m_storage; }
internal struct CentralModelException { private long m_storage; }
internal struct ServerModelCorruptedException { private long m_storage; }
internal struct CentralFileCommunicationException { private long m_storage; }
internal struct CentralModelAccessDeniedException { private long m_storage; }
internal struct CentralModelContentionException { private long m_storage; }
internal struct CentralModelIncompatibleRollbackException { private long m_storage; }
internal struct CentralModelIncompatibleException { private long m_storage; }
internal struct CentralModelIncompatibleRelinquishException { private long m_storage; }
internal struct CentralModelVersionArchivedException { private long m_storage; }
internal struct CentralModelVersionArchivedOnCheckoutElementsException { private long m_storage; }
internal struct CentralModelVersionArchivedOnCheckoutWorksetsException { private long m_storage; }
internal struct CheckoutElementsRequestTooLargeException { private long m_storage; }
internal struct CentralModelIncompatibleSTCWithoutSaveException { private long m_storage; }
internal struct CentralModelIncompatibleOverwrittenException { private long m_storage; }
internal struct CentralModelIncompatibleMergeException { private long m_storage; }
internal struct CentralModelIsOldVersionException { private long m_storage; }
internal struct CentralModelMissingException { private long m_storage; }
internal struct OutdatedDirectlyOpenedCentralException { private long m_storage; }
internal struct CentralModelHasNewVersionException { private long m_storage; }
internal struct CentralModelAlreadyExistsException { private long m_storage; }
internal enum Err
{
    Failed, RevitServerCommunication, RevitServerLowDiskSpace, RevitServerUnauthorized, RevitServerUnauthenticatedUser,
    RevitServerCollaborationNotAvailable, ModelAlreadyExists, ModelNameBreaksConvention, CentralFileCommunication,
    CentralModelAccessDenied, CentralModelContention, CheckoutElementsRequestTooLarge, CentralModelOverwritten,
    CentralModelIsOldVersion, CentralModelMissing, CentralModelHasNewVersion
}

// Win32, COM and MFC.
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct _RTL_CRITICAL_SECTION { private long m_storage; }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct tagVARIANT { private long m_storage; }
internal struct CDumpContext { private long m_storage; }

namespace o { }
namespace Autodesk.Revit.Proxy.DB.Analysis { }
namespace Autodesk.Revit.Proxy.DB.Structure { }
namespace Autodesk.Revit.Proxy.Exceptions.Contexts { }

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 40)] internal struct CComCriticalSection { private long m_storage; }
    internal struct ComBstrHolder { private long m_storage; }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct CComVariant { private long m_storage; }
    /// <summary>
    /// ATL's CNilStringData is a full CStringData header plus a two-character nil buffer, so it is
    /// larger than this 8-byte block.
    /// </summary>
    internal struct CNilStringData { private long m_storage; }
    internal struct IAtlStringMgr { private long m_storage; }
    /// <summary>
    /// ATL's CAtlStringMgr holds a vtable pointer, its memory manager pointer and a CNilStringData,
    /// so it is larger than this 8-byte block. UpdateStringManager allocates only the size of this
    /// stub.
    /// </summary>
    internal struct CAtlStringMgr { private long m_storage; }
    internal struct CFileTimeSpan { private long m_storage; }
    internal struct CHandle { private long m_storage; }
    internal struct CAtlReleaseManagedClassFactories { private long m_storage; }
    internal struct ExceptionHolder { private long m_storage; }
    namespace ATLImplementationDetails { internal struct CAtlStringMgrStaticInitializer { private long m_storage; } }
}

namespace CoordinateSystems
{
    internal struct VectorHandle { private long m_storage; }
    internal struct VectorAllocator { private long m_storage; }
    internal struct NullableVectorHolder { private long m_storage; }
    internal struct TrivialDisposable { private long m_storage; }
    internal struct IteratorBase { private long m_storage; }
    internal struct IteratorSentinel { private long m_storage; }
    internal struct ListHandle { private long m_storage; }
    internal struct ListAllocator { private long m_storage; }
    internal struct ListAllocatorTag { private long m_storage; }
}

namespace std
{
    internal struct PointerIterator { private long m_storage; }
    internal struct XyzIterator { private long m_storage; }
    [StructLayout(LayoutKind.Sequential, Size = 64)] internal struct NativeListHandle { private long m_storage; }
    internal struct ListNodeBase { private long m_storage; }
    internal struct ListNodeLink { private long m_storage; }
    internal struct ListNodeAllocator { private long m_storage; }
    internal struct PointerSlot { private long m_storage; }
    internal struct OwnedPointerSlot { private long m_storage; }
    [StructLayout(LayoutKind.Sequential, Size = 32)] internal struct ListElement { private long m_storage; }
    [StructLayout(LayoutKind.Sequential, Size = 32)] internal struct ListNode { private long m_storage; }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct VectorElement { private long m_storage; }
    /// <summary>
    /// This stub holds 8 bytes, whereas MSVC's std::exception_ptr is two pointers, which is 16
    /// bytes on x64.
    /// </summary>
    internal struct exception_ptr { private long m_storage; }
    internal struct HandleStorage { private long m_storage; }
    internal struct stop_token { private long m_storage; }
    internal struct _Stop_state { private long m_storage; }
    internal struct AtomicFlag { private long m_storage; }
    /// <summary>
    /// Only memory_order_relaxed is declared here. The standard enum also has consume, acquire,
    /// release, acq_rel and seq_cst.
    /// </summary>
    internal enum memory_order { memory_order_relaxed }
    internal struct _Container_base0 { }
    internal struct _Fake_allocator { }
    internal struct _Fake_proxy_ptr_impl { }
    /// <summary>
    /// This stub holds one 8-byte field, whereas MSVC's _Iterator_base12 holds two pointers, the
    /// container proxy and the next iterator, which is 16 bytes on x64.
    /// </summary>
    internal struct _Iterator_base12 { private long m_storage; }
    internal struct _One_then_variadic_args_t { }
    internal struct _Zero_then_variadic_args_t { }
    internal struct ConceptHolder { private long m_storage; }
    internal struct ConceptStorage { private long m_storage; }
    internal struct CharAllocator { private long m_storage; }
    internal struct SbyteAllocator { private long m_storage; }
    internal struct CharStringPair { private long m_storage; }
    internal struct CharStringValue { private long m_storage; internal struct _Bxty { private long m_storage; } }
    internal struct SbyteStringPair { private long m_storage; }
    internal struct SbyteStringValue { private long m_storage; internal struct _Bxty { private long m_storage; } }
    internal struct CharString { private long m_storage; }
    internal struct SbyteString { private long m_storage; }
    internal struct ConceptHolderDeleter { private long m_storage; }
    internal struct ConceptStorageDeleter { private long m_storage; }
    internal struct ConceptHolderPair { private long m_storage; }
    internal struct ConceptStoragePair { private long m_storage; }
    internal struct UyHolder { private long m_storage; }
    internal struct VaHolder { private long m_storage; }
    internal struct VdHolder { private long m_storage; }
    internal struct VhHolder { private long m_storage; }
}
