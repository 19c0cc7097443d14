/*
 * Plain structs mirroring native Windows structures; C# structs default to sequential layout, so
 * the declared field order is the memory order native code expects.
 */
using System;

namespace Playnite.Native
{
    public struct MINMAXINFO
    {
        public POINT ptReserved;
        public POINT ptMaxSize;
        public POINT ptMaxPosition;
        public POINT ptMinTrackSize;
        public POINT ptMaxTrackSize;
    }

    /// <summary>
    /// Point with 32-bit signed coordinates, as MINMAXINFO uses it.
    /// </summary>
    public struct POINT
    {
        public int x;
        public int y;
    }

    public struct POINTL
    {
        public int x;
        public int y;
    }

    /// <summary>
    /// Handle fields are pointer-sized IntPtr, so this struct's size differs between 32-bit and
    /// 64-bit processes.
    /// </summary>
    public struct PROCESS_INFORMATION
    {
        public IntPtr hProcess;
        public IntPtr hThread;
        public int dwProcessId;
        public int dwThreadId;
    }

    public struct SECURITY_ATTRIBUTES
    {
        public int nLength;
        public IntPtr lpSecurityDescriptor;
        public int bInheritHandle;
    }

    public struct SIZE
    {
        public int cx;
        public int cy;
    }

}
