/*
 * Collects the low-level helpers used at the native boundary as flat static functions that take
 * the target object as a raw self pointer. They cover memory allocation and release routed through
 * AllocateMemory2, AllocateLargeBlock and DeallocateBlock, Win32-to-HRESULT conversion and
 * throwing, and thin wrappers over critical sections, BSTRs, VARIANTs and handles. Most wrappers
 * treat the first 8 bytes of the object as its stored pointer or value, and the ownership-transfer
 * helpers read that pointer and then zero the source. Character and byte buffers are sized as
 * capacity + 1 elements on both allocation and release, so the two sides must agree on the
 * capacity. The remaining functions return fixed error codes for native exception types and
 * convert between native geolocation objects and their managed proxy wrappers.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy.Exceptions;

internal unsafe partial class Module1
{
    /// <summary>
    /// Passes the block straight to delete, with no null check or bookkeeping in this method.
    /// </summary>
    internal static void FreeMemory(void* memory)
    {
        delete(memory);
    }
    /// <summary>
    /// Forwards the size unchanged to AllocateMemory2. Unlike AllocateByteBlock, it has no
    /// zero-size case and no large-block path.
    /// </summary>
    internal static void* AllocateMemory(ulong nSize)
    {
        return AllocateMemory2(nSize);
    }
    /// <summary>
    /// Placement form: nothing is allocated, and the size and tag are ignored. The caller's storage
    /// address comes back as is, so an object can be constructed in memory the caller already owns.
    /// </summary>
    internal static void* NewAtPlacementTagged(ulong size, void* _Where, NativeRuntime.__clr_placement_new_t tag)
    {
        void* pResult;
        pResult = _Where;
        return pResult;
    }
    /// <summary>
    /// Maps a Win32 error code to an HRESULT using the well-known rule: set the failure bit, put
    /// facility 7 in bits 16 to 26, and keep the code in the low 16 bits.
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x)
    {
        uint result;
        // Reading the value as int sends zero and every value with the top bit set down this
        // branch. 0 stays 0 (success), and a value already shaped like a failure HRESULT, such as
        // 0x80070005, is returned unchanged rather than wrapped a second time.
        if ((int)x <= 0)
            result = x;
        else
            result = ((x) & 0x0000FFFF) | ((uint)(7) << 16) | unchecked((uint)(0x80000000));
        return (int)result;
    }
    internal static void* NewAtPlacement(ulong _Size, void* _Where)
    {
        void* pResult;
        pResult = _Where;
        return pResult;
    }
    /// <summary>
    /// Does no success test of its own. The out-of-memory HRESULT 0x8007000E goes to the MFC memory
    /// exception, and every other value, zero included, reaches the OLE exception that carries hr.
    /// </summary>
    internal static void ThrowIfFailed(int hr)
    {
        if (hr == unchecked((int)(0x8007000E)))
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEmptyResult()
    {
        // Returns false regardless of any state. The U1 marshal attribute makes the return a
        // single byte when it crosses to native code.
        bool fResult;
        fResult = false;
        return fResult;
    }
    /// <summary>
    /// Leaves the section untouched; DeleteLock is the helper here that actually releases the
    /// Windows critical section.
    /// </summary>
    internal static void ResetCriticalSection(ATL.CComCriticalSection* section)
    {
    }
    /// <summary>
    /// Returns 0 when initialization succeeds. On failure it returns the last Win32 error converted
    /// with the same rule as HRESULT_FROM_WIN32, repeated inline here, so callers get an HRESULT
    /// either way.
    /// </summary>
    internal static int InitializeLock(ATL.CComCriticalSection* section)
    {
        uint error;
        int hr = 0;
        // Casts the wrapper pointer directly to the Windows structure, which relies on the wrapper
        // starting with that structure. Spin count and flags are both passed as 0, and a zero
        // return from InitializeCriticalSectionEx means failure.
        if (InitializeCriticalSectionEx((_RTL_CRITICAL_SECTION*)section, 0, 0) == 0)
        {
            error = GetLastError();
            uint result;
            // Same mapping as HRESULT_FROM_WIN32: error 8 becomes 0x80070008, and a value whose
            // top bit is already set is kept unchanged.
            if ((int)error <= 0)
                result = error;
            else
                result = ((error) & 0x0000FFFF) | ((uint)(7) << 16) | unchecked((uint)(0x80000000));
            hr = (int)result;
        }
        return hr;
    }
    /// <summary>
    /// Pair one call with each successful InitializeLock. DeleteCriticalSection reports nothing, so
    /// the result is a fixed 0.
    /// </summary>
    internal static int DeleteLock(ATL.CComCriticalSection* section)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
        return 0;
    }
    /// <summary>
    /// Duplicates the BSTR held in the holder's first field. A null field yields null. Otherwise
    /// the copy is made by byte length with SysAllocStringByteLen, so odd byte counts and embedded
    /// zero characters survive. The returned string is a new allocation that the caller must free
    /// with SysFreeString.
    /// </summary>
    internal static char* CopyBstr(ATL.ComBstrHolder* self)
    {
        char* pResult;
        ulong m_str;
        uint nLen;
        m_str = (ulong)((*(long*)self));
        if (m_str == 0)
        {
            pResult = (char*)0;
        }
        else
        {
            nLen = SysStringByteLen(m_str);
            pResult = SysAllocStringByteLen((*(long*)self), nLen);
        }
        return pResult;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsBstrEmpty(ATL.ComBstrHolder* self)
    {
        // True only when the stored pointer is null. An allocated BSTR of length zero counts as
        // not empty here.
        bool fResult;
        fResult = (((*(long*)self) == 0) ? ((byte)1) : ((byte)0)) != 0;
        return fResult;
    }
    /// <summary>
    /// Treats the wrapper as a plain VARIANT and returns VariantCopy's HRESULT untouched.
    /// VariantCopy clears the destination before copying, so self must already hold a valid
    /// variant, even if it is an empty one.
    /// </summary>
    internal static int CopyVariant(ATL.CComVariant* self, tagVARIANT* pSrc)
    {
        int hRes = VariantCopy((tagVARIANT*)self, pSrc);
        return hRes;
    }
    /// <summary>
    /// Overwrites the first field of the nil-string data with the manager pointer. The previous
    /// value is not released.
    /// </summary>
    internal static void SetStringManager(ATL.CNilStringData* self, ATL.IAtlStringMgr* pMgr)
    {
        (*(long*)self) = (long)(pMgr);
    }
    /// <summary>
    /// C++ property "operator =" for type "CFileTimeSpan"
    /// </summary>
    internal static ATL.CFileTimeSpan* CopyTimeSpanFrom(ATL.CFileTimeSpan* self, ATL.CFileTimeSpan* span)
    {
        // The span is a single 64-bit value, so assignment is one 8-byte copy. Returning self
        // allows chained assignment.
        ATL.CFileTimeSpan* pResult;
        (*(long*)self) = (*(long*)span);
        pResult = self;
        return pResult;
    }
    internal static int _AfxInitManaged()
    {
        // Reports success (0) without doing any initialization work.
        int nResult;
        nResult = 0;
        return nResult;
    }
    /// <summary>
    /// C++ property "operator =" for type "CDumpContext"
    /// </summary>
    internal static CDumpContext* AssignDumpContext(CDumpContext* self, CDumpContext* dcSrc)
    {
        // Assignment leaves self exactly as it was; nothing is read from dcSrc.
        CDumpContext* pResult;
        pResult = self;
        return pResult;
    }
    /// <summary>
    /// C++ property "operator =" for type "CHandle"
    /// </summary>
    internal static ATL.CHandle* MoveHandle(ATL.CHandle* target, ATL.CHandle* source)
    {
        // Moves ownership of the handle from source to target, so exactly one wrapper holds it
        // afterwards.
        ATL.CHandle* pResult;
        // The handle is read before source is zeroed, which keeps a self-move intact: with target
        // == source, the handle is read, the slot is cleared, and then the same slot is written
        // back with the handle. Any handle previously in target is overwritten, not closed.
        void* handle = (void*)(*(long*)source);
        (*(long*)source) = 0;
        (*(long*)target) = (long)(handle);
        pResult = target;
        return pResult;
    }
    /// <summary>
    /// Stores the raw handle in the wrapper's first field without closing any handle already stored
    /// there.
    /// </summary>
    internal static void SetHandleValue(ATL.CHandle* target, void* handle)
    {
        (*(long*)target) = (long)(handle);
    }
    internal static void* DetachHandle(ATL.CHandle* self)
    {
        // Gives up ownership: returns the stored handle and zeroes the field, so the wrapper no
        // longer refers to it. The caller becomes responsible for closing the returned handle.
        void* pResult;
        long handle = (*(long*)self);
        (*(long*)self) = 0;
        pResult = (void*)handle;
        return pResult;
    }
    internal static ATL.CAtlReleaseManagedClassFactories* GetFactoryReleaser(ATL.CAtlReleaseManagedClassFactories* self)
    {
        // Performs no setup and simply returns the object it was given.
        return self;
    }
    internal static void RegisterExitHandler()
    {
        // Registers ExitHandler with the C runtime's managed at-exit list, so it runs during
        // shutdown.
        _atexit_m(&ExitHandler);
    }
    internal static ATL.IAtlStringMgr* AsStringManager(ATL.CAtlStringMgr* self)
    {
        // A plain pointer cast with no offset adjustment, which assumes the interface part sits at
        // offset zero of the concrete manager.
        ATL.IAtlStringMgr* pResultValue;
        pResultValue = (ATL.IAtlStringMgr*)self;
        return pResultValue;
    }
    internal static ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* InitStaticInitializer(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* self)
    {
        // Running UpdateStringManager is the whole of construction; self is returned unchanged.
        // RunStaticInitializer performs the same update without an object.
        ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* pResult;
        UpdateStringManager();
        pResult = self;
        return pResult;
    }
    internal static void* GetStaticInitializerPointer(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* self)
    {
        void* pResult;
        pResult = (void*)self;
        return pResult;
    }
    internal static void RunStaticInitializer()
    {
        UpdateStringManager();
    }
    /// <summary>
    /// Forwards the exception_ptr storage to the runtime's destroy routine, which releases any
    /// exception it still references.
    /// </summary>
    internal static void DestroyExceptionPtr(std.exception_ptr* self)
    {
        __ExceptionPtrDestroy((void*)self);
    }
    internal static std.HandleStorage* CopyHandleHolder(std.HandleStorage* self, std.HandleStorage* other)
    {
        // Copy-assignment copies nothing: self is returned as it was.
        std.HandleStorage* pResult;
        pResult = self;
        return pResult;
    }
    internal static void* AllocateRawBytes(ulong _Bytes)
    {
        // Same path as AllocateMemory. A zero-byte request is passed through to AllocateMemory2
        // instead of being turned into null, unlike AllocateByteBlock.
        void* pResult;
        pResult = AllocateMemory2(_Bytes);
        return pResult;
    }
    /// <summary>
    /// This helper and the next two container helpers do nothing with either argument.
    /// </summary>
    internal static void ResetContainerBase(std._Container_base0* self)
    {
    }
    internal static void AssignContainerBase(std._Container_base0* self, std._Container_base0* other)
    {
    }
    internal static void AttachContainerAllocator(std._Container_base0* self, std._Fake_allocator* allocator)
    {
    }
    /// <summary>
    /// C++ property "operator =" for type "_Iterator_base12"
    /// </summary>
    internal static std._Iterator_base12* CopyIteratorBase(std._Iterator_base12* self, std._Iterator_base12* _Right)
    {
        // Copies only the first 8-byte field of the iterator base from _Right into self.
        std._Iterator_base12* pResult;
        (*(long*)self) = (*(long*)_Right);
        pResult = self;
        return pResult;
    }
    internal static std._Fake_proxy_ptr_impl* CreateFakeProxy(std._Fake_proxy_ptr_impl* self, std._Fake_allocator* allocator, std._Container_base0* container)
    {
        // Ignores the allocator and container and returns self unchanged.
        std._Fake_proxy_ptr_impl* pResult;
        pResult = self;
        return pResult;
    }
    internal static void ResetFakeProxy(std._Fake_proxy_ptr_impl* self)
    {
    }
    /// <summary>
    /// Accepts any memory-order value without checking it.
    /// </summary>
    internal static void _Check_memory_order(uint _Order)
    {
    }
    /// <summary>
    /// C++ property "operator =" for type "stop_token"
    /// </summary>
    internal static std.stop_token* CopyStopToken(std.stop_token* self, std.stop_token* _Other)
    {
        // Makes self share the other token's stop state. The state pointer is copied, and if it is
        // non-null, the counter at the start of the state is bumped by one so that both tokens are
        // counted.
        std.stop_token* token;
        std._Stop_state* state;
        std.stop_token* pResult;
        state = (std._Stop_state*)(((*(long*)_Other)));
        (*(long*)self) = (long)(state);
        token = (std.stop_token*)(state);
        // A token with no state has nothing to count, so only a non-null state gets the increment.
        // Relaxed ordering is enough for a pure count increase.
        if (token != (std.stop_token*)0)
        {
            AtomicFetchAdd((std.AtomicFlag*)token, 1, std.memory_order.memory_order_relaxed);
        }
        pResult = self;
        return pResult;
    }
    /// <summary>
    /// Compares the 64-bit values behind the two pointers and returns the pointer rather than the
    /// value, so the caller can read or write the winner. Ties return _Left: 3 and 3 give _Left,
    /// and 2 and 9 give _Right. The comparison is unsigned, so a stored -1 ranks above every other
    /// value.
    /// </summary>
    internal static ulong* MaxPointer(ulong* _Left, ulong* _Right)
    {
        ulong* pResult;
        ulong right;
        ulong left;
        right = (ulong)(*(long*)_Right);
        left = (ulong)(*(long*)_Left);
        if (left >= right)
        {
            pResult = _Left;
        }
        else
        {
            pResult = _Right;
        }
        return pResult;
    }
    /// <summary>
    /// C++ property "operator =" for type "ReferenceCount"
    /// </summary>
    internal static ReferenceCount* CopyReferenceCount(ReferenceCount* self, ReferenceCount* other)
    {
        // Assignment does not copy the other object's count. The target's counter is reset to 0,
        // so references held to the source are not credited to the target.
        ReferenceCount* pResult;
        (*(int*)self) = 0;
        pResult = self;
        return pResult;
    }
    /// <summary>
    /// C++ property "operator =" for type "PrivateReferenceCount"
    /// </summary>
    internal static PrivateReferenceCount* CopyPrivateReferenceCount(PrivateReferenceCount* self, PrivateReferenceCount* other)
    {
        // Same rule as CopyReferenceCount: the copy starts with a count of 0 instead of other's
        // count.
        PrivateReferenceCount* pResult;
        (*(int*)self) = 0;
        pResult = self;
        return pResult;
    }
    internal static ReferenceCount* ResetReferenceCount(ReferenceCount* self)
    {
        // Starts the counter of a new object at 0.
        ReferenceCount* pResult;
        (*(int*)self) = 0;
        pResult = self;
        return pResult;
    }
    /// <summary>
    /// C++ property "operator =" for type "ThreadSafeReferenceCount"
    /// </summary>
    internal static ThreadSafeReferenceCount* CopyThreadSafeReferenceCount(ThreadSafeReferenceCount* self, ThreadSafeReferenceCount* other)
    {
        // The thread-safe variant follows the same rule: the target's count becomes 0 whatever
        // other holds.
        ThreadSafeReferenceCount* pResult;
        (*(int*)self) = 0;
        pResult = self;
        return pResult;
    }
    internal static ReferenceableClass.ProxyHolder* ResetProxyHolder(ReferenceableClass.ProxyHolder* self)
    {
        // Starts the holder with a null proxy pointer.
        ReferenceableClass.ProxyHolder* pResult;
        (*(long*)self) = 0;
        pResult = self;
        return pResult;
    }
    /// <summary>
    /// Stores ptr in the first field; the flag argument has no effect here.
    /// </summary>
    internal static void InitializeProxyObject(ProxyObject* self, ProxyFlag flag, ReferenceableClass* ptr)
    {
        (*(long*)self) = (long)(ptr);
    }
    internal static void ResetFieldLocation(FieldLocation* self)
    {
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsFieldLocationValid(FieldLocation* self)
    {
        // Reports true for any location, independent of self.
        bool fResult;
        fResult = true;
        return fResult;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasNoFieldLocation(FieldLocation* self)
    {
        // Reports false for any location, so it is always the opposite of IsFieldLocationValid.
        bool fResult;
        fResult = false;
        return fResult;
    }
    /// <summary>
    /// Each Get...ErrorCode helper below returns a fixed Err value for its exception type. Each
    /// Throw...Error helper passes the object, viewed as its ApplicationException base, to
    /// ReleaseException. This base server exception reports the generic Err.Failed.
    /// </summary>
    internal static Err GetRevitServerErrorCode(RevitServerNativeException* self)
    {
        Err result = Err.Failed;
        return result;
    }
    internal static void ThrowRevitServerError(RevitServerNativeException* self)
    {
        // The cast to the base type relies on the ApplicationException part sitting at the start
        // of the derived exception.
        ReleaseException((ApplicationException*)self);
    }
    /// <summary>
    /// Communication failures get their own code, so callers can tell them apart from the generic
    /// Err.Failed.
    /// </summary>
    internal static Err GetRevitServerCommunicationErrorCode(RevitServerCommunicationNativeException* self)
    {
        Err result = Err.RevitServerCommunication;
        return result;
    }
    internal static void ThrowRevitServerCommunicationError(RevitServerCommunicationNativeException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static void ThrowRevitServerInternalError(RevitServerInternalNativeException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static Err GetRevitServerLowDiskSpaceErrorCode(RevitServerLowDiskSpaceNativeException* self)
    {
        Err result = Err.RevitServerLowDiskSpace;
        return result;
    }
    internal static void ThrowRevitServerLowDiskSpaceError(RevitServerLowDiskSpaceNativeException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static Err GetRevitServerUnauthorizedErrorCode(RevitServerUnauthorizedNativeException* self)
    {
        Err result = Err.RevitServerUnauthorized;
        return result;
    }
    internal static void ThrowRevitServerUnauthorizedError(RevitServerUnauthorizedNativeException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static Err GetRevitServerUnauthenticatedErrorCode(RevitServerUnauthenticatedUserNativeException* self)
    {
        Err result = Err.RevitServerUnauthenticatedUser;
        return result;
    }
    internal static void ThrowRevitServerUnauthenticatedError(RevitServerUnauthenticatedUserNativeException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static Err GetRevitServerCollaborationErrorCode(RevitServerCollaborationNotAvailableNativeException* self)
    {
        Err result = Err.RevitServerCollaborationNotAvailable;
        return result;
    }
    internal static void ThrowRevitServerCollaborationError(RevitServerCollaborationNotAvailableNativeException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    /// <summary>
    /// Returns the same Err.ModelAlreadyExists as GetCentralModelAlreadyExistsErrorCode further
    /// down, so the code alone does not tell the two exception types apart.
    /// </summary>
    internal static Err GetRevitServerModelExistsErrorCode(RevitServerModelAlreadyExistsNativeException* self)
    {
        Err result = Err.ModelAlreadyExists;
        return result;
    }
    internal static void ThrowRevitServerModelExistsError(RevitServerModelAlreadyExistsNativeException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static Err GetRevitServerModelNameErrorCode(RevitServerModelNameBreaksConventionNativeException* self)
    {
        Err result = Err.ModelNameBreaksConvention;
        return result;
    }
    internal static void ThrowRevitServerModelNameError(RevitServerModelNameBreaksConventionNativeException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    /// <summary>
    /// Like the base server exception, this base central-model exception maps to the generic
    /// Err.Failed.
    /// </summary>
    internal static Err GetCentralModelErrorCode(CentralModelException* self)
    {
        Err result = Err.Failed;
        return result;
    }
    internal static void ThrowCentralModelError(CentralModelException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    /// <summary>
    /// A corrupted model also reports only the generic Err.Failed, without a dedicated code.
    /// </summary>
    internal static Err GetServerModelCorruptedErrorCode(ServerModelCorruptedException* self)
    {
        Err result = Err.Failed;
        return result;
    }
    internal static void ThrowServerModelCorruptedError(ServerModelCorruptedException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static Err GetCentralFileCommunicationErrorCode(CentralFileCommunicationException* self)
    {
        Err result = Err.CentralFileCommunication;
        return result;
    }
    internal static void ThrowCentralFileCommunicationError(CentralFileCommunicationException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static Err GetCentralModelAccessDeniedErrorCode(CentralModelAccessDeniedException* self)
    {
        Err result = Err.CentralModelAccessDenied;
        return result;
    }
    internal static void ThrowCentralModelAccessDeniedError(CentralModelAccessDeniedException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    /// <summary>
    /// Returns the fixed contention code regardless of the exception's contents.
    /// </summary>
    internal static Err GetCentralModelContentionErrorCode(CentralModelContentionException* self)
    {
        Err result = Err.CentralModelContention;
        return result;
    }
    /// <summary>
    /// As with the other Throw helpers, no error code is produced here; the object is handed
    /// straight to ReleaseException.
    /// </summary>
    internal static void ThrowCentralModelIncompatibleRollbackError(CentralModelIncompatibleRollbackException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static void ThrowCentralModelIncompatibleError(CentralModelIncompatibleException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static void ThrowCentralModelIncompatibleRelinquishError(CentralModelIncompatibleRelinquishException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static void ThrowCentralModelVersionArchivedError(CentralModelVersionArchivedException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static void ThrowCentralModelArchivedElementsError(CentralModelVersionArchivedOnCheckoutElementsException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static void ThrowCentralModelArchivedWorksetsError(CentralModelVersionArchivedOnCheckoutWorksetsException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    /// <summary>
    /// Returns the fixed code for an oversized element checkout, without reading any field of the
    /// exception.
    /// </summary>
    internal static Err GetCheckoutElementsTooLargeErrorCode(CheckoutElementsRequestTooLargeException* self)
    {
        Err result = Err.CheckoutElementsRequestTooLarge;
        return result;
    }
    internal static void ThrowCheckoutElementsTooLargeError(CheckoutElementsRequestTooLargeException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static void ThrowCentralModelIncompatibleSTCError(CentralModelIncompatibleSTCWithoutSaveException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static Err GetCentralModelOverwrittenErrorCode(CentralModelIncompatibleOverwrittenException* self)
    {
        Err result = Err.CentralModelOverwritten;
        return result;
    }
    internal static void ThrowCentralModelOverwrittenError(CentralModelIncompatibleOverwrittenException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static void ThrowCentralModelIncompatibleMergeError(CentralModelIncompatibleMergeException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static Err GetCentralModelOldVersionErrorCode(CentralModelIsOldVersionException* self)
    {
        Err result = Err.CentralModelIsOldVersion;
        return result;
    }
    internal static void ThrowCentralModelOldVersionError(CentralModelIsOldVersionException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static Err GetCentralModelMissingErrorCode(CentralModelMissingException* self)
    {
        Err result = Err.CentralModelMissing;
        return result;
    }
    internal static void ThrowCentralModelMissingError(CentralModelMissingException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static void ThrowOutdatedCentralError(OutdatedDirectlyOpenedCentralException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static Err GetCentralModelNewVersionErrorCode(CentralModelHasNewVersionException* self)
    {
        Err result = Err.CentralModelHasNewVersion;
        return result;
    }
    internal static void ThrowCentralModelNewVersionError(CentralModelHasNewVersionException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    /// <summary>
    /// Shares Err.ModelAlreadyExists with the server model-exists exception.
    /// </summary>
    internal static Err GetCentralModelAlreadyExistsErrorCode(CentralModelAlreadyExistsException* self)
    {
        Err result = Err.ModelAlreadyExists;
        return result;
    }
    internal static void ThrowCentralModelAlreadyExistsError(CentralModelAlreadyExistsException* self)
    {
        ReleaseException((ApplicationException*)self);
    }
    internal static NativeHandleHolder* AssignNativeHandle(NativeHandleHolder* self, NativeHandleHolder* other)
    {
        // Assignment copies nothing from other and returns self.
        NativeHandleHolder* pResult;
        pResult = self;
        return pResult;
    }
    /// <summary>
    /// Roundup <paramref name="n"/> to an integer multiple of <paramref name="nAlign"/>. nAlign <b>must</b> be
    /// a power of 2.
    /// </summary>
    internal static int AlignUp(int n, uint nAlign)
    {
        // Rounds up by adding mask and then clearing the low bits. Example: n = 13 and nAlign = 8
        // give mask 7, 13 + 7 = 20, and 20 & ~7 = 16; n = 16 stays 16. A negative n such as -5
        // gives 2 & ~7 = 0.
        int nResult;
        uint mask;
        // The mask trick needs a power of two: nAlign = 6 gives mask 5, and 7 + 5 = 12 with 12 &
        // ~5 = 8, which is not a multiple of 6.
        mask = nAlign - 1;
        nResult = (int)(uint)((uint)(n + (int)mask) & ~(int)mask);
        return nResult;
    }
    internal static std.ConceptHolder* MoveConceptPointer(std.ConceptHolder* self, std.ConceptStorage* _Right)
    {
        // Moves the concept pointer out of _Right into self and leaves _Right null. The pointer is
        // read before the clear, so the move stays correct when both point to the same storage.
        std.ConceptHolder* pResult;
        OnDetachedField.OnDetachedFieldConcept* concept;
        concept = (OnDetachedField.OnDetachedFieldConcept*)(*(long*)_Right);
        (*(long*)_Right) = 0;
        (*(long*)self) = (long)(concept);
        pResult = self;
        return pResult;
    }
    internal static std.ConceptStorage* ResetConceptHolder(std.ConceptStorage* self, void* nullValue)
    {
        // The null argument is ignored; the stored pointer is set to 0.
        std.ConceptStorage* pResult;
        (*(long*)self) = (long)0;
        pResult = self;
        return pResult;
    }
    internal static void ReleaseExceptionHolder(ATL.ExceptionHolder* self)
    {
        // Forwards to DestroyExceptionHolder, which tears down the held exception.
        DestroyExceptionHolder(self);
    }
    internal static ulong GetDefaultAlignment(NameBlock* block)
    {
        // Returns a constant 16 for every block; the block argument is not read.
        return (ulong)(16);
    }
    internal static ulong GetPointerAlignment(NameBlock* block)
    {
        // Returns a constant 8 for every block, independent of the argument.
        return (ulong)(8);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasConcept(std.ConceptHolder* self)
    {
        // True when the stored concept pointer is non-null.
        byte hasValue;
        hasValue = (((*(long*)self) == 0) ? ((byte)0) : ((byte)1));
        return hasValue != 0;
    }
    internal static OnDetachedField.OnDetachedFieldConcept* GetConcept(std.ConceptHolder* self)
    {
        // Reads the concept without taking it; the holder keeps the pointer. ReleaseConcept is the
        // form that hands it over.
        OnDetachedField.OnDetachedFieldConcept* pResult;
        pResult = (OnDetachedField.OnDetachedFieldConcept*)(*(long*)self);
        return pResult;
    }
    /// <summary>
    /// This and the following string reset helpers do nothing with their argument.
    /// </summary>
    internal static void ResetCharStringPair(std.CharStringPair* self)
    {
    }
    internal static void ResetCharStringValue(std.CharStringValue* self)
    {
    }
    internal static void ResetSbyteStringPair(std.SbyteStringPair* self)
    {
    }
    internal static void ResetSbyteStringValue(std.SbyteStringValue* self)
    {
    }
    internal static ulong* MinPointer(ulong* _Left, ulong* _Right)
    {
        // Ties return _Left, because the test is right >= left: 4 and 4 give _Left, 7 and 2 give
        // _Right, and 1 and 5 give _Left. As in MaxPointer, the comparison is unsigned.
        ulong* pResult;
        ulong left;
        ulong right;
        left = (ulong)(*(long*)_Left);
        right = (ulong)(*(long*)_Right);
        if (right >= left)
        {
            pResult = _Left;
        }
        else
        {
            pResult = _Right;
        }
        return pResult;
    }
    internal static std.ConceptStorageDeleter* ForwardConceptStorageDeleter(std.ConceptStorageDeleter* _Arg)
    {
        // Pass-through: returns the deleter it was given.
        std.ConceptStorageDeleter* pResult;
        pResult = _Arg;
        return pResult;
    }
    internal static std.ConceptHolderPair* ConstructFromConcept(std.ConceptHolderPair* self, std._One_then_variadic_args_t tag, std.ConceptStorageDeleter* _Val1, OnDetachedField.OnDetachedFieldConcept** concept)
    {
        // Stores the pointed-to concept into the pair's first field; the deleter argument is not
        // used. The tag type only selects this overload.
        std.ConceptHolderPair* pResult;
        (*(long*)self) = (long)(*concept);
        pResult = self;
        return pResult;
    }
    internal static std.ConceptStoragePair* ConstructZeroed(std.ConceptStoragePair* self, std._Zero_then_variadic_args_t tag)
    {
        // Builds the pair with a null stored pointer; the tag only selects this overload.
        std.ConceptStoragePair* pResult;
        (*(long*)self) = (long)0;
        pResult = self;
        return pResult;
    }
    internal static sbyte* ReturnBytePointer(sbyte* _Ptr)
    {
        // Returns its argument unchanged. The many pass-through and cast helpers below follow the
        // same pattern and change only the static type of the pointer, never its value.
        sbyte* pResult;
        pResult = _Ptr;
        return pResult;
    }
    internal static int* CastToIntPointer(std.VhHolder* _Source)
    {
        // Reinterprets the holder's address as an int pointer without reading anything.
        int* pResult;
        pResult = (int*)_Source;
        return pResult;
    }
    internal static std.CharAllocator* ReturnSameAllocator(std.CharAllocator* _Arg)
    {
        std.CharAllocator* pResult;
        pResult = _Arg;
        return pResult;
    }
    internal static std.SbyteAllocator* ReturnAllocatorArg(std.SbyteAllocator* _Arg)
    {
        std.SbyteAllocator* pResult;
        pResult = _Arg;
        return pResult;
    }
    internal static std.ConceptHolderDeleter* CastConceptHolderPairToDeleter(std.ConceptHolderPair* self)
    {
        // The cast assumes the deleter part sits at offset zero of the pair, so the same address
        // serves for both.
        std.ConceptHolderDeleter* pResult;
        pResult = (std.ConceptHolderDeleter*)self;
        return pResult;
    }
    internal static std.ConceptStorageDeleter* CastConceptStoragePairToDeleter(std.ConceptStoragePair* self)
    {
        std.ConceptStorageDeleter* pResult;
        pResult = (std.ConceptStorageDeleter*)self;
        return pResult;
    }
    internal static OnDetachedField.OnDetachedFieldConcept* ReleaseConcept(std.ConceptStorage* self)
    {
        // Hands the concept to the caller and nulls the storage, so the storage no longer deletes
        // it. The caller now owns the returned object.
        OnDetachedField.OnDetachedFieldConcept* concept;
        concept = (OnDetachedField.OnDetachedFieldConcept*)(*(long*)self);
        (*(long*)self) = (long)0;
        return concept;
    }
    internal static std.ConceptStorageDeleter* CastConceptStorageToDeleter(std.ConceptStorage* self)
    {
        std.ConceptStorageDeleter* pResult;
        pResult = (std.ConceptStorageDeleter*)self;
        return pResult;
    }
    /// <summary>
    /// Does nothing; no buffer memory is released here.
    /// </summary>
    internal static void DestroyCharStringBuffer(std.CharStringValue._Bxty* self)
    {
    }
    internal static void DestroySbyteStringBuffer(std.SbyteStringValue._Bxty* self)
    {
    }
    internal static std.SbyteAllocator* ReturnAllocatorWith(std.SbyteAllocator* self, std.SbyteAllocator* _Al)
    {
        // Returns self; the allocator passed in is not copied.
        std.SbyteAllocator* pResult;
        pResult = self;
        return pResult;
    }
    internal static std.CharAllocator* CastCharStringToAllocator(std.CharString* self)
    {
        std.CharAllocator* pResult;
        pResult = (std.CharAllocator*)self;
        return pResult;
    }
    internal static std.SbyteAllocator* CastSbyteStringToSbyteAllocator(std.SbyteString* self)
    {
        std.SbyteAllocator* pResult;
        pResult = (std.SbyteAllocator*)self;
        return pResult;
    }
    internal static std.SbyteAllocator* CastSbyteStringToAllocator(std.SbyteString* self)
    {
        std.SbyteAllocator* pResult;
        pResult = (std.SbyteAllocator*)self;
        return pResult;
    }
    internal static ulong GetMaxSbyteStringSize(std.SbyteString* self)
    {
        // Reports long.MaxValue as the largest byte-string size.
        ulong pResult;
        pResult = unchecked((ulong)(0x7fffffffffffffff));
        return pResult;
    }
    internal static std.SbyteAllocator* AssignAllocator(std.SbyteAllocator* self, std.SbyteAllocator* other)
    {
        // Assignment between these allocators copies nothing and returns self. The three holder
        // Assign helpers and AssignCharAllocator below behave the same way.
        std.SbyteAllocator* pResult;
        pResult = self;
        return pResult;
    }
    internal static std.UyHolder* AssignUy(std.UyHolder* self, std.UyHolder* other)
    {
        std.UyHolder* pResult;
        pResult = self;
        return pResult;
    }
    internal static std.VaHolder* AssignVa(std.VaHolder* self, std.VaHolder* other)
    {
        std.VaHolder* pResult;
        pResult = self;
        return pResult;
    }
    internal static std.VdHolder* AssignVd(std.VdHolder* self, std.VdHolder* other)
    {
        std.VdHolder* pResult;
        pResult = self;
        return pResult;
    }
    internal static std.CharAllocator* AssignCharAllocator(std.CharAllocator* self, std.CharAllocator* other)
    {
        std.CharAllocator* pResult;
        pResult = self;
        return pResult;
    }
    internal static std.ConceptHolderDeleter* ConstructConceptHolderDeleter(std.ConceptHolderDeleter* self, std.ConceptStorageDeleter* other)
    {
        // Converting from the storage deleter copies nothing and returns self.
        std.ConceptHolderDeleter* pResult;
        pResult = self;
        return pResult;
    }
    internal static sbyte* AllocateSbyteBuffer(std.SbyteAllocator* _Al, ulong* _Capacity)
    {
        // Temporarily adds one to the capacity for the terminating zero, allocates that many
        // bytes, and then restores the caller's value. For example, capacity 15 allocates 16 bytes
        // and leaves 15 in *_Capacity. A capacity of ulong.MaxValue wraps to 0, which makes
        // AllocateByteBlock return null. Unlike the char version, no upper bound is checked.
        sbyte* pResult;
        ulong size;
        sbyte* buffer;
        (*(long*)_Capacity) = (*(long*)_Capacity) + 1;
        size = (ulong)((*(long*)_Capacity));
        buffer = (sbyte*)(AllocateByteBlock(size));
        (*(long*)_Capacity) = (*(long*)_Capacity) + -1;
        pResult = buffer;
        return pResult;
    }
    /// <summary>
    /// Copies the pointer value from source into *_Obj.
    /// </summary>
    internal static void CopyBytePointerRef(sbyte** _Obj, sbyte** source)
    {
        (*(long*)_Obj) = (*(long*)source);
    }
    internal static OnDetachedField.OnDetachedFieldConcept** ReturnConceptPointerRef(OnDetachedField.OnDetachedFieldConcept** _Arg)
    {
        OnDetachedField.OnDetachedFieldConcept** pResult;
        pResult = _Arg;
        return pResult;
    }
    internal static std.CharAllocator* ReturnCharAllocatorArg(std.CharAllocator* _Arg)
    {
        std.CharAllocator* pResult;
        pResult = _Arg;
        return pResult;
    }
    internal static char* AllocateCharBuffer(std.CharAllocator* _Al, ulong* _Capacity)
    {
        // Same capacity + 1 scheme as the byte buffer, but each char takes 2 bytes. Capacity 15
        // becomes 16 chars, which is 32 bytes, and *_Capacity is back at 15 afterwards.
        char* pResult;
        ulong count;
        char* buffer;
        (*(long*)_Capacity) = (*(long*)_Capacity) + 1;
        count = (ulong)((*(long*)_Capacity));
        // Counts above long.MaxValue would overflow when doubled into bytes (0x8000000000000000 *
        // 2 wraps to 0), so they throw instead.
        if (count > unchecked((ulong)(0x7fffffffffffffff)))
        {
            ThrowBadArrayLength();
        }
        buffer = (char*)(AllocateByteBlock(count * 2));
        (*(long*)_Capacity) = (*(long*)_Capacity) + -1;
        pResult = buffer;
        return pResult;
    }
    internal static void CopyCharPointerRef(char** _Obj, char** source)
    {
        (*(long*)_Obj) = (*(long*)source);
    }
    internal static char* ReturnCharPointer(char* _Ptr)
    {
        char* pResult;
        pResult = _Ptr;
        return pResult;
    }
    internal static std.SbyteAllocator* ReturnSbyteAllocatorArg(std.SbyteAllocator* _Arg)
    {
        std.SbyteAllocator* pResult;
        pResult = _Arg;
        return pResult;
    }
    internal static OnDetachedField.OnDetachedFieldConcept* ExchangeConceptPointer(OnDetachedField.OnDetachedFieldConcept** _Val, void** _New_val)
    {
        // Returns the old pointer and stores the new one with plain reads and writes; the exchange
        // is not atomic.
        OnDetachedField.OnDetachedFieldConcept* previous;
        void* newValue;
        previous = (OnDetachedField.OnDetachedFieldConcept*)(*(long*)_Val);
        newValue = (void*)(*(long*)_New_val);
        (*(long*)_Val) = (long)(newValue);
        return previous;
    }
    internal static long GetMaxLongValue()
    {
        long pResult;
        // Reports long.MaxValue.
        pResult = long.MaxValue;
        return pResult;
    }
    internal static std.CharStringValue* ReturnCharStringValueArg(std.CharStringValue* _Val)
    {
        std.CharStringValue* pResult;
        pResult = _Val;
        return pResult;
    }
    internal static void AssignCharPointerValue(char** _Obj, char** source)
    {
        (*(long*)_Obj) = (*(long*)source);
    }
    internal static std.SbyteStringValue* ReturnSbyteStringValueArg(std.SbyteStringValue* _Val)
    {
        std.SbyteStringValue* pResult;
        pResult = _Val;
        return pResult;
    }
    internal static void AssignBytePointerValue(sbyte** _Obj, sbyte** source)
    {
        (*(long*)_Obj) = (*(long*)source);
    }
    internal static std.CharAllocator* CastCharStringPairToAllocator(std.CharStringPair* self)
    {
        std.CharAllocator* pResult;
        pResult = (std.CharAllocator*)self;
        return pResult;
    }
    internal static void ResetCharStringBuffer(std.CharStringValue._Bxty* self)
    {
    }
    internal static void DestroyCharStringValue(std.CharStringValue* self)
    {
    }
    /// <summary>
    /// Returns self; the other allocator is not copied.
    /// </summary>
    internal static std.CharAllocator* ReturnCharAllocatorWith(std.CharAllocator* self, std.CharAllocator* _Al)
    {
        std.CharAllocator* pResult;
        pResult = self;
        return pResult;
    }
    internal static std.SbyteAllocator* CastSbyteStringPairToSbyteAllocator(std.SbyteStringPair* self)
    {
        std.SbyteAllocator* pResult;
        pResult = (std.SbyteAllocator*)self;
        return pResult;
    }
    internal static std.SbyteAllocator* CastSbyteStringPairToAllocator(std.SbyteStringPair* self)
    {
        std.SbyteAllocator* pResult;
        pResult = (std.SbyteAllocator*)self;
        return pResult;
    }
    internal static void ResetSbyteStringBuffer(std.SbyteStringValue._Bxty* self)
    {
    }
    internal static void DestroySbyteStringValue(std.SbyteStringValue* self)
    {
    }
    internal static ulong GetMaxAllocatorSize(std.SbyteAllocator* allocator)
    {
        // Reports ulong.MaxValue for the byte allocator, while GetMaxCharAllocatorSize reports
        // long.MaxValue.
        ulong pResult;
        pResult = ulong.MaxValue;
        return pResult;
    }
    internal static std.CharAllocator* CastCharStringToAllocatorHandle(std.CharString* self)
    {
        std.CharAllocator* pResult;
        pResult = (std.CharAllocator*)self;
        return pResult;
    }
    /// <summary>
    /// Assignment does nothing; self keeps its contents.
    /// </summary>
    internal static void AssignCharString(std.CharString* self, std.CharString* _Right)
    {
    }
    internal static ulong GetMaxCharStringSize(std.CharString* self)
    {
        // Reports one less than long.MaxValue as the largest char-string length.
        ulong pResult;
        pResult = unchecked((ulong)(0x7ffffffffffffffe));
        return pResult;
    }
    /// <summary>
    /// Mirrors AllocateCharBuffer: capacity 15 releases (15 + 1) * 2 = 32 bytes. The capacity must
    /// be the same one used at allocation, or DeallocateBlock receives the wrong size.
    /// </summary>
    internal static void DeallocateCharBuffer(std.CharAllocator* _Al, char* _Old_ptr, ulong _Capacity)
    {
        DeallocateBlock(_Old_ptr, (_Capacity + 1) * 2);
    }
    internal static void AssignSbyteString(std.SbyteString* self, std.SbyteString* _Right)
    {
    }
    internal static void DeallocateSbyteBuffer(std.SbyteAllocator* _Al, sbyte* _Old_ptr, ulong _Capacity)
    {
        // Mirrors AllocateSbyteBuffer: capacity 15 releases 16 bytes, counting the terminator.
        DeallocateBlock(_Old_ptr, _Capacity + 1);
    }
    /// <summary>
    /// Copies one byte from _Right to _Left.
    /// </summary>
    internal static void CopySbyteElement(sbyte* _Left, sbyte* _Right)
    {
        (*_Left) = (*_Right);
    }
    /// <summary>
    /// Copies one 2-byte code unit, using ushort to move the raw bits.
    /// </summary>
    internal static void CopyCharElement(char* _Left, char* _Right)
    {
        (*(ushort*)_Left) = (*(ushort*)_Right);
    }
    internal static sbyte** ReturnBytePointerRef(sbyte** _Arg)
    {
        sbyte** pResult;
        pResult = _Arg;
        return pResult;
    }
    internal static sbyte* AllocateSbyteCount(std.SbyteAllocator* _Al, ulong* _Count)
    {
        // Allocates exactly *_Count bytes, with no terminator slot and no bound check.
        sbyte* pResult;
        pResult = (sbyte*)(AllocateByteBlock((ulong)((*(long*)_Count))));
        return pResult;
    }
    internal static sbyte** ReturnBytePointerVal(sbyte** _Val)
    {
        sbyte** pResult;
        pResult = _Val;
        return pResult;
    }
    internal static sbyte** ReturnBytePointerArg(sbyte** _Arg)
    {
        sbyte** pResult;
        pResult = _Arg;
        return pResult;
    }
    internal static sbyte** AssignBytePointerLocation(sbyte** _Location, sbyte** source)
    {
        // Writes the source pointer into *_Location and returns _Location, so the caller can keep
        // using the slot.
        sbyte** pResult;
        (*(long*)_Location) = (*(long*)source);
        pResult = _Location;
        return pResult;
    }
    internal static char* AllocateCharCount(std.CharAllocator* _Al, ulong* _Count)
    {
        // Reads the count through the pointer, then applies the same overflow guard as
        // AllocateCharArray: count 10 allocates 20 bytes.
        char* pResult;
        ulong count;
        count = (ulong)((*(long*)_Count));
        if (count > unchecked((ulong)(0x7fffffffffffffff)))
        {
            ThrowBadArrayLength();
        }
        pResult = (char*)(AllocateByteBlock(count * 2));
        return pResult;
    }
    internal static char** ReturnCharPointerVal(char** _Val)
    {
        char** pResult;
        pResult = _Val;
        return pResult;
    }
    internal static char** ReturnCharPointerArg(char** _Arg)
    {
        char** pResult;
        pResult = _Arg;
        return pResult;
    }
    internal static char** AssignCharPointerLocation(char** _Location, char** source)
    {
        char** pResult;
        (*(long*)_Location) = (*(long*)source);
        pResult = _Location;
        return pResult;
    }
    internal static char** ReturnCharPointerRef(char** _Arg)
    {
        char** pResult;
        pResult = _Arg;
        return pResult;
    }
    internal static char** AssignCharPointerTarget(char** _Location, char** source)
    {
        char** pResult;
        (*(long*)_Location) = (*(long*)source);
        pResult = _Location;
        return pResult;
    }
    internal static sbyte** AssignBytePointerTarget(sbyte** _Location, sbyte** source)
    {
        sbyte** pResult;
        (*(long*)_Location) = (*(long*)source);
        pResult = _Location;
        return pResult;
    }
    /// <summary>
    /// Leaves the pointer slot as is. ResetBytePointerRef does the same.
    /// </summary>
    internal static void ResetCharPointerRef(char** _Obj)
    {
    }
    internal static void ResetBytePointerRef(sbyte** _Obj)
    {
    }
    internal static std.CharAllocator* CastCharStringPairToAllocatorHandle(std.CharStringPair* self)
    {
        std.CharAllocator* pResult;
        pResult = (std.CharAllocator*)self;
        return pResult;
    }
    internal static ulong GetMaxCharAllocatorSize(std.CharAllocator* allocator)
    {
        ulong pResult;
        // Reports long.MaxValue as the char allocator's limit.
        pResult = unchecked((ulong)(0x7fffffffffffffff));
        return pResult;
    }
    internal static void CopySbyteValue(sbyte* _Left, sbyte* _Right)
    {
        (*_Left) = (*_Right);
    }
    internal static void CopyCharValue(char* _Left, char* _Right)
    {
        (*(ushort*)_Left) = (*(ushort*)_Right);
    }
    /// <summary>
    /// Releases _Count * 2 bytes, matching what AllocateCharArray requested for the same count.
    /// </summary>
    internal static void DeallocateCharArray(std.CharAllocator* self, char* _Ptr, ulong _Count)
    {
        DeallocateBlock(_Ptr, _Count * 2);
    }
    /// <summary>
    /// One byte per element, matching AllocateSbyteArray.
    /// </summary>
    internal static void DeallocateSbyteArray(std.SbyteAllocator* self, sbyte* _Ptr, ulong _Count)
    {
        DeallocateBlock(_Ptr, _Count);
    }
    internal static void* AllocateByteBlock(ulong _Bytes)
    {
        void* pResult;
        // A zero-byte request yields null without calling either allocator.
        if (_Bytes == 0)
        {
            pResult = (void*)0;
        }
        else if (_Bytes >= (1024 * 2 * 2))
        {
            pResult = AllocateLargeBlock(_Bytes);
        }
        else
        {
            pResult = AllocateMemory2(_Bytes);
        }
        return pResult;
    }
    internal static char* AllocateCharArray(std.CharAllocator* self, ulong _Count)
    {
        char* pResult;
        // The guard keeps _Count * 2 from wrapping. Without it, 0x8000000000000000 would become a
        // zero-byte request and return null.
        if (_Count > unchecked((ulong)(0x7fffffffffffffff)))
        {
            ThrowBadArrayLength();
        }
        pResult = (char*)(AllocateByteBlock(_Count * 2));
        return pResult;
    }
    internal static sbyte* AllocateSbyteArray(std.SbyteAllocator* self, ulong _Count)
    {
        // One byte per element with no bound check; a count of zero returns null through
        // AllocateByteBlock.
        sbyte* pResult;
        pResult = (sbyte*)(AllocateByteBlock(_Count));
        return pResult;
    }
    internal static ulong GetCharByteSize(ulong _Count)
    {
        ulong pResult;
        // Guards the doubling the same way as the allocators: 0x7FFFFFFFFFFFFFFF gives
        // 0xFFFFFFFFFFFFFFFE, and any larger count throws.
        if (_Count > unchecked((ulong)(0x7fffffffffffffff)))
        {
            ThrowBadArrayLength();
        }
        pResult = _Count * (ulong)(2);
        return pResult;
    }
    internal static ulong GetIdentitySize(ulong _Count)
    {
        // Byte elements need no scaling, so the count is the size.
        ulong pResult;
        pResult = _Count;
        return pResult;
    }
    /// <summary>
    /// C++ virtual destructor for type "GeolocationJsonRecord"
    /// </summary>
    internal static void* DeleteJsonRecord(GeolocationJsonRecord* self, uint flags)
    {
        // Always runs ResetJsonRecord first, then frees memory only when bit 1 of flags is set.
        // With bit 4 clear it uses FreeBlock; with bit 4 set it uses the sized delete of 40 bytes.
        // Flags 0 destroys in place and keeps the memory, flags 1 uses FreeBlock, and flags 5
        // deletes 40 bytes. Self is returned in every case.
        ResetJsonRecord(self);
        if ((flags & 1) != 0)
        {
            if ((flags & 4) == 0)
            {
                FreeBlock((void*)self);
            }
            else
            {
                delete((void*)self, 40);
            }
        }
        return (void*)self;
    }
    /// <summary>
    /// C++ virtual destructor for type "GeolocationBoundingBox"
    /// </summary>
    internal static void* DeleteBoundingBox(GeolocationBoundingBox* self, uint flags)
    {
        // Same flag scheme as DeleteJsonRecord, with a 64-byte sized delete and FreeAdvancedBuffer
        // otherwise. Flags 4 alone still keeps the memory, because bit 1 is clear.
        ResetBoundingBox(self);
        if ((flags & 1) != 0)
        {
            if ((flags & 4) == 0)
            {
                FreeAdvancedBuffer((void*)self);
            }
            else
            {
                delete((void*)self, 64);
            }
        }
        return (void*)self;
    }
    internal static void ConvertAStringToManaged(AString* nativeObj, ref string managedObj)
    {
        // new string(char*) copies characters up to the first null, so the managed string is
        // independent of the native buffer, which stays with the AString.
        managedObj = new string(GetAStringWideBuffer(nativeObj));
    }
    internal static void ConvertAdvancedGeolocationDataToProxy(AdvancedGeolocationData* nativeObj, ref Autodesk.Revit.Proxy.DB.Geolocation.Services.AdvancedGeolocationDataProxy managedObj)
    {
        // A null native pointer becomes a null proxy. Otherwise the proxy wraps the object with
        // owned set to false, so the native side keeps it.
        if (nativeObj == null)
        {
            managedObj = null;
        }
        else
        {
            managedObj = new Autodesk.Revit.Proxy.DB.Geolocation.Services.AdvancedGeolocationDataProxy(nativeObj, false);
        }
    }
    internal static void ConvertAdvancedGeolocationDataProxyToNative(Autodesk.Revit.Proxy.DB.Geolocation.Services.AdvancedGeolocationDataProxy managedObj, AdvancedGeolocationData** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // A null proxy has three outcomes. With no conversion parameter, *nativeObj is left as the
        // caller set it. With ReturnNullWithNoValidationError, null is written. With any other
        // option, an argument-null exception naming convParam.ArgName is thrown.
        if (managedObj == null)
        {
            if (convParam == null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.ReturnNullWithNoValidationError)
            {
                (*(long*)nativeObj) = 0;
                return;
            }
            string functionName = "APIAdvancedGeolocationDataProxyTypeConverter::ManagedToNative";
            throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy(@"F:\Ship_0_1\2027_px64\Source\GeolocationServices\GeolocationServicesDBAPI\inc\APIAdvancedGeolocationDataProxyTypeConverter.h", 75, functionName), convParam.ArgName, convParam.ToString());
        }
        (*(long*)nativeObj) = (long)(managedObj.getNativeObjectAsAdvancedGeolocationData());
    }
    /// <summary>
    /// C++ method "Creator" for type "AdvancedGeolocationProxy"
    /// </summary>
    internal static object AdvancedGeolocationProxy_AdvancedGeolocation_Creator(AdvancedGeolocation* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        // Only owned construction is accepted. Passing false throws an internal exception, because
        // this proxy type cannot be shared by reference; true builds a proxy that owns pNativeObj.
        if (!owned)
        {
            string message;
            message = "owned should be true for the Creator of class AdvancedGeolocationProxy, the class is not referenceable.";
            throw new Autodesk.Revit.Proxy.Exceptions.InternalExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy(@"F:\Ship_0_1\2027_px64\Source\GeolocationServices\GeolocationServicesDBAPI\gensrc\APIAdvancedGeolocationProxyTypeConverter.cpp", 13, "AdvancedGeolocationProxy_AdvancedGeolocation_Creator"), message);
        }
        return new Autodesk.Revit.Proxy.DB.Geolocation.AdvancedGeolocationProxy(pNativeObj, owned);
    }
    internal static void DestroyGcHandleBox(APIUnmanagedBoxes.NativeBlock8* self)
    {
        // Frees the GC handle stored in the box, releasing its hold on the managed object.
        FreeGcHandle((NativeGcHandle*)self);
    }
    internal static APIUnmanagedBoxes.NativeBlock8* AssignGcHandleBox(APIUnmanagedBoxes.NativeBlock8* self, APIUnmanagedBoxes.NativeBlock8* other)
    {
        // Delegates the copy to CopyGcHandle, then returns self for chained assignment.
        APIUnmanagedBoxes.NativeBlock8* pResult;
        CopyGcHandle((NativeGcHandle*)self, (NativeGcHandle*)other);
        pResult = self;
        return pResult;
    }
    /// <summary>
    /// C++ virtual destructor for type "GeographicalCoordinate"
    /// </summary>
    internal static void* DeleteGeographicalCoordinate(GeographicalCoordinate* self, uint flags)
    {
        // Same flag scheme as DeleteJsonRecord: ResetCoordinate always runs, and memory is freed
        // only with bit 1 set, through FreeGeoData or a 40-byte sized delete when bit 4 is also
        // set.
        ResetCoordinate(self);
        if ((flags & 1) != 0)
        {
            if ((flags & 4) == 0)
            {
                FreeGeoData((void*)self);
            }
            else
            {
                delete((void*)self, 40);
            }
        }
        return (void*)self;
    }
    internal static void ConvertGeographicalCoordinateToProxy(RouteKey* nativeObj, ref Autodesk.Revit.Proxy.DB.Geolocation.GeographicalCoordinateProxy managedObj)
    {
        GeographicalCoordinate* pObj;
        ulong address;
        // Takes the coordinate out of the holder, so an empty holder gives a null proxy.
        address = (ulong)((*(long*)nativeObj));
        if (address == 0)
        {
            managedObj = null;
        }
        else
        {
            // The holder is cleared and the proxy is built with owned set to true, so the proxy
            // becomes the only owner. Otherwise both the holder and the proxy would release the
            // same coordinate.
            pObj = (GeographicalCoordinate*)address;
            (*(long*)nativeObj) = 0;
            managedObj = new Autodesk.Revit.Proxy.DB.Geolocation.GeographicalCoordinateProxy(pObj, true);
        }
    }
    internal static void ConvertGeographicalCoordinateProxyToNative(Autodesk.Revit.Proxy.DB.Geolocation.GeographicalCoordinateProxy managedObj, GeographicalCoordinate** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // Same three-way handling of a null proxy as the advanced-data converter. A non-null proxy
        // writes its underlying native coordinate pointer into *nativeObj.
        if (managedObj == null)
        {
            if (convParam == null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.ReturnNullWithNoValidationError)
            {
                (*(long*)nativeObj) = 0;
                return;
            }
            string functionName = "APIGeographicalCoordinateProxyTypeConverter::ManagedToNative";
            throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy(@"F:\Ship_0_1\2027_px64\Source\GeolocationServices\GeolocationServicesDBAPI\inc\APIGeographicalCoordinateProxyTypeConverter.h", 81, functionName), convParam.ArgName, convParam.ToString());
        }
        (*(long*)nativeObj) = (long)(managedObj.getNativeObjectAsGeographicalCoordinate());
    }
    internal static void ConvertBasicGeolocationDataToProxy(BasicGeolocationData* nativeObj, ref Autodesk.Revit.Proxy.DB.Geolocation.Services.BasicGeolocationDataProxy managedObj)
    {
        // Wraps without ownership, as the advanced-data converter does; a null native pointer
        // gives a null proxy.
        if (nativeObj == null)
        {
            managedObj = null;
        }
        else
        {
            managedObj = new Autodesk.Revit.Proxy.DB.Geolocation.Services.BasicGeolocationDataProxy(nativeObj, false);
        }
    }
    internal static void ConvertBasicGeolocationDataProxyToNative(Autodesk.Revit.Proxy.DB.Geolocation.Services.BasicGeolocationDataProxy managedObj, BasicGeolocationData** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // Follows the same null-parameter, return-null and throw rules as the other
        // proxy-to-native converters before writing the native pointer.
        if (managedObj == null)
        {
            if (convParam == null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.ReturnNullWithNoValidationError)
            {
                (*(long*)nativeObj) = 0;
                return;
            }
            string functionName = "APIBasicGeolocationDataProxyTypeConverter::ManagedToNative";
            throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy(@"F:\Ship_0_1\2027_px64\Source\GeolocationServices\GeolocationServicesDBAPI\inc\APIBasicGeolocationDataProxyTypeConverter.h", 75, functionName), convParam.ArgName, convParam.ToString());
        }
        (*(long*)nativeObj) = (long)(managedObj.getNativeObjectAsBasicGeolocationData());
    }
}
