using System;
using System.IO;

internal static unsafe partial class Module1
{
    /// <summary>
    /// The one CGlobal, set by the MGlobal constructor; every beam lookup reads the unit layout
    /// through it.
    /// </summary>
    internal static CGlobal* s_GlobalObj;

    /// <summary>
    /// Reads the layout of the beam units (units at 3092, beams per unit at 3096, bits per unit
    /// at 3100) and returns it as units in the high word and beams per unit in the low word.
    /// </summary>
    internal static uint GetHardwareConfiguration(CGlobal* a)
    {
        *(int*)((byte*)a + 3092) = BeamUnitLayoutUnits;
        *(int*)((byte*)a + 3096) = BeamUnitLayoutBeams;
        *(int*)((byte*)a + 3100) = BeamUnitLayoutBeams;
        return (uint)(BeamUnitLayoutUnits << 16 | BeamUnitLayoutBeams);
    }

    /// <summary>
    /// Counts the beam units attached now into 2656 and returns the count.
    /// </summary>
    internal static int CheckDevices(CGlobal* a)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 8));
        *(int*)((byte*)a + 2656) = AttachedBeamUnits;
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)a + 8));
        return AttachedBeamUnits;
    }

    /// <summary>
    /// Pushes the LED and swap state to the attached units; no unit is attached on this host, so
    /// there is nothing to write.
    /// </summary>
    internal static void ForceWrite(CGlobal* a)
    {
    }

    /// <summary>
    /// The device poll tick of the multimedia timer; no unit is attached on this host to poll.
    /// </summary>
    internal static void PollDevices(uint dwUser)
    {
    }

    internal static void DestroyUsbCode(CUsbCode* a)
    {
        ClearUsbCode(a);
    }

    internal static void DeleteArray(int* a)
    {
        delete(a);
    }

    /// <summary>
    /// Presses or releases the key mapped to a beam (the 3x9 grid of 12-byte entries: code at +4,
    /// down flag at +8), only while the stroker is enabled.
    /// </summary>
    internal static void SendBeamKeystroke(CKeyStroker* a, uint dwUnit, uint dwBeam, bool bDown)
    {
        if (*(byte*)a == 0 || dwUnit >= 3u || dwBeam >= 9u)
            return;
        byte* entry = (byte*)a + (dwUnit * 9 + dwBeam) * 12 + 4;
        uint code = *(uint*)entry;
        if (code == 0 || (*(entry + 4) != 0) == bDown)
            return;
        keybd_event(code, !bDown);
        *(entry + 4) = (byte)(bDown ? 1 : 0);
    }

    /// <summary>
    /// Releases every key the stroker holds down.
    /// </summary>
    internal static void ResetKeyStroker(CKeyStroker* a)
    {
        for (uint i = 0; i < 27; i++)
        {
            byte* entry = (byte*)a + i * 12 + 4;
            if (*(entry + 4) != 0)
            {
                keybd_event(*(uint*)entry, true);
                *(entry + 4) = 0;
            }
        }
    }

    /// <summary>
    /// Reads a RIFF/WAVE header: the file handle goes to 0, the sample frames to 4, the data
    /// offset and size to 8 and 12, the WAVEFORMAT to 16. A file that is no WAV leaves handle 0.
    /// </summary>
    internal static void ReadWaveHeader(WaveAnal* a, sbyte* strFileName)
    {
        *(int*)a = 0;
        FileStream stream;
        try
        {
            stream = File.OpenRead(AnsiString(strFileName));
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
        {
            return;
        }
        var reader = new BinaryReader(stream);
        bool haveFormat = false;
        try
        {
            uint riff = reader.ReadUInt32();
            reader.ReadUInt32();
            if (riff != 0x46464952 || reader.ReadUInt32() != 0x45564157)
                throw new InvalidDataException();
            while (true)
            {
                uint id = reader.ReadUInt32(), size = reader.ReadUInt32();
                long next = stream.Position + size + (size & 1);
                if (id == 0x20746d66 && size >= 14)
                {
                    byte[] format = reader.ReadBytes(16);
                    for (int i = 0; i < format.Length; i++)
                        *((byte*)a + 16 + i) = format[i];
                    haveFormat = true;
                }
                else if (id == 0x61746164 && haveFormat)
                {
                    ushort blockAlign = *(ushort*)((byte*)a + 28);
                    if (blockAlign == 0 || *(uint*)((byte*)a + 20) == 0)
                        throw new InvalidDataException();
                    *(uint*)((byte*)a + 4) = size / blockAlign;
                    *(uint*)((byte*)a + 8) = (uint)stream.Position;
                    *(uint*)((byte*)a + 12) = size;
                    *(uint*)a = NewHandle(stream);
                    return;
                }
                stream.Position = next;
            }
        }
        catch (Exception ex) when (ex is EndOfStreamException || ex is InvalidDataException)
        {
            stream.Dispose();
        }
    }
}
