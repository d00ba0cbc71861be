/*
 * Declares internal delegate types for Remote handlers, named by argument shape: window handles
 * with numbers, strings, ints, longs, a sync call carrying a syncMeldevoType and a tagging call.
 * None of them returns a value.
 */
using System;
using lbxutl32.Db;
using lbxutl32.Db.SyncObjects;
namespace lbxutl32.Remote
{
    internal delegate void E_DLG1(IntPtr va1, long va2, long va3, bool va4);
    /// <summary>
    /// long and Int64 are one 64-bit type in C#, so the two spellings used across these delegates
    /// mean the same thing.
    /// </summary>
    internal delegate void E_DLG2(IntPtr va1, long va2, long va3);
    internal delegate void E_SYNC(IntPtr va1, IntPtr v2, Int64 va3, Int64 va4, string va5, syncMeldevoType va6);
    internal delegate void E_VARG(Object[] va);
    internal delegate void E_BOOL1(bool va1);
    internal delegate void E_STR1(string va1);
    internal delegate void E_STR2(string va1, string va2);
    internal delegate void E_STR3(Int64 va1, string va2, string va3);
    internal delegate void E_INT1(int va1);
    internal delegate void E_INT2(int va1, int va2);
    internal delegate void E_LONG1(Int64 va1);
    internal delegate void E_LONG2(Int64 va1, Int64 va2);
    internal delegate void E_INT3(Int32 va1, Int32 va2, SysCtrlType va3);
    internal delegate void E_LONG3(Int64 va1, Int64 va2, string va3, string va4);
    internal delegate void E_TAG1(Int64 ObjectID, Int64 ItemID, Int64[] WorkspaceIDs, Int32 LinkTypeId, bool fTag);

}
