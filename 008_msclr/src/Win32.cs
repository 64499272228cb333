/*
 * Declares opaque placeholder value types for native Windows, runtime-hosting and C runtime types.
 * Each struct's StructLayout Size sets how many bytes it occupies, while its single field only
 * gives the struct a body, and NativeCppClass marks it as a native C++ type.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security.Policy;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HDC__
{
    int unused;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HINSTANCE__
{
    int unused;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HWND__
{
    int unused;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ICLRRuntimeHost
{
    long unused;
}


[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ICorRuntimeHost
{
    long unused;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IUnknown
{
    long unused;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct _EXCEPTION_POINTERS
{
    long unused;
}

/// <summary>
/// Size, not the field, fixes the layout: one int is declared but the struct spans 16 bytes, the
/// size of a GUID.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[UnsafeValueType]
[NativeCppClass]
internal struct _GUID
{
    int unused;
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct _SECURITY_ATTRIBUTES
{
    long unused;
}

[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
internal struct _TP_CALLBACK_ENVIRON_V1
{
    long unused;
}

[StructLayout(LayoutKind.Sequential, Size = 72)]
[NativeCppClass]
internal struct _TP_CALLBACK_ENVIRON_V3
{
    long unused;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[UnsafeValueType]
[NativeCppClass]
internal struct __s_GUID
{
    int unused;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct _ldiv_t
{
    int unused;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[UnsafeValueType]
[NativeCppClass]
internal struct _lldiv_t
{
    long unused;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct s
{
    long unused;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct localeinfo_struct
{
    long unused;
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
internal struct tagMSG
{
    long unused;
}
