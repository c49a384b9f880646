using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

internal static unsafe partial class Module1
{
    internal static int AudioRefCount, SegmentCount, SectionCount, SegStateCount;

    /// <summary>
    /// The music time last read from a performance (RefreshMusicTime). Each thread keeps its own, so a reader
    /// sees the value its own RefreshMusicTime call stored.
    /// </summary>
    [ThreadStatic]
    internal static uint CurrentMusicTime;

    internal static DirectMusicPerformance ProgramPerformance(CProgram* a)
    {
        CAudio* audio = GetProgramAudio(a);
        return audio == null ? null : HandleObject<DirectMusicPerformance>(*(uint*)audio);
    }

    /// <summary>
    /// The program's music time now, from its performance.
    /// </summary>
    internal static int MusicTime(CProgram* a)
    {
        CAudio* audio = GetProgramAudio(a);
        return audio == null ? 0 : (int)GetAudioTickCount(audio);
    }

    // ---- CAudio ----
    /// <summary>
    /// Creates the performance (0) and the loader (4) and enables the audio (532).
    /// </summary>
    internal static void CreatePerformance(CAudio* a, uint dwLatency, uint dwPeriod)
    {
        *(uint*)a = NewHandle(new DirectMusicPerformance(dwLatency, dwPeriod));
        *(uint*)((byte*)a + 4) = NewHandle(new DirectMusicLoader());
        SetAudioEnabled(a, true);
    }

    internal static void RefreshMusicTime(CAudio* a)
    {
        DirectMusicPerformance performance = HandleObject<DirectMusicPerformance>(*(uint*)a);
        CurrentMusicTime = performance == null ? 0u : (uint)performance.GetTime();
    }

    internal static void RefreshMusicTime(uint a)
    {
        RefreshMusicTime((CAudio*)a);
    }

    /// <summary>
    /// CAudio destructor: the performance is closed down and the loader released.
    /// </summary>
    internal static void FinalizeAudio(CAudio* a)
    {
        (FreeHandle(*(uint*)a) as DirectMusicPerformance)?.CloseDown();
        FreeHandle(*(uint*)((byte*)a + 4));
        *(uint*)a = 0;
        *(uint*)((byte*)a + 4) = 0;
        SetAudioEnabled(a, false);
    }

    /// <summary>
    /// Opens a file of the program's folder through the program's loader.
    /// </summary>
    internal static uint LoadMediaObject(CProgram* a, string file)
    {
        CAudio* audio = GetProgramAudio(a);
        DirectMusicLoader loader = audio == null ? null : HandleObject<DirectMusicLoader>(*(uint*)((byte*)audio + 4));
        object loaded = loader?.LoadObjectFromFile(Path.Combine(AnsiString(GetProgramFolder(a)), file));
        return loaded == null ? 0u : NewHandle(loaded);
    }

    // ---- CMix and CSegmentTool ----
    internal static void CopyMix(CMix* d, CMix* s)
    {
        Buffer.MemoryCopy(s, d, 1056, 1056);
    }

    /// <summary>
    /// Every channel enabled, at full volume, unmuted, centred.
    /// </summary>
    static void InitMix(CMix* mix)
    {
        for (int channel = 0; channel < 16; channel++)
        {
            *((byte*)mix + 192 + channel) = 1;
            *(int*)((byte*)mix + 992 + channel * 4) = 64;
        }
    }

    internal static CSegmentTool* ConstructSegmentTool(CSegmentTool* t)
    {
        *(int*)((byte*)t + 8) = 1;
        InitMix((CMix*)((byte*)t + 28));
        ApplyMixToTool((uint)t, (CMix*)((byte*)t + 28));
        return t;
    }

    /// <summary>
    /// Applies a mix to the tool: the tool keeps a copy, and each channel's level (1088) is its
    /// volume, or silence (-9600) when it is disabled or muted.
    /// </summary>
    internal static void ApplyMixToTool(uint tool, CMix* pMix)
    {
        CMix* mix = (CMix*)((byte*)tool + 28);
        if (mix != pMix)
            CopyMix(mix, pMix);
        for (int channel = 0; channel < 16; channel++)
            *(int*)((byte*)tool + 1088 + channel * 4) = IsMixChannelEnabled(mix, channel) && !IsMixChannelMuted(mix, channel)
                ? (int)GetMixChannelVolume(mix, channel) : -9600;
    }

    // ---- CSegment ----
    internal static CSegment* ConstructSegment(CSegment* s)
    {
        InitMix(GetSegmentMix(s));
        return s;
    }

    /// <summary>
    /// Sets the segment's program, its loaded DirectMusic segment (whose length it takes) and its
    /// file name.
    /// </summary>
    internal static void InitSegment(CSegment* s, int program, int dmSegment, char* file)
    {
        *(int*)((byte*)s + 8) = program;
        // The segment holds a handle of its own to the loaded object, as an AddRef would.
        *(uint*)((byte*)s + 16) = dmSegment == 0 ? 0u : NewHandle(HandleObject<object>((uint)dmSegment));
        if (file != null && file != GetSegmentText(s))
            wcscpy_s(GetSegmentText(s), 260u, file);
        DirectMusicSegment segment = HandleObject<DirectMusicSegment>((uint)dmSegment);
        if (segment != null && segment.Length != 0)
            *(int*)((byte*)s + 876) = segment.Length;
    }

    /// <summary>
    /// Creates the segment's tool (1700) with the segment's volume and mix.
    /// </summary>
    internal static void CreateSegmentTool(CSegment* s)
    {
        CSegmentTool* tool = ConstructSegmentTool((CSegmentTool*)@new(1152u));
        SetSegmentToolSegment(tool, s);
        SetToolVolume(tool, *(int*)((byte*)s + 1680));
        ApplyMixToTool((uint)tool, GetSegmentMix(s));
        *(uint*)((byte*)s + 1700) = (uint)tool;
    }

    /// <summary>
    /// Unloads the DirectMusic segment (16).
    /// </summary>
    internal static void UnloadSegment(CSegment* s)
    {
        FreeHandle(*(uint*)((byte*)s + 16));
        *(int*)((byte*)s + 16) = 0;
        *(int*)((byte*)s + 2768) = 0;
    }

    /// <summary>
    /// Deletes every segment of the list with its tool.
    /// </summary>
    internal static void DeleteSegments(CSegmentList* l)
    {
        CSegment* s;
        while ((s = PopSegment(l)) != null)
        {
            UnloadSegment(s);
            delete(*(uint*)((byte*)s + 1700));
            delete(s);
        }
    }

    /// <summary>
    /// Unloads every segment of the list; the segments stay.
    /// </summary>
    internal static void UnloadSegmentList(CSegmentList* l)
    {
        for (CSegment* s = GetSegmentListHead(l); s != null; s = GetFirstSegment(s))
            UnloadSegment(s);
    }

    // ---- CRegion ----
    internal static CRegion* ConstructRegion(CRegion* r)
    {
        SegmentCount++;
        return r;
    }

    /// <summary>
    /// Loads the media of each segment not loaded yet: from the loader's items when a loader is
    /// given, else from the program's folder.
    /// </summary>
    internal static void LoadRegion(CRegion* r, CFileLoader* pLoader)
    {
        for (CSegment* s = GetSegmentListHead(GetRegionSegments(r)); s != null; s = GetFirstSegment(s))
        {
            if (*(int*)((byte*)s + 16) != 0)
                continue;
            string file = new string(GetSegmentText(s));
            uint handle;
            if (pLoader != null)
            {
                IntPtr name = Marshal.StringToHGlobalAnsi(file);
                CFileItem* item = FindFile(pLoader, (sbyte*)name);
                Marshal.FreeHGlobal(name);
                handle = item == null ? 0u : (uint)ParseFound(item);
            }
            else
            {
                handle = LoadMediaObject(GetSegmentProgram(s), file);
            }
            DirectMusicSegment segment = HandleObject<DirectMusicSegment>(handle);
            if (segment != null)
                segment.Length = *(int*)((byte*)s + 876);
            *(uint*)((byte*)s + 16) = handle;
            *(int*)((byte*)s + 2768) = handle != 0 ? 1 : 0;
        }
    }

    /// <summary>
    /// Parses a loader item: its bytes become a segment or, for a .dls name, a collection (84).
    /// </summary>
    internal static void _Parse(CFileItem* i)
    {
        string name = AnsiString((sbyte*)i + 20);
        object parsed = string.Equals(Path.GetExtension(name), ".dls", StringComparison.OrdinalIgnoreCase)
            ? new DirectMusicCollection { File = name } : (object)new DirectMusicSegment { File = name };
        *(uint*)((byte*)i + 84) = NewHandle(parsed);
    }

    // ---- CSection ----
    internal static CSection* NewSection()
    {
        CSection* s = (CSection*)@new(280u);
        ResetSection(s);
        SectionCount++;
        return s;
    }

    internal static CSection* ConstructSection(CSection* s)
    {
        CSection* copy = NewSection();
        SetSectionName(copy, GetSectionName(s));
        SetSectionLength(copy, GetSectionLength(s));
        SetSectionStart(copy, GetSectionStart(s));
        SetSectionVolume(copy, GetSectionCount(s));
        return copy;
    }

    // ---- CCollection ----
    internal static CCollection* ConstructCollection(CCollection* c, int program, int dmCollection, char* name, bool loaded)
    {
        *(int*)((byte*)c + 8) = program;
        *(uint*)((byte*)c + 12) = dmCollection == 0 ? 0u : NewHandle(HandleObject<object>((uint)dmCollection));
        wcscpy_s(GetCollectionNameBuffer(c), 260u, name);
        *((byte*)c + 1410) = (byte)(loaded ? 1 : 0);
        return c;
    }

    /// <summary>
    /// Downloads the collection to its program's performance.
    /// </summary>
    internal static void DownloadCollection(CCollection* c)
    {
        DirectMusicCollection collection = HandleObject<DirectMusicCollection>(*(uint*)((byte*)c + 12));
        DirectMusicPerformance performance = ProgramPerformance((CProgram*)*(uint*)((byte*)c + 8));
        if (collection == null || performance == null)
            return;
        performance.Download(collection);
        SetCollectionUsed(c, true);
    }

    /// <summary>
    /// Downloads the collection again.
    /// </summary>
    internal static void RefreshCollection(CCollection* c)
    {
        DirectMusicCollection collection = HandleObject<DirectMusicCollection>(*(uint*)((byte*)c + 12));
        if (collection != null)
            ProgramPerformance((CProgram*)*(uint*)((byte*)c + 8))?.Unload(collection);
        DownloadCollection(c);
    }

    /// <summary>
    /// CCollection destructor: unloaded from the performance and released.
    /// </summary>
    internal static void DestroyCollection(CCollection* c)
    {
        DirectMusicCollection collection = HandleObject<DirectMusicCollection>(*(uint*)((byte*)c + 12));
        if (collection != null && *((byte*)c + 1409) != 0)
            ProgramPerformance((CProgram*)*(uint*)((byte*)c + 8))?.Unload(collection);
        FreeHandle(*(uint*)((byte*)c + 12));
        *(int*)((byte*)c + 12) = 0;
        SetCollectionUsed(c, false);
    }

    internal static void ClearCollections(CCollectionList* l)
    {
        CCollection* c;
        while ((c = RemoveFirstCollection(l)) != null)
            DeleteCollection(c, 1u);
    }
}
