using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

/// <summary>
/// The program (a song): loading its .hb file, installing and activating it, its sections on the
/// music clock, tempo, pause and seek. Song positions are music time from the song's origin
/// (1148): the first section starts at 0 and the song ends at 1156. A measure is 4 beats.
/// </summary>
internal static unsafe partial class Module1
{
    internal const int MeasureTicks = 4 * DirectMusicPerformance.PPQ;

    static string Attribute(XmlElement e, string name, string fallback = "")
    {
        return e.HasAttribute(name) ? e.GetAttribute(name) : fallback;
    }

    static int IntAttribute(XmlElement e, string name, int fallback)
    {
        return int.TryParse(e.GetAttribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : fallback;
    }

    static void SetAnsi(sbyte* destination, string text)
    {
        IntPtr ansi = Marshal.StringToHGlobalAnsi(text);
        strncpy_s(destination, 260u, (sbyte*)ansi, 259u);
        Marshal.FreeHGlobal(ansi);
    }

    /// <summary>
    /// A segment's length in music time: EndTime, or the length of its WAV at the song's tempo
    /// when EndTime is missing or "1".
    /// </summary>
    static int SegmentLength(CProgram* a, XmlElement segment, string file)
    {
        string endTime = Attribute(segment, "EndTime", "1");
        if (endTime != "1")
            return int.TryParse(endTime, NumberStyles.Integer, CultureInfo.InvariantCulture, out int ticks) ? ticks : 0;
        double seconds = GetDuration(s_GlobalObj, Path.Combine(AnsiString(GetProgramFolder(a)), file));
        float bpm = *(float*)((byte*)a + 2672);
        return (int)Math.Round(seconds * DirectMusicPerformance.PPQ * (bpm != 0f ? bpm : 120f) / 60.0);
    }

    /// <summary>
    /// Reads the song's .hb file (README: song files) into the program's own objects: name,
    /// folder, audio path, tempo, notes, video, freestyle, sections, DLS collections and the beams
    /// with their regions and segments. A file without a Program name, or with a beam outside the
    /// 3 x 9 positions, is refused.
    /// </summary>
    internal static bool LoadProgram(CProgram* a, sbyte* pszFullName, sbyte* pszRelName)
    {
        string fullName = AnsiString(pszFullName);
        var document = new XmlDocument();
        try
        {
            document.Load(fullName);
        }
        catch (Exception ex) when (ex is IOException || ex is XmlException || ex is UnauthorizedAccessException)
        {
            return false;
        }
        XmlElement root = document.DocumentElement;
        if (root == null || root.Name != "Program" || Attribute(root, "Name") == string.Empty)
            return false;
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        try
        {
            SetAnsi(GetProgramName(a), Attribute(root, "Name"));
            SetAnsi(GetProgramFolder(a), Path.GetDirectoryName(Path.GetFullPath(fullName)) + Path.DirectorySeparatorChar);
            fixed (char* audioPath = Attribute(root, "AudioPath"))
                SetProgramPath(a, audioPath);
            if (float.TryParse(root.GetAttribute("NominalBPM"), NumberStyles.Float, CultureInfo.InvariantCulture, out float bpm))
            {
                *(float*)((byte*)a + 2672) = Math.Min(Math.Max(bpm, 20f), 999f);
                *((byte*)a + 2676) = 1;
            }
            if (root["Notes"] != null)
            {
                IntPtr notes = Marshal.StringToHGlobalAnsi(root["Notes"].InnerText.Trim());
                SetNotes(a, (sbyte*)notes);
                Marshal.FreeHGlobal(notes);
            }
            if (Attribute(root, "VideoFile") != string.Empty)
            {
                SetAnsi((sbyte*)a + 1884, Path.Combine(AnsiString(GetProgramFolder(a)), Attribute(root, "VideoFile")));
                *((byte*)a + 3861) = 1;
                *(int*)((byte*)a + 4404) = IntAttribute(root, "VideoWidth", 640);
                *(int*)((byte*)a + 4408) = IntAttribute(root, "VideoHeight", 480);
            }
            *((byte*)a + 3252) = (byte)(Attribute(root, "Freestyle") == "1" ? 1 : 0);

            foreach (XmlElement e in root.SelectNodes("Sections/Section"))
            {
                CSection* section = NewSection();
                SetAnsi(GetSectionName(section), Attribute(e, "Name"));
                SetSectionLength(section, IntAttribute(e, "Length", 12288));
                AppendSection(GetSectionList(a), section);
            }
            if (GetFirstSection(GetSectionList(a)) == null)
                AppendSection(GetSectionList(a), NewSection());
            ComputeSectionOffsets(GetSectionList(a));

            foreach (XmlElement e in root.SelectNodes("DLSList/DLS"))
            {
                string file = Attribute(e, "File");
                uint handle = LoadMediaObject(a, file);
                CCollection* collection;
                fixed (char* name = file)
                    collection = ConstructCollection((CCollection*)@new(1416u), (int)a, (int)handle, name, handle != 0);
                FreeHandle(handle);
                AppendCollection(GetCollectionList(a), collection);
            }

            int index = 0;
            foreach (XmlElement e in root.SelectNodes("Beams/Beam"))
            {
                int unit = IntAttribute(e, "Unit", -1), position = IntAttribute(e, "Position", -1);
                if ((uint)unit >= 3u || (uint)position >= 9u || index >= 32)
                    return false;
                CBeam* beam = ConstructBeam((CBeam*)@new(1304u));
                AppendBeam(GetProgramBeams(a), beam);
                SetAnsi(GetBeamName(beam), Attribute(e, "Name"));
                SetAnsi(GetBeamTitle(beam), Attribute(e, "Description"));
                SetBeamProgram(beam, a);
                SetBeamX(beam, 1u << index++);
                *(int*)((byte*)beam + 732) = IntAttribute(e, "Mode", 2);
                *(int*)((byte*)beam + 748) = IntAttribute(e, "Type", 0);
                int slot = (unit * 9 + position) * 4;
                *(int*)((byte*)a + 1180 + slot) |= (int)GetBeamState(beam);
                *(int*)((byte*)a + 1288 + slot) = IntAttribute(e, "Volume", 0);
                foreach (XmlElement r in e.SelectNodes("Regions/Region"))
                {
                    CRegion* region = ConstructRegion((CRegion*)@new(812u));
                    SetAnsi(GetRegionName(region), Attribute(r, "Name"));
                    AppendRegion(GetBeamRegions(beam), region);
                    foreach (XmlElement s in r.SelectNodes("Segments/Segment"))
                    {
                        string file = Attribute(s, "File");
                        CSegment* segment = ConstructSegment((CSegment*)@new(2776u));
                        fixed (char* name = file)
                            InitSegment(segment, (int)a, 0, name);
                        SetSegmentBeam(segment, beam);
                        *(int*)((byte*)segment + 876) = SegmentLength(a, s, file);
                        int channel = 0;
                        foreach (XmlElement c in s.SelectNodes("Mix/Channel"))
                            if (channel < 16)
                                SetAnsi40(GetMixChannelNameBuffer(GetSegmentMix(segment), channel++), Attribute(c, "DLS"));
                        AppendSegment(GetRegionSegments(region), segment);
                    }
                }
            }
        }
        finally
        {
            LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        }
        UpdateBeamOffsets(a);
        UpdateEndTime(a);
        return true;
    }

    static void SetAnsi40(sbyte* destination, string text)
    {
        IntPtr ansi = Marshal.StringToHGlobalAnsi(text);
        CopyName((Native.NameBuffer*)destination, (sbyte*)ansi);
        Marshal.FreeHGlobal(ansi);
    }

    /// <summary>
    /// Installs the program in its performance (EnsureEngine: collections downloaded, beams'
    /// segments loaded) and starts the performance's notifications at the song's tempo.
    /// </summary>
    internal static bool InstallProgram(CProgram* a)
    {
        bool installed = EnsureEngine(a);
        DirectMusicPerformance performance = ProgramPerformance(a);
        if (performance != null)
        {
            IntPtr program = (IntPtr)a;
            PlayTempo(a, *(float*)((byte*)a + 2672));
            performance.MasterVolume = *(int*)((byte*)a + 2684);
            performance.Notify = () => ServiceProgram((CProgram*)program);
            performance.Start();
        }
        return installed;
    }

    /// <summary>
    /// Stops the beams, unloads the segments and collections and ends the notifications.
    /// </summary>
    internal static bool UninstallProgram(CProgram* a)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        if (*((byte*)a + 2689) != 0)
        {
            DirectMusicPerformance performance = ProgramPerformance(a);
            if (performance != null)
                performance.Notify = null;
            for (CBeam* b = GetBeamListHead(GetProgramBeams(a)); b != null; b = GetBeamNext(b))
            {
                StopPlayback(b);
                SetSegmentState(b, 0);
                UnloadFlaggedRegionSegments(GetBeamRegions(b));
            }
            for (CCollection* c = FirstCollection(GetCollectionList(a)); c != null; c = NextCollection(c))
            {
                DirectMusicCollection collection = HandleObject<DirectMusicCollection>(*(uint*)((byte*)c + 12));
                if (collection != null)
                    performance?.Unload(collection);
                SetCollectionUsed(c, false);
            }
            *((byte*)a + 2689) = 0;
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        return true;
    }

    /// <summary>
    /// The program becomes the one that plays: its first section starts now.
    /// </summary>
    internal static void ActivateProgram(CProgram* a, bool bActivateVideo)
    {
        *((byte*)a + 1121) = 1;
        *((byte*)a + 1162) = 0;
        if (*(int*)((byte*)a + 4424) == RecordDisabled)
            *(int*)((byte*)a + 4424) = RecordReady;
        CSection* first = GetFirstSection(GetSectionList(a));
        if (first != null)
            PlaySection(a, MusicTime(a), (int)GetSectionName(first));
        if (bActivateVideo)
            ActivateVideo(a);
    }

    internal static void DeactivateProgram(CProgram* a, bool bDeactivateVideo)
    {
        StopSong(a, 0);
        *((byte*)a + 1121) = 0;
        if (bDeactivateVideo)
            DeactivateVideo(a);
    }

    /// <summary>
    /// A section runs and the song has not reached its end.
    /// </summary>
    internal static bool IsProgramPlaying(CProgram* a)
    {
        return *((byte*)a + 1160) != 0 && MusicTime(a) - *(int*)((byte*)a + 1148) < *(int*)((byte*)a + 1156);
    }

    /// <summary>
    /// The performance's notification: the song moves on to its next section when the clock
    /// passes the current one (or an advance is due, 1152); past the last section the song-over
    /// flag (1162) is raised and, unless in jukebox mode, the song starts again. Running beams
    /// whose pass has ended play on as their modes say.
    /// </summary>
    static void ServiceProgram(CProgram* a)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        int now = MusicTime(a);
        if (*((byte*)a + 2689) != 0 && *((byte*)a + 1160) != 0)
        {
            int origin = *(int*)((byte*)a + 1148);
            CSection* section = GetProgramSection(a);
            int end = section == null ? 0 : GetSectionStart(section) + GetSectionLength(section);
            int advance = *(int*)((byte*)a + 1152);
            if (advance != 0 && now - origin >= advance)
                end = advance;
            if (section != null && now - origin >= end)
            {
                *(int*)((byte*)a + 1152) = 0;
                CSection* next = GetNextSection(section);
                if (next != null)
                {
                    QueueSection(a, origin + end, (int)GetSectionName(next));
                    RestartBeamsAfterSectionChange(a);
                }
                else if (*((byte*)a + 1161) != 0)
                {
                    StopSection(a, origin + end);
                    *((byte*)a + 1162) = 1;
                }
                else
                {
                    QueueSection(a, origin + end, (int)GetSectionName(GetFirstSection(GetSectionList(a))));
                    RestartBeamsAfterSectionChange(a);
                    *((byte*)a + 1162) = 1;
                }
            }
        }
        if (*((byte*)a + 2689) != 0)
            for (CBeam* b = GetBeamListHead(GetProgramBeams(a)); b != null; b = GetBeamNext(b))
                ServiceBeam(b, now);
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
    }

    /// <summary>
    /// The advance beam: at the next measure the song moves on to its next section.
    /// </summary>
    static void AdvanceSection(CProgram* a)
    {
        if (*((byte*)a + 1160) == 0)
            return;
        int position = MusicTime(a) - *(int*)((byte*)a + 1148);
        *(int*)((byte*)a + 1152) = (position / MeasureTicks + 1) * MeasureTicks;
    }

    /// <summary>
    /// Stops the current section at mt: the beams' segment states end there, and the beams that
    /// ran keep that (57) for the section that starts again.
    /// </summary>
    internal static void StopSection(CProgram* a, int mt)
    {
        *((byte*)a + 1160) = 0;
        EndBeams(a, mt);
        for (CBeam* b = GetBeamListHead(GetProgramBeams(a)); b != null; b = GetBeamNext(b))
        {
            if (IsBeamActive(b))
                SaveBeamState(b);
            *((byte*)b + 56) = 0;
        }
    }

    /// <summary>
    /// After a section change the beams that ran before a stop run again, and the beams that
    /// follow sections play the new section from its start.
    /// </summary>
    internal static void RestartBeamsAfterSectionChange(CProgram* a)
    {
        for (CBeam* b = GetBeamListHead(GetProgramBeams(a)); b != null; b = GetBeamNext(b))
            if (IsBeamSaved(b))
                RestoreBeamState(b);
        ResetBeams(a, *(int*)((byte*)a + 1144));
    }

    /// <summary>
    /// Stops the song at mt (0: now) and every beam with it.
    /// </summary>
    internal static void StopSong(CProgram* a, int mt)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        StopSection(a, mt != 0 ? mt : MusicTime(a));
        for (CBeam* b = GetBeamListHead(GetProgramBeams(a)); b != null; b = GetBeamNext(b))
        {
            StopPlayback(b);
            *((byte*)b + 57) = 0;
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
    }

    /// <summary>
    /// Pauses the song, now or (bStop false) at the end of the measure, and returns the measure it
    /// was in; while paused it keeps returning that measure (kept at 1140).
    /// </summary>
    internal static int PauseSong(CProgram* a, bool bStop)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        if (*((byte*)a + 1160) != 0)
        {
            int now = MusicTime(a), origin = *(int*)((byte*)a + 1148);
            int position = Math.Max(0, now - origin);
            *(int*)((byte*)a + 1140) = position;
            StopSection(a, bStop ? now : origin + (position / MeasureTicks + 1) * MeasureTicks);
        }
        int measure = *(int*)((byte*)a + 1140) / MeasureTicks;
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        return measure;
    }

    /// <summary>
    /// Plays the song on from a measure; -1 is the last section, and a measure past the end is the
    /// last one.
    /// </summary>
    internal static bool ContinueSong(CProgram* a, int nPosition)
    {
        int end = *(int*)((byte*)a + 1156);
        CSection* section = GetFirstSection(GetSectionList(a));
        if (end <= 0 || section == null)
            return false;
        int position = nPosition < 0 ? GetSectionStart(GetLastSection(GetSectionList(a))) : nPosition * MeasureTicks;
        if (position >= end)
            position = (end - 1) / MeasureTicks * MeasureTicks;
        while (GetNextSection(section) != null && GetSectionStart(GetNextSection(section)) <= position)
            section = GetNextSection(section);
        return PlaySection(a, MusicTime(a) - (position - GetSectionStart(section)), (int)GetSectionName(section));
    }

    // ---- tempo: the song plays at its nominal tempo (2672, 120 when unset) scaled by
    // (1 + range)^tempo, with the master tempo (2664) in -1..1 and the range (2668) in 0.1..1 ----
    static double TempoScale(CProgram* a)
    {
        return Math.Pow(1.0 + GetTempoRange(a), *(float*)((byte*)a + 2664));
    }

    static float NominalOrDefault(CProgram* a)
    {
        float nominal = *(float*)((byte*)a + 2672);
        return nominal != 0f ? nominal : 120f;
    }

    /// <summary>
    /// Plays the song at a nominal tempo, with the master tempo applied: the running clock is
    /// re-timed.
    /// </summary>
    internal static void PlayTempo(CProgram* a, float fTempoBPM)
    {
        ProgramPerformance(a)?.SetTempo((fTempoBPM != 0f ? fTempoBPM : 120f) * TempoScale(a));
    }

    internal static void SetMasterTempo(CProgram* a, float fTempo)
    {
        *(float*)((byte*)a + 2664) = Math.Min(Math.Max(fTempo, -1f), 1f);
        PlayTempo(a, *(float*)((byte*)a + 2672));
    }

    internal static float GetTempoBPM(CProgram* a)
    {
        return (float)(NominalOrDefault(a) * TempoScale(a));
    }

    internal static void SetTempoBPM(CProgram* a, float fTempoBPM)
    {
        SetMasterTempo(a, (float)logbase(fTempoBPM / NominalOrDefault(a), 1.0 + GetTempoRange(a)));
    }

    internal static float GetNominalTempoBPM(CProgram* a)
    {
        return *(float*)((byte*)a + 2672);
    }
}
