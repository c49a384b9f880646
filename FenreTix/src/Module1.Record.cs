/*
 * Records the performance's output into a WAV file in the temp folder and tracks playback of a
 * recording through the four record states. StartRecording writes the RIFF and format headers,
 * opens the data chunk and hooks the performance's sample grabber; DoRecord, called repeatedly,
 * drains the buffered samples into the file and ends a timed playback. StopRecording unhooks the
 * grabber, flushes once more and only then closes the file. Each entry point takes the program's
 * critical section around its state changes.
 */
using System;
using System.IO;

/// <summary>
/// Recording: the record state (4424, the player's REC_* values: 0 disabled, 1 ready, 2
/// recording, 3 playing back) and flag (4420). While recording, the performance's output hands
/// its samples to ProcessSamples, which keeps them (4428) until DoRecord writes them to the WAV
/// file (4476) opened through mmio (3816, RIFF chunk 3840, data chunk 3820).
/// </summary>
internal static unsafe partial class Module1
{
    internal const int RecordDisabled = 0, RecordReady = 1, Recording = 2, RecordPlaying = 3;

    internal static void StartRecording(CProgram* a)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        DirectMusicPerformance performance = ProgramPerformance(a);
        // Only a ready program with a performance starts; calling again while recording does
        // nothing because the state is no longer ready.
        if (*(int*)((byte*)a + 4424) == RecordReady && performance != null)
        {
            SetAnsi(GetRecordFileName(a), Path.Combine(Path.GetTempPath(), "Recording.wav"));
            // 0x1001 is MMIO_CREATE with MMIO_WRITE, so the file is created or truncated for
            // writing; a zero handle leaves the state at ready.
            uint file = mmioOpenA(GetRecordFileName(a), null, 0x1001u);
            if (file != 0)
            {
                *(uint*)((byte*)a + 3816) = file;
                _MMCKINFO* riff = (_MMCKINFO*)((byte*)a + 3840);
                *(uint*)((byte*)riff + 8) = 0x45564157; // "WAVE"
                // 0x20 is MMIO_CREATERIFF: the outer chunk is a RIFF with form type WAVE.
                mmioCreateChunk(file, riff, 0x20u);
                _MMCKINFO format;
                *(uint*)&format = 0x20746d66; // "fmt "
                mmioCreateChunk(file, &format, 0u);
                // PCM format block: tag 1, two channels, sample rate, byte rate and frame size at
                // 16 bits; with a 44100 rate and 4-byte frames the byte rate is 176400.
                short* header = stackalloc short[8];
                header[0] = 1;
                header[1] = 2;
                *(int*)(header + 2) = DirectMusicPerformance.SampleRate;
                *(int*)(header + 4) = DirectMusicPerformance.SampleRate * DirectMusicPerformance.BytesPerFrame;
                header[6] = DirectMusicPerformance.BytesPerFrame;
                header[7] = 16;
                mmioWrite(file, (sbyte*)header, 16);
                // Ascending closes the fmt chunk so the data chunk follows it inside the RIFF
                // chunk.
                mmioAscend(file, &format, 0u);
                *(uint*)((byte*)a + 3820) = 0x61746164; // "data"
                mmioCreateChunk(file, (_MMCKINFO*)((byte*)a + 3820), 0u);
                *(uint*)((byte*)a + 4428) = NewHandle(new MemoryStream());
                // The program pointer travels as an IntPtr so the callback can rebuild it.
                IntPtr program = (IntPtr)a;
                performance.SampleGrabber = (time, samples) =>
                {
                    fixed (byte* buffer = samples)
                        ProcessSamples((CProgram*)program, time, buffer, samples.Length);
                };
                *((byte*)a + 4420) = 1;
                *(int*)((byte*)a + 4424) = Recording;
            }
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
    }

    /// <summary>
    /// Each tick of the player: samples kept while recording are written to the file, and a
    /// playback that has reached its end (4432) returns to ready.
    /// </summary>
    internal static void DoRecord(CProgram* a)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        MemoryStream pending = HandleObject<MemoryStream>(*(uint*)((byte*)a + 4428));
        if (*(int*)((byte*)a + 4424) == Recording && pending != null && pending.Length > 0)
        {
            // GetBuffer exposes the whole backing array, which can be longer than the data, so
            // only Length bytes are written.
            fixed (byte* samples = pending.GetBuffer())
                mmioWrite(*(uint*)((byte*)a + 3816), (sbyte*)samples, (int)pending.Length);
            pending.SetLength(0);
        }
        // The signed difference survives timeGetTime wrapping: an end of 4294967290 with a clock
        // of 4 gives 10, so playback ends.
        if (*(int*)((byte*)a + 4424) == RecordPlaying && (int)(timeGetTime() - *(uint*)((byte*)a + 4432)) >= 0)
            *(int*)((byte*)a + 4424) = RecordReady;
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
    }

    internal static void StopRecording(CProgram* a)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        if (*(int*)((byte*)a + 4424) == Recording)
        {
            DirectMusicPerformance performance = ProgramPerformance(a);
            // Detaching the grabber first means no samples arrive after the final flush below.
            if (performance != null)
                performance.SampleGrabber = null;
            DoRecord(a);
            *((byte*)a + 4420) = 0;
            CloseWaveFile(a);
            FreeHandle(*(uint*)((byte*)a + 4428));
            *(uint*)((byte*)a + 4428) = 0;
            *(int*)((byte*)a + 4424) = RecordReady;
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
    }

    /// <summary>
    /// Plays a recording back (null: the last one): the state is "playing" for the recording's
    /// length.
    /// </summary>
    internal static void StartAutoSavePlayback(CProgram* a, sbyte* pszPath)
    {
        // A null path plays back the last recording made.
        if (pszPath == null)
            pszPath = GetRecordFileName(a);
        // The duration is read before taking the lock; a zero or negative length leaves the state
        // unchanged.
        double seconds = GetDuration(s_GlobalObj, AnsiString(pszPath));
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        if (*(int*)((byte*)a + 4424) == RecordReady && seconds > 0)
        {
            *(uint*)((byte*)a + 4432) = timeGetTime() + (uint)(seconds * 1000);
            *(int*)((byte*)a + 4424) = RecordPlaying;
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
    }

    internal static void StopPlayback(CProgram* a)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
        // Only a playback is cancelled; a recording in progress is left running.
        if (*(int*)((byte*)a + 4424) == RecordPlaying)
            *(int*)((byte*)a + 4424) = RecordReady;
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 3220));
    }
}
