/* Stand-in for the two kernel32 console functions that WMCfgUpgradeTool calls at its start
 * (AttachConsole, AllocConsole). On Linux the process already has its terminal, so both succeed.
 * Mono loads it in place of Kernel32.dll through the dllmap in WMCfgUpgradeTool.exe.config. */
int AttachConsole(unsigned int dwProcessId)
{
    return 1;
}

int AllocConsole(void)
{
    return 1;
}
