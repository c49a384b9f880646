using System;
using System.Runtime.InteropServices;

/// <summary>
/// The beam state machine. A beam (CBeam) answers to the unit and beam positions in its slot
/// mask (396); its play mode (732) and type (748) decide what triggering and releasing do:
///   0 once: plays one pass; 1 toggle: loops from one trigger to the next; 2 hold: loops while
///   triggered; 3 hold once: one pass, cut on release; 4 step: plays from its position (76),
///   which each update moves on by its step (96); 5 loop out: loops while triggered and finishes
///   its pass on release; 6 once out: one pass, finished on release; 7 swap: rotates the units;
///   8 advance: moves the song on to its next section.
/// Type 1 and 2 beams follow the song's sections (a region per section); type 1 beams are
/// released first and play on when released in modes 2 and 3.
/// Runtime fields: 48 triggered, 56 running, 64 next segment of the region, 68 segment state,
/// 72 current segment, 84 a re-trigger due after the current pass, 88 start of the next pass,
/// 92 end time, 388 the sources holding the beam.
/// </summary>
internal static unsafe partial class Module1
{
    static DirectMusicPerformance BeamPerformance(CBeam* b)
    {
        CProgram* program = GetBeamProgram(b);
        return program == null ? null : ProgramPerformance(program);
    }

    static DirectMusicSegmentState BeamState(CBeam* b)
    {
        return HandleObject<DirectMusicSegmentState>(*(uint*)((byte*)b + 68));
    }

    static bool LoopsWhileRunning(int mode)
    {
        return mode == 1 || mode == 2 || mode == 4 || mode == 5;
    }

    /// <summary>
    /// The next beat of the running song, or now when no section runs.
    /// </summary>
    static int NextBeat(CProgram* a)
    {
        int now = MusicTime(a);
        if (*((byte*)a + 1160) == 0)
            return now;
        int origin = *(int*)((byte*)a + 1148);
        int beats = (now - origin + DirectMusicPerformance.PPQ - 1) / DirectMusicPerformance.PPQ;
        return origin + Math.Max(0, beats) * DirectMusicPerformance.PPQ;
    }

    internal static CBeam* ConstructBeam(CBeam* b)
    {
        *(int*)((byte*)b + 760) = -1;
        *(int*)((byte*)b + 96) = DirectMusicPerformance.PPQ;
        return b;
    }

    /// <summary>
    /// Copies a beam's definition, with its regions and segments; the copy is not playing.
    /// </summary>
    internal static void CopyBeam(CBeam* d, CBeam* s)
    {
        strncpy_s(GetBeamName(d), 260u, GetBeamName(s), 260u);
        strncpy_s(GetBeamTitle(d), 260u, GetBeamTitle(s), 260u);
        foreach (int offset in new[] { 32, 40, 44, 96, 112, 384, 392, 396, 732, 748, 756, 760 })
            *(int*)((byte*)d + offset) = *(int*)((byte*)s + offset);
        CopyRegionList(GetBeamRegions(d), GetBeamRegions(s));
    }

    /// <summary>
    /// Stops the beam and clears its runtime state.
    /// </summary>
    internal static void ResetBeamState(CBeam* b)
    {
        StopBeamForReset(b);
        foreach (int offset in new[] { 64, 72, 76, 80, 84, 88, 92, 388 })
            *(int*)((byte*)b + offset) = 0;
    }

    /// <summary>
    /// Clears the beam's definition; its regions and list link stay for the caller.
    /// </summary>
    internal static void ClearBeamData(CBeam* b)
    {
        *GetBeamName(b) = 0;
        *GetBeamTitle(b) = 0;
        foreach (int offset in new[] { 32, 112, 384, 392, 396, 400, 404, 732, 748, 756 })
            *(int*)((byte*)b + offset) = 0;
        *(int*)((byte*)b + 760) = -1;
    }

    /// <summary>
    /// Installs the beam in its program: its segments are loaded.
    /// </summary>
    internal static void InstallBeam(CBeam* b, CProgram* p)
    {
        SetBeamProgram(b, p);
        SetRegionListProgram(GetBeamRegions(b), p);
        LoadBeamRegions(b, null);
    }

    /// <summary>
    /// Stops whatever the beam plays, before its regions are reset.
    /// </summary>
    internal static void StopBeamForReset(CBeam* b)
    {
        StopSegmentState(b);
        SetSegmentState(b, 0);
        *((byte*)b + 48) = 0;
        *((byte*)b + 56) = 0;
    }

    internal static void EndBeamAt(CBeam* b, int mtEnd)
    {
        *(int*)((byte*)b + 92) = mtEnd;
        EndSegmentStateAtEndTime(b);
    }

    /// <summary>
    /// Queues the next segment of the region for the current section, to start at 88; in step
    /// mode it only selects the segment, which PlayStep plays. Returns whether the beam runs.
    /// </summary>
    internal static bool QueueNextSegment(CBeam* b)
    {
        CProgram* p = GetBeamProgram(b);
        DirectMusicPerformance performance = BeamPerformance(b);
        if (performance == null)
            return false;
        CSection* section = GetProgramSection(p);
        CRegion* region = section != null ? FindRegion(b, GetSectionName(section)) : null;
        if (region == null)
            region = FindRegion(b, null);
        if (region == null)
            return false;
        if (region != (CRegion*)*(uint*)((byte*)b + 400))
            SetCurrentRegion(b, region);
        uint count = CountNodes((CMyList*)GetRegionSegments(region));
        if (count == 0)
            return false;
        uint index = (uint)*(int*)((byte*)b + 64) % count;
        CSegment* s = (CSegment*)GetNodeAt((CMyList*)GetRegionSegments(region), index);
        *(int*)((byte*)b + 64) = (int)(index + 1);
        *(uint*)((byte*)b + 72) = (uint)s;
        if (*(int*)((byte*)b + 732) == 4)
            return true;
        DirectMusicSegment segment = HandleObject<DirectMusicSegment>(*(uint*)((byte*)s + 16));
        int length = (int)GetSegmentLength(s);
        if (segment == null || length <= 0)
            return false;
        SetSegmentState(b, (int)NewHandle(performance.PlaySegment(segment, *(int*)((byte*)b + 88), length, 0)));
        return true;
    }

    /// <summary>
    /// Stops the current segment state now.
    /// </summary>
    internal static void StopSegmentState(CBeam* b)
    {
        DirectMusicPerformance performance = BeamPerformance(b);
        DirectMusicSegmentState state = BeamState(b);
        if (performance != null && state != null)
            performance.Stop(state, performance.GetTime());
    }

    /// <summary>
    /// Drops a re-trigger that waits for the end of the current pass.
    /// </summary>
    internal static void DropPendingRetrigger(CBeam* b)
    {
        *(int*)((byte*)b + 84) = 0;
    }

    /// <summary>
    /// A re-trigger that waits for the current pass starts at the trigger time (88).
    /// </summary>
    internal static void StartPendingRetrigger(CBeam* b)
    {
        if (*(int*)((byte*)b + 84) != 0)
        {
            *(int*)((byte*)b + 84) = 0;
            *((byte*)b + 56) = (byte)(QueueNextSegment(b) ? 1 : 0);
        }
    }

    /// <summary>
    /// Ends the current segment state at the end time (92), when one is set.
    /// </summary>
    internal static void EndSegmentStateAtEndTime(CBeam* b)
    {
        int end = *(int*)((byte*)b + 92);
        if (end == 0)
            return;
        BeamPerformance(b)?.Stop(BeamState(b), end);
        *(int*)((byte*)b + 92) = 0;
    }

    /// <summary>
    /// Whether a segment of the beam sounds now.
    /// </summary>
    internal static bool IsBeamSounding(CBeam* b)
    {
        DirectMusicPerformance performance = BeamPerformance(b);
        return performance != null && performance.IsPlaying(BeamState(b));
    }

    /// <summary>
    /// Starts the beam for a source (the counterpart of StopFromSource). A beam already held by
    /// another source only adds the source. Returns whether the beam runs.
    /// </summary>
    internal static bool StartFromSource(CBeam* b, int nSource)
    {
        CProgram* p = GetBeamProgram(b);
        bool held = *((byte*)b + 48) != 0;
        *(int*)((byte*)b + 388) |= nSource;
        if (held || p == null)
            return false;
        *((byte*)b + 48) = 1;
        int mode = *(int*)((byte*)b + 732);
        if (mode == 7)
            RotateUnits(p, true);
        else if (mode == 8)
            AdvanceSection(p);
        if (*((byte*)b + 56) != 0)
        {
            if (mode == 1)
            {
                // A toggle beam that runs is stopped by the next trigger.
                StopSegmentState(b);
                *((byte*)b + 56) = 0;
                return false;
            }
            if (!LoopsWhileRunning(mode) && IsBeamSounding(b))
                *(int*)((byte*)b + 84) = 1;
            return true;
        }
        *(int*)((byte*)b + 88) = NextBeat(p);
        if (mode == 4)
        {
            *(int*)((byte*)b + 76) = 0;
            *(int*)((byte*)b + 80) = 0;
            QueueNextSegment(b);
            PlayStep(b);
        }
        else
        {
            *((byte*)b + 56) = (byte)(QueueNextSegment(b) ? 1 : 0);
        }
        return *((byte*)b + 56) != 0;
    }

    /// <summary>
    /// Sets the beam's segment state (68); the one it replaces is released, and plays on to its
    /// end unless it was stopped.
    /// </summary>
    internal static void SetSegmentState(CBeam* b, int segmentState)
    {
        uint old = *(uint*)((byte*)b + 68);
        if (old != 0 && old != (uint)segmentState)
            FreeHandle(old);
        *(int*)((byte*)b + 68) = segmentState;
    }

    /// <summary>
    /// Step mode: plays the selected segment (72) from the beam's position (76).
    /// </summary>
    internal static void PlayStep(CBeam* b)
    {
        CSegment* s = (CSegment*)*(uint*)((byte*)b + 72);
        DirectMusicPerformance performance = BeamPerformance(b);
        DirectMusicSegment segment = s == null ? null : HandleObject<DirectMusicSegment>(*(uint*)((byte*)s + 16));
        int length = s == null ? 0 : (int)GetSegmentLength(s);
        if (performance == null || segment == null || length <= 0)
        {
            *((byte*)b + 56) = 0;
            return;
        }
        int offset = *(int*)((byte*)b + 76) % length;
        SetSegmentState(b, (int)NewHandle(performance.PlaySegment(segment, *(int*)((byte*)b + 88), length, offset)));
        *((byte*)b + 56) = 1;
    }

    /// <summary>
    /// Step mode: stops the segment state now, before the position moves.
    /// </summary>
    internal static void StopStep(CBeam* b)
    {
        StopSegmentState(b);
        SetSegmentState(b, 0);
    }

    /// <summary>
    /// Called on the program's notification: a running beam whose pass has ended plays its next
    /// pass from where the last one ended, if its mode loops or a re-trigger waits; otherwise it
    /// stops running.
    /// </summary>
    static void ServiceBeam(CBeam* b, int now)
    {
        DirectMusicSegmentState state = BeamState(b);
        if (*((byte*)b + 56) == 0 || state == null || state.End > now)
            return;
        int mode = *(int*)((byte*)b + 732);
        bool again = *(int*)((byte*)b + 84) != 0 || (LoopsWhileRunning(mode) && (mode == 1 || *((byte*)b + 48) != 0));
        *(int*)((byte*)b + 84) = 0;
        // The next pass follows the last one, unless that ended more than a beat ago (a pause).
        *(int*)((byte*)b + 88) = now - state.End < DirectMusicPerformance.PPQ ? state.End : NextBeat(GetBeamProgram(b));
        if (mode == 4 && again)
        {
            int position = *(int*)((byte*)b + 76) + *(int*)((byte*)b + 96);
            *(int*)((byte*)b + 76) = position;
            *(int*)((byte*)b + 80) = position;
            PlayStep(b);
        }
        else
        {
            *((byte*)b + 56) = (byte)(again && QueueNextSegment(b) ? 1 : 0);
        }
    }

    // ---- the program's beam API ----
    static bool InLayout(int nUnit, int nBeam)
    {
        return (uint)nUnit < (uint)*(int*)((byte*)s_GlobalObj + 3092) && (uint)nBeam <= (uint)*(int*)((byte*)s_GlobalObj + 3096);
    }

    /// <summary>
    /// A source breaks a beam of the active program: every beam at that position starts.
    /// </summary>
    internal static bool BeamOn(CProgram* a, int nSource, int nUnit, int nBeam)
    {
        if (*((byte*)a + 1121) == 0 || !InLayout(nUnit, nBeam))
            return false;
        return TriggerBeam(a, nSource, nUnit, nBeam);
    }

    /// <summary>
    /// A source lets a beam go. The beams at that position are released only when no other source
    /// still holds one of them.
    /// </summary>
    internal static bool BeamOff(CProgram* a, int nSource, int nUnit, int nBeam)
    {
        if (!InLayout(nUnit, nBeam))
            return false;
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        bool stillHeld = false;
        CBeam* b;
        for (uint i = 0; (b = GetBeam(a, (uint)nUnit, (uint)nBeam, i)) != null; i++)
        {
            *(int*)((byte*)b + 388) &= ~nSource;
            stillHeld |= *(int*)((byte*)b + 388) != 0;
        }
        bool released = !stillHeld && ReleaseBeam(a, nSource, nUnit, nBeam);
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        return released;
    }

    internal static bool MuteBeamOn(CProgram* a, int nSource)
    {
        if (*((byte*)a + 1121) == 0)
            return false;
        return TriggerSpecialBeam(a, nSource);
    }

    internal static bool MuteBeamOff(CProgram* a, int nSource)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        bool stillHeld = false;
        CBeam* b;
        for (uint i = 0; (b = GetSpecialBeam(a, i)) != null; i++)
        {
            *(int*)((byte*)b + 388) &= ~nSource;
            stillHeld |= *(int*)((byte*)b + 388) != 0;
        }
        bool released = !stillHeld && ReleaseSpecialBeam(a, nSource);
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        return released;
    }

    internal static bool BeamBeamOn(uint beam, int nSource)
    {
        CProgram* p = GetBeamProgram((CBeam*)beam);
        if (p == null)
            return false;
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)p + 3220));
        bool started = StartFromSource((CBeam*)beam, nSource);
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)p + 3220));
        return started;
    }

    internal static bool BeamBeamOff(uint beam, int nSource)
    {
        CProgram* p = GetBeamProgram((CBeam*)beam);
        if (p == null)
            return false;
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)p + 3220));
        bool stopped = StopFromSource((CBeam*)beam, nSource);
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)p + 3220));
        return stopped;
    }

    /// <summary>
    /// The laser shows a beam playing while it runs or its pass still sounds.
    /// </summary>
    internal static bool BeamPlaying(CProgram* a, uint dwUnit, uint dwBeam)
    {
        return IsBeamHeld(a, dwUnit, dwBeam) || IsBeamPlaying(a, dwUnit, dwBeam);
    }

    /// <summary>
    /// A beam change from MGlobal goes to the active program.
    /// </summary>
    internal static void ForwardBeamChange(CGlobal* a, int nSource, int nUnit, int nBeam, bool fOn)
    {
        CProgram* program = (CProgram*)*(uint*)((byte*)a + 4);
        if (program == null)
            return;
        if (fOn)
            BeamOn(program, nSource, nUnit, nBeam);
        else
            BeamOff(program, nSource, nUnit, nBeam);
    }
}
