/*
 * Eight-byte opaque value type holding a native type id; its destruction hook passes the storage
 * to Module1.ResetTypeId to clear it.
 */
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.Exceptions;
using Autodesk.Revit.Proxy.Exceptions.Contexts;
using System.Runtime.CompilerServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal unsafe struct ForgeTypeId
{
    private long m_storage;

    [SpecialName]
    public static void DestroyNative(ForgeTypeId* typeId)
    {
        Module1.ResetTypeId(typeId);
    }
}
