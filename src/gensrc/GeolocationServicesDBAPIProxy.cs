/*
 * Declares eight- and sixty-four-byte opaque value types. Their special copy, construct and
 * destroy hooks forward to Module1 handle and list-handle helpers. Managed code never reads the
 * storage fields; each hook only casts the raw pointer to the type the helper expects.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.Exceptions;
using Autodesk.Revit.Proxy.Exceptions.Contexts;
using Autodesk.Revit.Proxy;

namespace APIUnmanagedBoxes
{
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct NativeBlock8
	{
		private long m_storage;

		[SpecialName]
		public unsafe static void AssignFrom(NativeBlock8* target, NativeBlock8* source)
		{
			// A null target is skipped; the source pointer is not checked here.
			if (target != null) Module1.CopyGcHandle((NativeGcHandle*)target, (NativeGcHandle*)source);
		}

		[SpecialName]
		public unsafe static void DestroyNative(NativeBlock8* target)
		{
			Module1.FreeGcHandle((NativeGcHandle*)target);
		}

	}
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct NativeHandle8
{
	private long m_storage;

	[SpecialName]
	public unsafe static void ConstructFrom(NativeHandle8* target, NativeHandle8* source)
	{
		if (target != null)
		{
			*(long*)target = 0L;
			Module1.AssignGCHandle((NativeRef8*)target, (NativeRef8*)source);
		}
	}
}

namespace std
{
	[NativeCppClass]
	[UnsafeValueType]
	[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct NativeBlock64
	{
		private long m_storage;

		[SpecialName]
		public unsafe static void DestroyNative(NativeBlock64* target)
		{
			Module1.ReleaseNativeListHandle((NativeListHandle*)target);
		}
	}
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct NativeRef8
{
	private long m_storage;

	[SpecialName]
	public unsafe static void DestroyNative(NativeRef8* target)
	{
		// Forwards the raw pointer to Module1.FreeGCHandle unchanged; no null check is made here.
		Module1.FreeGCHandle(target);
	}
}
