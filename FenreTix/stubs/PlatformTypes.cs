// Stand-in declarations for the Windows, CRT, COM, DirectMusic, DirectShow, ATL and C++/CLI
// types the engine names. The engine only keeps pointers to them or reads them through byte
// offsets, so each is an opaque block; FILE*, HANDLE and COM pointers are small handles into
// managed tables (see Platform.cs and DirectMusic.cs).
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct _RTL_CRITICAL_SECTION { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _LARGE_INTEGER { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _ULARGE_INTEGER { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _GUID { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct _MMCKINFO { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct tagVARIANT { }
[StructLayout(LayoutKind.Sequential, Size = 72)] internal struct tagSTATSTG { }
[StructLayout(LayoutKind.Sequential, Size = 848)] internal struct _DMUS_OBJECTDESC { }
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct _DMUS_PMSG { }
internal struct FILE { }
internal struct HKEY__ { }
internal struct HWND__ { }
internal struct IUnknown { }
internal struct IStream { }
internal struct ISequentialStream { }
internal struct ISampleGrabberCB { }
internal struct IVideoWindow { }
internal struct IDirectMusicPerformance { }
internal struct IDirectMusicPerformance8 { }
internal struct IDirectMusicLoader { }
internal struct IDirectMusicLoader8 { }
internal struct IDirectMusicGetLoader { }
internal struct IDirectMusicObject { }
internal struct IDirectMusicSegment8 { }
internal struct IDirectMusicSegmentState8 { }
internal struct IDirectMusicCollection { }
internal struct IDirectMusicAudioPath { }
internal struct IDirectMusicPort { }
internal struct IDirectMusicTool { }
internal struct IDirectMusicTool8 { }
internal struct IDirectMusicGraph { }

// ATL wrappers: each a 4-byte handle.
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CAtlException { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CAtlReleaseManagedClassFactories { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CComBSTR { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CComVariant { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct CComCriticalSection { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CRegKey { }
namespace ATL { internal static class AtlNamespace { } }

// C++/CLI start-up (<CrtImplementationDetails>).
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct NativeHandle { }
internal enum __enative_startup_state { __uninitialized, __initializing, __initialized }
internal static class Startup
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct LanguageSupport { }
    internal class ThisModule { }
    internal static class Progress { internal enum State { NotStarted, Started, Finished } }
}
