// Stand-ins for the native ISAPI filter's header types that ISAPITranslator names: the per-session
// filter context (held only as a pointer) and the filter's result codes.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct _WPX_FILTER_CONTEXT
{
    public int unused;
}

public enum WPX_FILTER_NOTIFICATIONS
{
    RT_FILTER_ALL_NOTIFICATIONS_HANDLED = 1,
    RT_FILTER_ERROR = 2,
    RT_END_OF_REQUEST_NOTIFICATION = 3
}
