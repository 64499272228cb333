// Stand-in for the native loader of the ISAPI filter DLL (outside code, Windows only).
// It loads nothing: LoadEx marks the filter as loaded, Unload marks it as unloaded.
public static class ISAPIFilterLoader
{
    private static bool m_loaded;

    public static void LoadEx()
    {
        m_loaded = true;
    }

    public static bool IsFilterLoaded()
    {
        return m_loaded;
    }

    public static void Unload()
    {
        m_loaded = false;
    }
}
