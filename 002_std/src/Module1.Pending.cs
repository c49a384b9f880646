using System;

internal static unsafe partial class Module1
{

    internal static void StopRecording(CProgram* p) { throw new NotImplementedException(); } // issue 6
    internal static void DoRecord(CProgram* p) { throw new NotImplementedException(); } // issue 6
    internal static void StartAutoSavePlayback(CProgram* p, sbyte* path) { throw new NotImplementedException(); } // issue 6
    internal static void StopPlayback(CProgram* p) { throw new NotImplementedException(); } // issue 6
    internal static void ActivateVideo(CProgram* p) { throw new NotImplementedException(); } // issue 7
    internal static void DeactivateVideo(CProgram* p) { throw new NotImplementedException(); } // issue 7
    internal static void RefreshVideo(CProgram* p) { throw new NotImplementedException(); } // issue 7
    internal static bool VideoPlaying(CProgram* p) { throw new NotImplementedException(); } // issue 7
    internal static bool ImportFreestyleMedia(CProgram* p, sbyte* media, sbyte* name) { throw new NotImplementedException(); } // issue 7
    internal static bool LoadFreestyleMedia(CProgram* p) { throw new NotImplementedException(); } // issue 7
}
