using System;
using System.IO;

/// <summary>
/// Video and freestyle media. A song's video (its file at 1884, size 4404/4408) plays in a
/// DirectShow graph whose window is at 4400; a freestyle song's imported media (its file at 2144)
/// is a video graph (3792) or an audio segment state on the performance (3256).
/// </summary>
internal static unsafe partial class Module1
{
    static readonly string[] s_videoExtensions = { ".avi", ".qt", ".mov", ".mpg", ".mpeg", ".m4v", ".m1v", ".wmv", ".mp4" };
    static readonly string[] s_compressedAudioExtensions = { ".mp3", ".m4a", ".wma" };

    internal static DirectShowVideo ProgramVideo(CProgram* a)
    {
        return HandleObject<DirectShowVideo>(*(uint*)((byte*)a + 4400)) ?? HandleObject<DirectShowVideo>(*(uint*)((byte*)a + 3792));
    }

    internal static void ActivateVideo(CProgram* a)
    {
        if (HasVideo(a) && *(uint*)((byte*)a + 4400) == 0 && File.Exists(AnsiString((sbyte*)a + 1884)))
            *(uint*)((byte*)a + 4400) = NewHandle(new DirectShowVideo { File = AnsiString((sbyte*)a + 1884) });
        DirectShowVideo video = ProgramVideo(a);
        if (video != null)
            video.Running = true;
    }

    internal static void DeactivateVideo(CProgram* a)
    {
        DirectShowVideo video = HandleObject<DirectShowVideo>(*(uint*)((byte*)a + 3792));
        if (video != null)
            video.Running = false;
        FreeHandle(*(uint*)((byte*)a + 4400));
        *(uint*)((byte*)a + 4400) = 0;
    }

    /// <summary>
    /// Puts the video back in its window at the window's size.
    /// </summary>
    internal static void RefreshVideo(CProgram* a)
    {
        DirectShowVideo video = ProgramVideo(a);
        video?.SetWindowPosition(0, 0, video.Width, video.Height);
    }

    internal static bool VideoPlaying(CProgram* a)
    {
        DirectShowVideo video = ProgramVideo(a);
        return video != null && video.Running;
    }

    /// <summary>
    /// The freestyle song takes a media file: a video plays in its own graph, audio as a segment
    /// from now. A file that is not there, or that the song's loader can't open, is refused.
    /// </summary>
    internal static bool ImportFreestyleMedia(CProgram* a, sbyte* pMediaPath, sbyte* pBaseName)
    {
        string media = AnsiString(pMediaPath);
        if (!File.Exists(media))
            return false;
        RemoveFreestyleMedia(a);
        SetAnsi((sbyte*)a + 2144, Path.GetFullPath(media));
        return LoadFreestyleMedia(a);
    }

    /// <summary>
    /// Loads the freestyle media the song holds; false when it holds none, the file is gone or it
    /// is not media. Compressed audio (mp3, m4a, wma) plays as it is; other audio goes through
    /// the song's loader, as beam segments do.
    /// </summary>
    internal static bool LoadFreestyleMedia(CProgram* a)
    {
        string media = AnsiString((sbyte*)a + 2144);
        if (media.Length == 0 || !File.Exists(media))
            return false;
        string extension = Path.GetExtension(media).ToLowerInvariant();
        if (Array.IndexOf(s_videoExtensions, extension) >= 0)
        {
            if (*(uint*)((byte*)a + 3792) == 0)
                *(uint*)((byte*)a + 3792) = NewHandle(new DirectShowVideo { File = media, Running = *((byte*)a + 1121) != 0 });
            return true;
        }
        DirectMusicPerformance performance = ProgramPerformance(a);
        if (performance == null)
            return false;
        if (*(uint*)((byte*)a + 3256) == 0)
        {
            DirectMusicSegment segment = Array.IndexOf(s_compressedAudioExtensions, extension) >= 0
                ? new DirectMusicSegment { File = media } : FreeHandle(LoadMediaObject(a, media)) as DirectMusicSegment;
            if (segment == null)
                return false;
            int now = performance.GetTime();
            *(uint*)((byte*)a + 3256) = NewHandle(performance.PlaySegment(segment, now, int.MaxValue - now, 0));
        }
        return true;
    }

    /// <summary>
    /// Takes the freestyle media away; returns 0.
    /// </summary>
    internal static uint RemoveFreestyleMedia(CProgram* a)
    {
        DirectMusicPerformance performance = ProgramPerformance(a);
        DirectMusicSegmentState state = HandleObject<DirectMusicSegmentState>(*(uint*)((byte*)a + 3256));
        if (performance != null && state != null)
            performance.Stop(state, performance.GetTime());
        FreeHandle(*(uint*)((byte*)a + 3256));
        FreeHandle(*(uint*)((byte*)a + 3792));
        *(uint*)((byte*)a + 3256) = 0;
        *(uint*)((byte*)a + 3792) = 0;
        *((sbyte*)a + 2144) = 0;
        return 0;
    }
}
