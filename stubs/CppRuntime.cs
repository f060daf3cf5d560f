// Stand-in for the Microsoft C++ runtime, STL, Win32, COM, ATL and MFC calls that the module makes:
// critical sections, BSTRs and VARIANTs, the MFC exceptions, the module's exit handlers and string
// manager, exception holders, atomics, and the STL's list nodes and iterators.
using System;
using System.Runtime.InteropServices;
using System.Threading;

internal unsafe partial class Module1
{
    // A critical section holds a handle to the monitor that stands for it.
    internal static int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* section, uint spinCount, uint flags)
    {
        *(IntPtr*)section = GCHandle.ToIntPtr(GCHandle.Alloc(new object()));
        return 1;
    }

    internal static void EnterCriticalSection(_RTL_CRITICAL_SECTION* section) => Monitor.Enter(GCHandle.FromIntPtr(*(IntPtr*)section).Target);

    internal static void LeaveCriticalSection(_RTL_CRITICAL_SECTION* section) => Monitor.Exit(GCHandle.FromIntPtr(*(IntPtr*)section).Target);

    internal static void DeleteCriticalSection(_RTL_CRITICAL_SECTION* section)
    {
        GCHandle.FromIntPtr(*(IntPtr*)section).Free();
        *(IntPtr*)section = IntPtr.Zero;
    }

    internal static uint GetLastError() => (uint)Marshal.GetLastPInvokeError();

    // A BSTR is preceded by its length in bytes.
    internal static uint SysStringByteLen(ulong bstr) => *(uint*)(bstr - 4);

    internal static char* SysAllocStringByteLen(long source, uint length)
    {
        byte* block = (byte*)AllocateMemory2(length + 6UL);
        *(uint*)block = length;
        if (source != 0L) Buffer.MemoryCopy((void*)source, block + 4, length, length);
        return (char*)(block + 4);
    }

    /// <summary>
    /// Copies bytes only; Win32 VariantCopy also clears the target, duplicates BSTRs and adds
    /// interface references.
    /// </summary>
    internal static int VariantCopy(tagVARIANT* target, tagVARIANT* source)
    {
        *target = *source;
        return 0;
    }

    internal static void AfxThrowMemoryException() => throw new OutOfMemoryException();

    internal static void AfxThrowOleException(int hr) => throw new COMException("OLE error", hr);

    internal static int _atexit_m(delegate*<void> function)
    {
        CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler((source, arguments) => function());
        return 0;
    }

    // The module's string manager: set up by its static initializer, torn down at exit.
    internal static ATL.CAtlStringMgr* s_stringManager;

    internal static void UpdateStringManager()
    {
        if (s_stringManager == null) s_stringManager = (ATL.CAtlStringMgr*)AllocateMemory2((ulong)sizeof(ATL.CAtlStringMgr));
    }

    internal static void ExitHandler()
    {
        delete(s_stringManager);
        s_stringManager = null;
    }

    internal static void __ExceptionPtrDestroy(void* exceptionPtr) => *(long*)exceptionPtr = 0L;

    internal static void DestroyExceptionHolder(ATL.ExceptionHolder* holder)
    {
        delete(*(void**)holder);
        *(long*)holder = 0L;
    }

    /// <summary>
    /// The order is ignored, as Interlocked.Add is a full fence; unlike std::atomic fetch_add, no
    /// old value is returned.
    /// </summary>
    internal static void AtomicFetchAdd(std.AtomicFlag* counter, int value, std.memory_order order) => Interlocked.Add(ref *(int*)counter, value);

    // The pointer a fancy pointer or iterator stands for.
    internal static sbyte* AllocateNarrowBuffer(sbyte* p) => p;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ListIteratorEquals(CoordinateSystems.IteratorBase* left, CoordinateSystems.IteratorSentinel* right) => *(long*)left == *(long*)right;

    internal static void FreeListNode(std.ListElement* node) => delete(node);

    internal static void FreeListNodeSlot(std.ListNode* slot)
    {
        delete(*(void**)slot);
        *(long*)slot = 0L;
    }

    // Elements without a destructor: nothing to destroy.
    internal static void DestroyRange(long first) { }
    internal static void DestroyRange(std.ListNodeLink* first) { }
}
