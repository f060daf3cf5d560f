/*
 * Exercises the low-level Module1 helpers beneath the proxies. These cover bridge-creator
 * registration for the three geolocation server interfaces, server wrappers, and GC handles kept
 * in native 8-byte slots. They also cover module exit handlers, allocators and their size limits,
 * locks, HRESULT and COM string helpers, release of native exceptions, and iterators and
 * containers laid out as raw memory. Blocks come from AllocateMemory2 or the specific allocators,
 * and IsLiveBlock confirms each free. Tests that depend on finalization reuse
 * ProxyLifetimeTests.Collect and keep their objects inside NoInlining helpers, so the objects are
 * unreachable when the collection runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading;
using Autodesk.Revit.Proxy.DB.ExternalService;
using Autodesk.Revit.Proxy.DB.Geolocation.Services;
using Xunit;
using static Module1;
using APIUnmanagedBoxes;
using ATL;
using CoordinateSystems;
using std;

public unsafe class RuntimeHelperTests
{
    /// <summary>
    /// Reads the managed object referred to by the GC handle stored in an 8-byte slot.
    /// </summary>
    static object Target(long* slot) => GetGCHandleTarget((NativeRef8*)slot);

    [Fact]
    public void ModuleLoadRegistersABridgeCreatorForEachServerInterface()
    {
        // Each call registers a creator in MapOfBridgeCreators keyed by the matching server base
        // interface type, which the lookups below read back.
        InvokeServerBridgeCreator();
        InvokeCreateServerBridgeCreator();
        InvokeLoadServerBridgeCreator();
        Assert.IsType<IGeolocationServerBridgeCreator>(MapOfBridgeCreators.find(typeof(IGeolocationServerBase)));
        Assert.IsType<ICreateGeolocationServerBridgeCreator>(MapOfBridgeCreators.find(typeof(ICreateGeolocationServerBase)));
        Assert.IsType<ILoadGeolocationServerBridgeCreator>(MapOfBridgeCreators.find(typeof(ILoadGeolocationServerBase)));
    }

    [Fact]
    public void PassThroughCreatorsRegisterAnewAndReturnTheirConstructor()
    {
        Type[] types = { typeof(IGeolocationServerBase), typeof(ICreateGeolocationServerBase), typeof(ILoadGeolocationServerBase) };
        // Snapshot of the current creators, taken to show that the pass-through calls replace
        // them.
        var before = types.Select(MapOfBridgeCreators.find).ToArray();
        // c is only a distinct 8-byte address to pass as a constructor pointer; nothing reads it.
        long c = 0;
        // Each pass-through returns the constructor pointer it was given and registers a new
        // creator, so every map entry afterwards differs from the snapshot.
        Assert.True(PassThroughServerBridgeCreator((IGeolocationServerBridgeCreatorConstructor*)&c) == &c);
        Assert.True(PassThroughCreateServerBridgeCreator((ICreateGeolocationServerBridgeCreatorConstructor*)&c) == &c);
        Assert.True(PassThroughLoadServerBridgeCreator((ILoadGeolocationServerBridgeCreatorConstructor*)&c) == &c);
        for (int i = 0; i < 3; i++) Assert.NotSame(before[i], MapOfBridgeCreators.find(types[i]));
    }

    /// <summary>
    /// A true or false owned flag picks the two-argument constructor, and null picks the
    /// one-argument one.
    /// </summary>
    static IDisposable WrapGeolocationServer(nint p, bool? o) => o is bool b ? new IGeolocationServerNativeWrapper((IGeolocationServer*)p, b) : new IGeolocationServerNativeWrapper((IGeolocationServer*)p);
    static IDisposable WrapCreateGeolocationServer(nint p, bool? o) => o is bool b ? new ICreateGeolocationServerNativeWrapper((ICreateGeolocationServer*)p, b) : new ICreateGeolocationServerNativeWrapper((ICreateGeolocationServer*)p);
    static IDisposable WrapLoadGeolocationServer(nint p, bool? o) => o is bool b ? new ILoadGeolocationServerNativeWrapper((ILoadGeolocationServer*)p, b) : new ILoadGeolocationServerNativeWrapper((ILoadGeolocationServer*)p);
    static readonly Func<nint, bool?, IDisposable>[] Wrappers = { WrapGeolocationServer, WrapCreateGeolocationServer, WrapLoadGeolocationServer };

    [Fact]
    public void ServerWrappersReleaseTheServerOnDisposeOnlyWhenOwning()
    {
        foreach (var wrap in Wrappers)
        foreach (bool? owned in new bool?[] { true, false, null }) // null: the not-owning constructor
        {
            void* server = AllocateMemory2(8);
            IDisposable wrapper = wrap((nint)server, owned);
            Assert.True(IsLiveBlock(server));
            wrapper.Dispose();
            wrapper.Dispose(); // released once: a second free would throw
            // The server block is freed exactly when the wrapper was built with owned true;
            // otherwise the test frees it itself.
            Assert.Equal(owned == true, !IsLiveBlock(server));
            if (owned != true) delete(server);
        }
    }

    /// <summary>
    /// NoInlining makes the wrapper unreachable once this frame returns, so its finalizer can run
    /// during Collect.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void Abandon(Func<nint, bool?, IDisposable> wrap, void* server, bool owned) => wrap((nint)server, owned);

    [Fact]
    public void UndisposedServerWrappersReleaseTheServerOnceCollectedOnlyWhenOwning()
    {
        foreach (var wrap in Wrappers)
        foreach (bool owned in new[] { true, false })
        {
            void* server = AllocateMemory2(8);
            Abandon(wrap, server, owned);
            ProxyLifetimeTests.Collect();
            // A finalized wrapper releases its server only when it owned it, the same rule Dispose
            // follows.
            Assert.Equal(owned, !IsLiveBlock(server));
            if (!owned) delete(server);
        }
    }

    /// <summary>
    /// NoInlining keeps o out of the caller's frame, so the handle in the slot is the only thing
    /// keeping it alive. The WeakReference shows when it is collected.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static WeakReference Store(long* slot)
    {
        object o = new object();
        AllocateGCHandle((NativeRef8*)slot, o);
        return new WeakReference(o);
    }

    [Fact]
    public void GcRootStoresReadsAndFreesTheObject()
    {
        long slot = 0;
        var callback = new object();
        // AllocateGCHandle returns the slot pointer it filled.
        Assert.True(AllocateGCHandle((NativeRef8*)&slot, callback) == &slot);
        Assert.Same(callback, Target(&slot));
        FreeGCHandle((NativeRef8*)&slot);
        // AllocTypeGcHandle has overloads for NativeBlock8 and NativeGcHandle slots; each stores a
        // Type and is released here by its own matching free.
        AllocTypeGcHandle((NativeBlock8*)&slot, typeof(string));
        Assert.Same(typeof(string), Target(&slot));
        DestroyGcHandleBox((NativeBlock8*)&slot);
        AllocTypeGcHandle((NativeGcHandle*)&slot, typeof(int));
        Assert.Same(typeof(int), Target(&slot));
        FreeGcHandle((NativeGcHandle*)&slot);
    }

    [Fact]
    public void EachGcRootFreeReleasesTheObjectAndZeroesTheSlot()
    {
        // Five ways to release a handle slot. Each one must zero the slot and drop the root, so
        // the stored object can be collected.
        Action<nint>[] frees =
        {
            p => FreeGCHandle((NativeRef8*)p),
            p => FreeGcHandle((NativeGcHandle*)p),
            p => NativeRef8.DestroyNative((NativeRef8*)p),
            p => NativeBlock8.DestroyNative((NativeBlock8*)p),
            p => DestroyGcHandleBox((NativeBlock8*)p),
        };
        foreach (var free in frees)
        {
            long slot = 0;
            WeakReference stored = Store(&slot);
            free((nint)(&slot));
            Assert.Equal(0L, slot);
            GC.Collect();
            // The object was rooted only through the freed handle, so a full collection reclaims
            // it.
            Assert.False(stored.IsAlive);
        }
    }

    [Fact]
    public void GcRootCopiesAreIndependentHandles()
    {
        var o = new object();
        long source = 0;
        AllocateGCHandle((NativeRef8*)&source, o);
        // Each copy allocates a new handle to the same object, so the slot values differ while the
        // targets are the same. This holds even for MoveNativeSlot, which leaves the source handle
        // usable.
        Action<nint, nint>[] copies =
        {
            (t, s) => AssignGCHandle((NativeRef8*)t, (NativeRef8*)s),
            (t, s) => CopyGcHandle((NativeGcHandle*)t, (NativeGcHandle*)s),
            (t, s) => NativeBlock8.AssignFrom((NativeBlock8*)t, (NativeBlock8*)s),
            (t, s) => AssignGcHandleBox((NativeBlock8*)t, (NativeBlock8*)s),
            (t, s) => NativeHandle8.ConstructFrom((NativeHandle8*)t, (NativeHandle8*)s),
            (t, s) => MoveNativeSlot((NativeHandle8*)t, (NativeHandle8*)s),
        };
        foreach (var copy in copies)
        {
            long target = 0;
            copy((nint)(&target), (nint)(&source));
            Assert.NotEqual(source, target);
            Assert.Same(o, Target(&target));
            // Freeing the copy leaves the source handle and its target intact for the next round.
            FreeGCHandle((NativeRef8*)&target);
            Assert.Same(o, Target(&source));
        }
        // A null target is left alone.
        NativeBlock8.AssignFrom(null, (NativeBlock8*)&source);
        NativeHandle8.ConstructFrom(null, (NativeHandle8*)&source);
        // The source handle is freed only after every copy and the null-target calls have run.
        FreeGCHandle((NativeRef8*)&source);
    }

    [Fact]
    public void ExitHandlerRunsAtUnloadAfterLaterHandlers()
    {
        // The static initializer creates the string manager that the exit handler later frees.
        RunStaticInitializer();
        CAtlStringMgr* manager = s_stringManager;
        Assert.True(IsLiveBlock(manager));
        CrtImplementationDetails.ModuleUninitializer handlers = CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer;
        int count = handlers.Count;
        // RegisterExitHandler adds one handler and AddHandler adds a second, which is why the
        // count grows by two.
        RegisterExitHandler();
        bool laterRanFirst = false;
        // This later handler records whether the manager still existed when it ran.
        handlers.AddHandler((s, e) => laterRanFirst = s_stringManager != null);
        Assert.Equal(count + 2, handlers.Count);
        // The finally pops the two added handlers, so the shared module uninitializer is left as
        // it was found.
        try
        {
            // What domain unload and process exit call.
            typeof(CrtImplementationDetails.ModuleUninitializer).GetMethod("SingletonDomainUnload", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(handlers, new object[] { null, EventArgs.Empty });
            // Handlers run newest first: the later handler still saw the manager, and then the
            // registered exit handler freed it and cleared s_stringManager.
            Assert.True(laterRanFirst);
            Assert.True(s_stringManager == null);
            Assert.False(IsLiveBlock(manager));
        }
        finally { handlers.Pop(); handlers.Pop(); }
    }

    [Fact]
    public void ModuleLoadHandlerExceptionShowsAndSavesBothExceptions()
    {
        var primary = new Exception("primary");
        var nested = new Exception("nested");
        var e = new CrtImplementationDetails.ModuleLoadExceptionHandlerException("module failed", primary, nested);
        string text = e.ToString();
        // ToString gives the type and message, then each inner exception framed by start and end
        // marker lines.
        Assert.Contains(e.GetType() + ": module failed", text);
        Assert.Contains("--- Start of primary exception ---\n" + primary + "\n--- End of primary exception ---", text);
        Assert.Contains("--- Start of nested exception ---\n" + nested + "\n--- End of nested exception ---", text);
        // With null inner exceptions, each pair of markers encloses an empty line.
        string bare = new CrtImplementationDetails.ModuleLoadExceptionHandlerException("m", null, null).ToString();
        Assert.Contains("primary exception ---\n\n---", bare);
        Assert.Contains("nested exception ---\n\n---", bare);
#pragma warning disable SYSLIB0050, SYSLIB0051
        var info = new SerializationInfo(e.GetType(), new FormatterConverter());
        // GetObjectData saves the nested exception under the name NestedException.
        e.GetObjectData(info, default);
#pragma warning restore SYSLIB0050, SYSLIB0051
        Assert.Same(nested, info.GetValue("NestedException", typeof(Exception)));
        // Reflection calls the non-public deserialization constructor with the saved info, which
        // restores the same nested exception object.
        var restored = (CrtImplementationDetails.ModuleLoadExceptionHandlerException)Activator.CreateInstance(e.GetType(),
            BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { info, default(StreamingContext) }, null);
        Assert.Same(nested, restored.NestedException);
    }

    [Fact]
    public void MemoryAndByteBlocksAreFreedByFreeMemory()
    {
        void* memory = AllocateMemory(24);
        Assert.True(IsLiveBlock(memory));
        FreeMemory(memory);
        Assert.False(IsLiveBlock(memory));
        // Byte blocks: none for 0, small ones, and large ones from 4096 bytes.
        Assert.True(AllocateByteBlock(0) == null);
        // 4095 and 4096 sit on either side of the small and large block boundary; writing the last
        // byte checks that the whole requested size is usable.
        foreach (ulong size in new ulong[] { 1, 4095, 4096, 10000 })
        {
            byte* p = (byte*)AllocateByteBlock(size);
            p[size - 1] = 1;
            FreeMemory(p);
            Assert.False(IsLiveBlock(p));
        }
    }

    [Fact]
    public void CharAndSbyteBuffersAndArraysComeAndGoInPairs()
    {
        foreach (ulong n in new ulong[] { 0, 10, 4096 })
        {
            ulong count = n;
            char* chars = AllocateCharArray(null, n);
            sbyte* bytes = AllocateSbyteArray(null, n);
            char* charCount = AllocateCharCount(null, &count);
            sbyte* byteCount = AllocateSbyteCount(null, &count);
            // A zero count gives null from all four allocators, and any other count gives live
            // blocks.
            Assert.Equal(n != 0, IsLiveBlock(chars) && IsLiveBlock(bytes) && IsLiveBlock(charCount) && IsLiveBlock(byteCount));
            Assert.Equal(n == 0, chars == null && bytes == null && charCount == null && byteCount == null);
            // The byte size of a char array is two bytes per char, so 10 gives 20.
            Assert.Equal(2 * n, GetCharByteSize(n));
            // A string buffer: the capacity plus a terminator, the capacity left as it was.
            char* charBuffer = AllocateCharBuffer(null, &count);
            sbyte* byteBuffer = AllocateSbyteBuffer(null, &count);
            Assert.Equal(n, count);
            Assert.True(IsLiveBlock(charBuffer) && IsLiveBlock(byteBuffer));
            // Each block is freed by the deallocator that matches its allocator, with the same
            // count.
            DeallocateCharArray(null, chars, n);
            DeallocateSbyteArray(null, bytes, n);
            DeallocateCharArray(null, charCount, n);
            DeallocateSbyteArray(null, byteCount, n);
            DeallocateCharBuffer(null, charBuffer, n);
            DeallocateSbyteBuffer(null, byteBuffer, n);
            Assert.False(IsLiveBlock(charBuffer) || IsLiveBlock(byteBuffer) || IsLiveBlock(chars) || IsLiveBlock(bytes) || IsLiveBlock(charCount) || IsLiveBlock(byteCount));
        }
    }

    [Fact]
    public void CharHelpersThrowBadArrayLengthPastTheLargestCount()
    {
        // tooMany is one past the largest char count, so the array, count and size helpers all
        // overflow on it.
        ulong largest = GetMaxCharAllocatorSize(null), tooMany = largest + 1;
        ulong* count = &tooMany, capacity = &largest; // a buffer adds its terminator: one too many
        Assert.Throws<OverflowException>(() => AllocateCharArray(null, *count));
        Assert.Throws<OverflowException>(() => AllocateCharCount(null, count));
        Assert.Throws<OverflowException>(() => GetCharByteSize(*count));
        Assert.Throws<OverflowException>(() => AllocateCharBuffer(null, capacity));
    }

    [Fact]
    public void VectorAndListBuffersComeAndGoInPairs()
    {
        // A vector buffer, raw element storage and a list buffer of three elements, each paired
        // below with its own deallocator.
        void* vector = AllocateVectorBuffer(null, 3);
        void* elements = AllocateVectorElements(null, 3);
        void* list = AllocateListBuffer(null, 3);
        Assert.True(IsLiveBlock(vector) && IsLiveBlock(elements) && IsLiveBlock(list));
        DeallocateVectorBuffer(null, (VectorElement*)vector, 3);
        DeallocateRawBuffer(null, elements, 3);
        DeallocateListBuffer(null, (ListElement*)list, 3);
        Assert.False(IsLiveBlock(vector) || IsLiveBlock(elements) || IsLiveBlock(list));
    }

    [Fact]
    public void AlignUpMinMaxPointerAndMaxSizes()
    {
        // AlignUp rounds up to a multiple of the alignment: 1 becomes 8, 8 stays 8, 17 with 16
        // becomes 32, and 0 stays 0.
        Assert.Equal(new[] { 0, 8, 8, 32 }, new[] { AlignUp(0, 8), AlignUp(1, 8), AlignUp(8, 8), AlignUp(17, 16) });
        ulong small = 1, big = 0x8000000000000000UL, same = 1; // compared unsigned
        // MaxPointer and MinPointer compare the pointed-to values as unsigned, so
        // 0x8000000000000000 is larger than 1. On a tie both return their first argument.
        Assert.True(MaxPointer(&small, &big) == &big && MaxPointer(&big, &small) == &big);
        Assert.True(MinPointer(&small, &big) == &small && MinPointer(&big, &small) == &small);
        Assert.True(MaxPointer(&small, &same) == &small && MinPointer(&small, &same) == &small);
        // The allocator size limits, read without an allocator instance.
        Assert.Equal(new[] { ulong.MaxValue, 0x7ffffffffffffffeUL, 0x7fffffffffffffffUL, 0x7fffffffffffffffUL },
            new[] { GetMaxAllocatorSize(null), GetMaxCharStringSize(null), GetMaxSbyteStringSize(null), GetMaxCharAllocatorSize(null) });
    }

    [Fact]
    public void CriticalBlockHoldsTheLockUntilLeft()
    {
        CComCriticalSection section = default;
        // InitializeLock and DeleteLock return 0 on success.
        Assert.Equal(0, InitializeLock(&section));
        var cs = (nint)(&section);
        DiscardedObjectsHospice.CriticalBlock block = default;
        // The main thread enters first, so the other thread's EnterCriticalBlock blocks until
        // LeaveCriticalBlock below.
        EnterCriticalBlock(&block, (_RTL_CRITICAL_SECTION*)cs);
        using var entered = new ManualResetEventSlim();
        var other = new Thread(() =>
        {
            DiscardedObjectsHospice.CriticalBlock second = default;
            EnterCriticalBlock(&second, (_RTL_CRITICAL_SECTION*)cs);
            entered.Set();
            try { LeaveCriticalBlock(&second); } catch (SynchronizationLockException) { }
        });
        other.Start();
        // While the main thread holds the section, the other thread cannot enter within 200 ms;
        // once it is left, it enters within 5 s.
        Assert.False(entered.Wait(200));
        LeaveCriticalBlock(&block);
        Assert.True(entered.Wait(5000));
        other.Join();
        Assert.Equal(0, DeleteLock(&section));
    }

    [Fact]
    public void HresultFromWin32AndThrowIfFailed()
    {
        // HRESULT_FROM_WIN32 keeps zero and any value that is already negative as an int, like
        // 0x80004005. It turns a positive code x into 0x80070000 with the low 16 bits of x, so 5
        // gives 0x80070005 and 0x12345 keeps only 0x2345, giving 0x80072345.
        Assert.Equal(new[] { 0, unchecked((int)0x80070005), unchecked((int)0x80072345), unchecked((int)0x80004005) },
            new[] { HRESULT_FROM_WIN32(0), HRESULT_FROM_WIN32(5), HRESULT_FROM_WIN32(0x12345), HRESULT_FROM_WIN32(0x80004005) });
        // ThrowIfFailed: E_OUTOFMEMORY gives the memory exception, any other the OLE exception with hr.
        Assert.Throws<OutOfMemoryException>(() => ThrowIfFailed(unchecked((int)0x8007000E)));
        var ole = Assert.Throws<COMException>(() => ThrowIfFailed(unchecked((int)0x80004005)));
        // The OLE exception carries the failing hr as its HResult.
        Assert.Equal(unchecked((int)0x80004005), ole.HResult);
    }

    [Fact]
    public void BstrAndVariantCopies()
    {
        char* bstr;
        // Six bytes from the UTF-16 text give a BSTR of three characters.
        fixed (char* text = "geo") bstr = SysAllocStringByteLen((long)text, 6);
        long holder = (long)bstr, empty = 0;
        Assert.False(IsBstrEmpty((ComBstrHolder*)&holder));
        // The copy is a separate allocation with the same byte length and contents.
        char* copy = CopyBstr((ComBstrHolder*)&holder);
        Assert.True(copy != bstr);
        Assert.Equal(6u, SysStringByteLen((ulong)copy));
        Assert.Equal("geo", new string(copy, 0, 3));
        Assert.True(IsBstrEmpty((ComBstrHolder*)&empty));
        // An empty holder is reported empty, and copying it gives null instead of an allocation.
        Assert.True(CopyBstr((ComBstrHolder*)&empty) == null);
        // A BSTR's allocation starts at its 4-byte length prefix, just before the character
        // pointer, so both blocks are freed from there.
        delete((byte*)bstr - 4);
        delete((byte*)copy - 4);
        // Three longs make a 24-byte VARIANT; CopyVariant returns 0 and copies all three words.
        long* source = stackalloc long[] { 1, 2, 3 };
        long* target = stackalloc long[3];
        Assert.Equal(0, CopyVariant((CComVariant*)target, (tagVARIANT*)source));
        Assert.Equal(new long[] { 1, 2, 3 }, new[] { target[0], target[1], target[2] });
    }

    [Fact]
    public void HandleSetMoveAndDetach()
    {
        long first = 0, second = 0;
        void* handle = (void*)0x1234;
        SetHandleValue((CHandle*)&first, handle);
        // MoveHandle transfers the value to the target, zeroes the source and returns the target.
        Assert.True(MoveHandle((CHandle*)&second, (CHandle*)&first) == &second);
        Assert.Equal((0L, 0x1234L), (first, second));
        // DetachHandle gives up the value and zeroes the holder without closing anything.
        Assert.True(DetachHandle((CHandle*)&second) == handle);
        Assert.Equal(0L, second);
    }

    [Fact]
    public void StopTokenCopySharesTheStateAndCountsItself()
    {
        // The first int of the shared state is its reference count, starting at 1 for the token in
        // other.
        int* state = (int*)AllocateMemory2(8);
        *state = 1;
        long other = (long)state, self = 0, none = 0, reset = 99;
        // Copying stores the same state pointer in the target, raises the count from 1 to 2 and
        // returns the target.
        Assert.True(CopyStopToken((stop_token*)&self, (stop_token*)&other) == &self);
        Assert.Equal((long)state, self);
        Assert.Equal(2, *state);
        // Copying from an empty token writes zero into the target and leaves the count at 2.
        CopyStopToken((stop_token*)&reset, (stop_token*)&none);
        Assert.Equal(0L, reset);
        Assert.Equal(2, *state);
        delete(state);
    }

    [Fact]
    public void EachNativeExceptionGivesItsErrorCode()
    {
        // Several distinct exceptions share Err.Failed, and both the server and the central model
        // already-exists errors map to ModelAlreadyExists.
        var codes = new (Err actual, Err expected)[]
        {
            (GetRevitServerErrorCode(null), Err.Failed),
            (GetRevitServerCommunicationErrorCode(null), Err.RevitServerCommunication),
            (GetRevitServerLowDiskSpaceErrorCode(null), Err.RevitServerLowDiskSpace),
            (GetRevitServerUnauthorizedErrorCode(null), Err.RevitServerUnauthorized),
            (GetRevitServerUnauthenticatedErrorCode(null), Err.RevitServerUnauthenticatedUser),
            (GetRevitServerCollaborationErrorCode(null), Err.RevitServerCollaborationNotAvailable),
            (GetRevitServerModelExistsErrorCode(null), Err.ModelAlreadyExists),
            (GetRevitServerModelNameErrorCode(null), Err.ModelNameBreaksConvention),
            (GetCentralModelErrorCode(null), Err.Failed),
            (GetServerModelCorruptedErrorCode(null), Err.Failed),
            (GetCentralFileCommunicationErrorCode(null), Err.CentralFileCommunication),
            (GetCentralModelAccessDeniedErrorCode(null), Err.CentralModelAccessDenied),
            (GetCentralModelContentionErrorCode(null), Err.CentralModelContention),
            (GetCheckoutElementsTooLargeErrorCode(null), Err.CheckoutElementsRequestTooLarge),
            (GetCentralModelOverwrittenErrorCode(null), Err.CentralModelOverwritten),
            (GetCentralModelOldVersionErrorCode(null), Err.CentralModelIsOldVersion),
            (GetCentralModelMissingErrorCode(null), Err.CentralModelMissing),
            (GetCentralModelNewVersionErrorCode(null), Err.CentralModelHasNewVersion),
            (GetCentralModelAlreadyExistsErrorCode(null), Err.ModelAlreadyExists),
        };
        foreach (var (actual, expected) in codes) Assert.Equal(expected, actual);
    }

    /// <summary>
    /// Passes an 8-byte AllocateMemory2 block to release as the native exception of type T, then
    /// checks that the block was freed; the type name labels a failing assertion.
    /// </summary>
    static void Frees<T>(delegate*<T*, void> release) where T : unmanaged
    {
        void* exception = AllocateMemory2(8);
        release((T*)exception);
        Assert.False(IsLiveBlock(exception), typeof(T).Name);
    }

    [Fact]
    public void ThrowAndDestroyReleaseTheNativeException()
    {
        // Each call here returns normally and frees the exception block it was given.
        Frees<RevitServerNativeException>(&ThrowRevitServerError);
        Frees<RevitServerCommunicationNativeException>(&ThrowRevitServerCommunicationError);
        Frees<RevitServerInternalNativeException>(&ThrowRevitServerInternalError);
        Frees<RevitServerLowDiskSpaceNativeException>(&ThrowRevitServerLowDiskSpaceError);
        Frees<RevitServerUnauthorizedNativeException>(&ThrowRevitServerUnauthorizedError);
        Frees<RevitServerUnauthenticatedUserNativeException>(&ThrowRevitServerUnauthenticatedError);
        Frees<RevitServerCollaborationNotAvailableNativeException>(&ThrowRevitServerCollaborationError);
        Frees<RevitServerModelAlreadyExistsNativeException>(&ThrowRevitServerModelExistsError);
        Frees<RevitServerModelNameBreaksConventionNativeException>(&ThrowRevitServerModelNameError);
        Frees<CentralModelException>(&ThrowCentralModelError);
        Frees<ServerModelCorruptedException>(&ThrowServerModelCorruptedError);
        Frees<CentralFileCommunicationException>(&ThrowCentralFileCommunicationError);
        Frees<CentralModelAccessDeniedException>(&ThrowCentralModelAccessDeniedError);
        Frees<CentralModelIncompatibleRollbackException>(&ThrowCentralModelIncompatibleRollbackError);
        Frees<CentralModelIncompatibleException>(&ThrowCentralModelIncompatibleError);
        Frees<CentralModelIncompatibleRelinquishException>(&ThrowCentralModelIncompatibleRelinquishError);
        Frees<CentralModelVersionArchivedException>(&ThrowCentralModelVersionArchivedError);
        Frees<CentralModelVersionArchivedOnCheckoutElementsException>(&ThrowCentralModelArchivedElementsError);
        Frees<CentralModelVersionArchivedOnCheckoutWorksetsException>(&ThrowCentralModelArchivedWorksetsError);
        Frees<CheckoutElementsRequestTooLargeException>(&ThrowCheckoutElementsTooLargeError);
        Frees<CentralModelIncompatibleSTCWithoutSaveException>(&ThrowCentralModelIncompatibleSTCError);
        Frees<CentralModelIncompatibleOverwrittenException>(&ThrowCentralModelOverwrittenError);
        Frees<CentralModelIncompatibleMergeException>(&ThrowCentralModelIncompatibleMergeError);
        Frees<CentralModelIsOldVersionException>(&ThrowCentralModelOldVersionError);
        Frees<CentralModelMissingException>(&ThrowCentralModelMissingError);
        Frees<OutdatedDirectlyOpenedCentralException>(&ThrowOutdatedCentralError);
        Frees<CentralModelHasNewVersionException>(&ThrowCentralModelNewVersionError);
        Frees<CentralModelAlreadyExistsException>(&ThrowCentralModelAlreadyExistsError);
        Frees<InvalidExternalObjectException>(&DestroyInvalidExternalObjectException);
    }

    [Fact]
    public void IteratorsWalkANativeVector()
    {
        XYZUtils.XYZ* xyz = stackalloc XYZUtils.XYZ[3];
        // Only Y is set, to 10, 20 and 30, so the walk order is visible in the values read back.
        for (int i = 0; i < 3; i++) xyz[i].Y = 10 * (i + 1);
        XyzIterator it, last;
        // The end iterator points one past the third XYZ, and each advance moves a whole XYZ.
        SetXyzIteratorTarget(&it, xyz);
        SetXyzIteratorTarget(&last, xyz + 3);
        var seen = new List<double>();
        for (; !XyzIteratorEquals(&it, &last); AdvanceXyzIterator(&it)) seen.Add(DerefXyzIterator(&it)->Y);
        Assert.Equal(new double[] { 10, 20, 30 }, seen);
        long* slots = stackalloc long[] { 7, 8, 9 };
        PointerIterator p, end;
        // The same walk over 8-byte pointer slots, reading each slot's raw value.
        SetPointerIteratorTarget(&p, (ContextSlot*)slots);
        SetPointerIteratorTarget(&end, (ContextSlot*)(slots + 3));
        var values = new List<long>();
        for (; !PointerIteratorEquals(&p, &end); AdvancePointerIterator(&p)) values.Add(*(long*)DerefPointerIterator(&p));
        Assert.Equal(new long[] { 7, 8, 9 }, values);
    }

    [Fact]
    public void ElementCopiesMoveWholeElementsAndPointersSwap()
    {
        long* from = stackalloc long[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
        long* to = stackalloc long[9];
        // A count of 2 copies two 8-byte elements, so to[2] keeps its zero.
        CopyEightByteElements(to, from, 2, false);
        Assert.Equal(new long[] { 1, 2, 0 }, new Span<long>(to, 3).ToArray());
        // A count of 2 now copies two 24-byte elements, six longs, so to[6] stays zero.
        CopyTwentyFourByteElements(to, from, 2, false);
        Assert.Equal(new long[] { 1, 2, 3, 4, 5, 6, 0 }, new Span<long>(to, 7).ToArray());
        double x = 1, y = 2;
        double* px = &x, py = &y;
        // Only the two pointers are exchanged; x and y keep their values.
        SwapDoublePointers(&px, &py);
        Assert.True(px == &y && py == &x);
    }

    [Fact]
    public void ReleaseVectorStorageFreesAndEmptiesTheVector()
    {
        // The vector handle's first field is its storage pointer.
        long vector = (long)AllocateVectorBuffer(null, 2), none = 0;
        void* storage = (void*)vector;
        // Releasing frees the storage and zeroes the handle, and an already empty handle is left
        // at zero.
        ReleaseVectorStorage((VectorHandle*)&vector);
        Assert.Equal(0L, vector);
        Assert.False(IsLiveBlock(storage));
        ReleaseVectorStorage((VectorHandle*)&none);
        Assert.Equal(0L, none);
    }

    [Fact]
    public void ListHelpersWalkTheNodesAndFreeThem()
    {
        // A list: the head node, then the count; each node is next, prev, key, value.
        long head = (long)AllocateMemory2(32), first = (long)AllocateMemory2(32), second = (long)AllocateMemory2(32);
        *(long*)head = first; *(long*)first = second; *(long*)second = head;
        *(int*)(first + 16) = 3; *(int*)(second + 16) = 5;
        // The list handle is the head node followed by the count of 2.
        long* list = stackalloc long[] { head, 2 };
        ListElement* start = PeekListHead((ListHandle*)list);
        // Iteration starts at the head's next link and stops when it comes back around to the
        // head.
        long it = 0, end = (long)start;
        CopyListNodeLink((ListNodeLink*)start, (PointerSlot*)&it);
        var keys = new List<int>();
        while (IteratorNotEqual((IteratorBase*)&it, (IteratorSentinel*)&end))
        {
            // The key is the node's third field, at byte offset 16.
            keys.Add(*(int*)(it + 16));
            CopyListNodeLink((ListNodeLink*)it, (PointerSlot*)&it);
        }
        Assert.Equal(new[] { 3, 5 }, keys);
        DeallocateListNode(null, (ListElement*)first);
        DeallocateListNode(null, (ListElement*)second);
        long slot = 0;
        // The head is put into a slot so that ClearListHead can free it and zero the slot.
        AssignPointerSlot((PointerSlot*)&slot, (ListNodeBase*)head, null);
        ClearListHead((PointerSlot*)&slot);
        Assert.Equal(0L, slot);
        Assert.False(IsLiveBlock((void*)head) || IsLiveBlock((void*)first) || IsLiveBlock((void*)second));
    }

    [Fact]
    public void FormatNativeStringFillsEachPlaceholderInTurn()
    {
        long text = 0;
        fixed (char* format = "%s/%s (%s, %s)", a = "EPSG", b = "4326", c = "lat", d = "lon")
            FormatNativeString((AString*)&text, format, a, b, c, d);
        string value = null;
        ReadNativeString((AString*)&text, ref value);
        Assert.Equal("EPSG/4326 (lat, lon)", value);
        // text is the AString's first field, the buffer that FormatNativeString allocated.
        delete((void*)text);
    }
}
