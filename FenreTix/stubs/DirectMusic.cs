// Stand-in for DirectMusic, the renderer the engine drives. It makes no sound: a performance
// keeps a music clock (768 ticks a quarter note) at the tempo it is given, segments and segment
// states play on that clock (their playing state follows it), a loader opens segment and DLS
// collection files by their content, and the performance's output hands silence for the elapsed
// time to the program's sample grabber. The engine keeps these objects as small handles
// (Module1.NewHandle) in its 4-byte slots. A worker thread delivers the performance's
// notifications and output.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

internal sealed class DirectMusicSegment
{
    internal string File;
    internal int Length;
}

internal sealed class DirectMusicCollection
{
    internal string File;
}

internal sealed class DirectMusicSegmentState
{
    internal DirectMusicSegment Segment;
    internal int Start, End, Offset;
}

internal sealed class DirectMusicLoader
{
    /// <summary>
    /// Opens a file by its content: a RIFF WAVE or DirectMusic segment (DMSG) file or a standard
    /// MIDI file as a segment, a RIFF DLS file as a collection; null when the file is missing or
    /// holds anything else.
    /// </summary>
    internal object LoadObjectFromFile(string path)
    {
        if (!File.Exists(path))
            return null;
        var head = new byte[12];
        using (FileStream stream = File.OpenRead(path))
            stream.Read(head, 0, head.Length);
        string chunk = Encoding.ASCII.GetString(head, 0, 4), form = Encoding.ASCII.GetString(head, 8, 4);
        if (chunk == "RIFF" && form == "DLS ")
            return new DirectMusicCollection { File = path };
        if (chunk == "MThd" || chunk == "RIFF" && (form == "WAVE" || form == "DMSG"))
            return new DirectMusicSegment { File = path };
        return null;
    }
}

internal sealed class DirectMusicPerformance
{
    internal const int PPQ = 768, SampleRate = 44100, BytesPerFrame = 4;

    readonly object m_sync = new object();
    readonly Stopwatch m_clock = Stopwatch.StartNew();
    readonly int m_period;
    double m_tempo = 120, m_baseTime, m_baseMs;
    long m_deliveredFrames;
    Thread m_worker;
    bool m_closing;
    readonly HashSet<DirectMusicCollection> m_downloaded = new HashSet<DirectMusicCollection>();

    internal int MasterVolume;

    /// <summary>
    /// Called from the worker thread every period while set.
    /// </summary>
    internal Action Notify;

    Action<double, byte[]> m_grabber;

    /// <summary>
    /// The output's sample grabber: from when it is set, it gets the time in seconds since the
    /// output started and a buffer of 44.1 kHz 16-bit stereo samples for the time that has passed.
    /// </summary>
    internal Action<double, byte[]> SampleGrabber
    {
        set
        {
            lock (m_sync)
            {
                m_grabber = value;
                m_deliveredFrames = (long)(NowMs * SampleRate / 1000);
            }
        }
    }

    internal DirectMusicPerformance(uint latency, uint period)
    {
        m_period = (int)Math.Max(latency, period);
    }

    double NowMs => m_clock.Elapsed.TotalMilliseconds;

    internal int GetTime()
    {
        lock (m_sync)
            return (int)(m_baseTime + (NowMs - m_baseMs) * m_tempo * PPQ / 60000.0);
    }

    internal double Tempo
    {
        get { lock (m_sync) return m_tempo; }
    }

    /// <summary>
    /// Re-times the clock: music time so far is kept, and it runs on at the new tempo.
    /// </summary>
    internal void SetTempo(double bpm)
    {
        lock (m_sync)
        {
            double now = NowMs;
            m_baseTime += (now - m_baseMs) * m_tempo * PPQ / 60000.0;
            m_baseMs = now;
            m_tempo = bpm;
        }
    }

    internal DirectMusicSegmentState PlaySegment(DirectMusicSegment segment, int start, int length, int offset)
    {
        return new DirectMusicSegmentState { Segment = segment, Start = start, End = start + Math.Max(0, length - offset), Offset = offset };
    }

    /// <summary>
    /// Ends a segment state at a time; one stopped before it starts never plays.
    /// </summary>
    internal void Stop(DirectMusicSegmentState state, int at)
    {
        if (state == null || at >= state.End)
            return;
        state.End = at;
        if (at < state.Start)
            state.Start = at;
    }

    internal bool IsPlaying(DirectMusicSegmentState state)
    {
        int now = GetTime();
        return state != null && now >= state.Start && now < state.End;
    }

    internal void Download(DirectMusicCollection collection)
    {
        lock (m_sync)
            m_downloaded.Add(collection);
    }

    internal void Unload(DirectMusicCollection collection)
    {
        lock (m_sync)
            m_downloaded.Remove(collection);
    }

    /// <summary>
    /// Starts the worker that delivers notifications and output.
    /// </summary>
    internal void Start()
    {
        lock (m_sync)
        {
            if (m_worker != null || m_closing)
                return;
            m_worker = new Thread(Run) { IsBackground = true, Name = "DirectMusic performance" };
            m_worker.Start();
        }
    }

    void Run()
    {
        while (true)
        {
            Thread.Sleep(m_period);
            lock (m_sync)
                if (m_closing)
                    return;
            Notify?.Invoke();
            Action<double, byte[]> grabber;
            long start, frames;
            lock (m_sync)
            {
                grabber = m_grabber;
                start = m_deliveredFrames;
                frames = (long)(NowMs * SampleRate / 1000) - start;
                m_deliveredFrames += frames;
            }
            if (grabber != null && frames > 0)
                grabber((double)start / SampleRate, new byte[frames * BytesPerFrame]);
        }
    }

    /// <summary>
    /// Stops the worker and waits for its last notification to end.
    /// </summary>
    internal void CloseDown()
    {
        Thread worker;
        lock (m_sync)
        {
            m_closing = true;
            worker = m_worker;
        }
        Notify = null;
        SampleGrabber = null;
        if (worker != null && worker != Thread.CurrentThread)
            worker.Join();
    }
}
