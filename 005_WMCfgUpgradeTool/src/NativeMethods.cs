/*
 * Declares the two Kernel32 console calls that Program uses to attach to the parent's console or
 * open a new one.
 */
using System;
using System.Runtime.InteropServices;

namespace WMCfgUpgradeTool
{
    internal static class NativeMethods
    {
        [DllImport("Kernel32.dll")]
        internal static extern bool AttachConsole(UInt32 dwProcessId);
        
        [DllImport("Kernel32.dll")]
        internal static extern bool AllocConsole();
    }
}
