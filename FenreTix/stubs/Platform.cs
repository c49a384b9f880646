// Stand-in for the Windows and MSVC runtime functions the engine calls (kernel32, winmm, msvcrt,
// user32, oleaut32). FILE*, HANDLE and HMMIO values are small integer handles into one managed
// table, because the engine keeps them in 4-byte slots. Critical sections are locks looked up by
// the section's address; nothing is kept inside the slot.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

internal static unsafe partial class Module1
{
    // ---- handles ----
    static readonly List<object> s_handles = new List<object> { null };

    /// <summary>
    /// Slot 0 holds a permanent null, so no handle is 0 and mmioOpenA can return 0 for failure. The
    /// lowest freed slot is reused first: with slots [null, A, null, C] a new object gets 2; with
    /// none free it is appended and gets Count - 1.
    /// </summary>
    internal static uint NewHandle(object value)
    {
        lock (s_handles)
        {
            int free = s_handles.IndexOf(null, 1);
            if (free < 0)
            {
                s_handles.Add(value);
                return (uint)(s_handles.Count - 1);
            }
            s_handles[free] = value;
            return (uint)free;
        }
    }

    /// <summary>
    /// Null for a handle past the table, an empty slot or an object that is not a T, so fread on a
    /// handle holding anything but a Stream returns 0.
    /// </summary>
    internal static T HandleObject<T>(uint handle) where T : class
    {
        lock (s_handles)
            return handle < (uint)s_handles.Count ? s_handles[(int)handle] as T : null;
    }

    /// <summary>
    /// Handle 0 and handles past the table give null; otherwise the slot is emptied for NewHandle
    /// to reuse and its object returned for the caller to dispose.
    /// </summary>
    internal static object FreeHandle(uint handle)
    {
        lock (s_handles)
        {
            if (handle == 0 || handle >= (uint)s_handles.Count)
                return null;
            object value = s_handles[(int)handle];
            s_handles[(int)handle] = null;
            return value;
        }
    }

    internal static string AnsiString(sbyte* s)
    {
        return s == null ? null : new string(s);
    }

    // ---- kernel32: synchronisation and time ----
    static readonly ConcurrentDictionary<IntPtr, object> s_criticalSections = new ConcurrentDictionary<IntPtr, object>();

    internal static void InitializeCriticalSection(_RTL_CRITICAL_SECTION* cs)
    {
        // The section's address is only a key and its bytes are not written; initialising the same
        // address again replaces its lock object.
        s_criticalSections[(IntPtr)cs] = new object();
    }

    internal static void EnterCriticalSection(_RTL_CRITICAL_SECTION* cs)
    {
        // GetOrAdd lets a section that was never initialised be entered too; Monitor is reentrant,
        // so each enter needs its own leave.
        Monitor.Enter(s_criticalSections.GetOrAdd((IntPtr)cs, _ => new object()));
    }

    internal static void LeaveCriticalSection(_RTL_CRITICAL_SECTION* cs)
    {
        // A section that is unknown or not held by the calling thread is ignored rather than
        // making Monitor.Exit throw.
        if (s_criticalSections.TryGetValue((IntPtr)cs, out object section) && Monitor.IsEntered(section))
            Monitor.Exit(section);
    }

    internal static void DeleteCriticalSection(_RTL_CRITICAL_SECTION* cs)
    {
        s_criticalSections.TryRemove((IntPtr)cs, out _);
    }

    internal static int InterlockedIncrement(int* p)
    {
        return Interlocked.Increment(ref *p);
    }

    internal static int InterlockedDecrement(int* p)
    {
        return Interlocked.Decrement(ref *p);
    }

    static readonly Stopwatch s_clock = Stopwatch.StartNew();

    internal static uint timeGetTime()
    {
        // Milliseconds since s_clock started with the class; the cast keeps the low 32 bits, so
        // the value wraps.
        return (uint)s_clock.ElapsedMilliseconds;
    }

    /// <summary>
    /// Stores the 64-bit timestamp; a difference of two counts divided by QueryPerformanceFrequency
    /// gives seconds.
    /// </summary>
    internal static int QueryPerformanceCounter(_LARGE_INTEGER* count)
    {
        *(long*)count = Stopwatch.GetTimestamp();
        return 1;
    }

    internal static int QueryPerformanceFrequency(_LARGE_INTEGER* frequency)
    {
        *(long*)frequency = Stopwatch.Frequency;
        return 1;
    }

    internal static void Sleep(uint ms)
    {
        // uint.MaxValue casts to -1, which Thread.Sleep takes as an infinite wait.
        Thread.Sleep((int)ms);
    }

    // ---- msvcrt: strings ----
    const int EINVAL = 22, ERANGE = 34;

    /// <summary>
    /// Copies up to count characters and always terminates; when the text and its terminator exceed
    /// size, dest is emptied and ERANGE returned. With size 4, "abcd" copies a, b and c, then fails
    /// at n = 3 since n + 1 &gt;= 4, while "abc" ends with the terminator at dest[3].
    /// </summary>
    internal static int strncpy_s(sbyte* dest, uint size, sbyte* src, uint count)
    {
        if (dest == null || size == 0)
            return EINVAL;
        if (src == null)
        {
            *dest = 0;
            return EINVAL;
        }
        uint n = 0;
        while (n < count && src[n] != 0)
        {
            if (n + 1 >= size)
            {
                *dest = 0;
                return ERANGE;
            }
            dest[n] = src[n];
            n++;
        }
        dest[n] = 0;
        return 0;
    }

    /// <summary>
    /// uint.MaxValue as count leaves size as the only limit.
    /// </summary>
    internal static int strcpy_s(sbyte* dest, uint size, sbyte* src)
    {
        return strncpy_s(dest, size, src, uint.MaxValue);
    }

    /// <summary>
    /// The existing terminator must lie within size, else EINVAL. With size 8 and dest "abc", src
    /// gets the 5 bytes left; on failure the whole of dest is emptied, not only the tail.
    /// </summary>
    internal static int strcat_s(sbyte* dest, uint size, sbyte* src)
    {
        if (dest == null || size == 0)
            return EINVAL;
        uint n = 0;
        while (n < size && dest[n] != 0)
            n++;
        if (n == size)
            return EINVAL;
        int result = strcpy_s(dest + n, size - n, src);
        if (result != 0)
            *dest = 0;
        return result;
    }

    /// <summary>
    /// Pads with zeros up to count; a src of count or more characters gets no terminator.
    /// </summary>
    internal static sbyte* strncpy(sbyte* dest, sbyte* src, uint count)
    {
        uint n = 0;
        for (; n < count && src[n] != 0; n++)
            dest[n] = src[n];
        for (; n < count; n++)
            dest[n] = 0;
        return dest;
    }

    internal static int tolower(int c)
    {
        return c >= 'A' && c <= 'Z' ? c + 32 : c;
    }

    internal static int isspace(int c)
    {
        // Space, tab, line feed, vertical tab, form feed and carriage return give the nonzero
        // result 8.
        return c == ' ' || (c >= 9 && c <= 13) ? 8 : 0;
    }

    /// <summary>
    /// Compares unsigned bytes after ASCII lowering, stopping at the first difference or the shared
    /// terminator: "abc" against "ABD" gives 'c' - 'd' = -1.
    /// </summary>
    internal static int _stricmp(sbyte* a, sbyte* b)
    {
        while (true)
        {
            int ca = tolower((byte)*a), cb = tolower((byte)*b);
            if (ca != cb || ca == 0)
                return ca - cb;
            a++;
            b++;
        }
    }

    internal static int stricmp(sbyte* a, sbyte* b)
    {
        return _stricmp(a, b);
    }

    /// <summary>
    /// The match test comes before the terminator test, so searching for 0 returns the terminator's
    /// address; otherwise the last match or null.
    /// </summary>
    internal static sbyte* FindLastChar(sbyte* s, int c)
    {
        sbyte* found = null;
        for (; ; s++)
        {
            if (*s == (sbyte)c)
                found = s;
            if (*s == 0)
                return found;
        }
    }

    /// <summary>
    /// Same rules as strncpy_s, with size and count in characters.
    /// </summary>
    internal static int wcsncpy_s(char* dest, uint size, char* src, uint count)
    {
        if (dest == null || size == 0)
            return EINVAL;
        if (src == null)
        {
            *dest = '\0';
            return EINVAL;
        }
        uint n = 0;
        while (n < count && src[n] != 0)
        {
            if (n + 1 >= size)
            {
                *dest = '\0';
                return ERANGE;
            }
            dest[n] = src[n];
            n++;
        }
        dest[n] = '\0';
        return 0;
    }

    internal static int wcscpy_s(char* dest, uint size, char* src)
    {
        return wcsncpy_s(dest, size, src, uint.MaxValue);
    }

    internal static int wcscat_s(char* dest, uint size, char* src)
    {
        if (dest == null || size == 0)
            return EINVAL;
        uint n = 0;
        while (n < size && dest[n] != 0)
            n++;
        if (n == size)
            return EINVAL;
        int result = wcscpy_s(dest + n, size - n, src);
        if (result != 0)
            *dest = '\0';
        return result;
    }

    /// <summary>
    /// Returns the first match, the terminator when c is '\0', or null.
    /// </summary>
    internal static char* FindWideChar(char* s, char c)
    {
        for (; ; s++)
        {
            if (*s == c)
                return s;
            if (*s == 0)
                return null;
        }
    }

    internal static char* FindLastWideChar(char* s, char c)
    {
        char* found = null;
        for (; ; s++)
        {
            if (*s == c)
                found = s;
            if (*s == 0)
                return found;
        }
    }

    /// <summary>
    /// Joins drive letter and colon, the directory with a backslash unless it ends in a separator,
    /// the name, and the extension with a dot if it lacks one: "C", "songs", "intro" and "mid" give
    /// C:songs\intro.mid. Null or empty parts are left out.
    /// </summary>
    internal static int _makepath_s(sbyte* path, uint size, sbyte* drive, sbyte* dir, sbyte* fname, sbyte* ext)
    {
        var sb = new StringBuilder();
        if (drive != null && *drive != 0)
            sb.Append((char)*drive).Append(':');
        string d = AnsiString(dir);
        if (!string.IsNullOrEmpty(d))
        {
            sb.Append(d);
            if (!d.EndsWith("\\") && !d.EndsWith("/"))
                sb.Append('\\');
        }
        sb.Append(AnsiString(fname));
        string e = AnsiString(ext);
        if (!string.IsNullOrEmpty(e))
        {
            if (e[0] != '.')
                sb.Append('.');
            sb.Append(e);
        }
        byte[] bytes = Encoding.Default.GetBytes(sb.ToString());
        // The encoded text and its terminator must fit in size bytes, else path is emptied where
        // it can be and ERANGE returned.
        if (path == null || bytes.Length >= size)
        {
            if (path != null && size != 0)
                *path = 0;
            return ERANGE;
        }
        Marshal.Copy(bytes, 0, (IntPtr)path, bytes.Length);
        path[bytes.Length] = 0;
        return 0;
    }

    internal static int memmove_s(void* dest, uint size, void* src, uint count)
    {
        // A zero count succeeds even with null pointers; a count above size copies nothing and
        // gives ERANGE.
        if (count == 0)
            return 0;
        if (dest == null || src == null)
            return EINVAL;
        if (count > size)
            return ERANGE;
        Buffer.MemoryCopy(src, dest, size, count);
        return 0;
    }

    // ---- msvcrt: files (FILE* is a handle into the table above) ----
    internal static uint fread(void* buffer, uint size, uint count, uint file)
    {
        // Reads until the request is filled or the stream ends, copies all bytes read, and counts
        // whole items only: size 4, count 10 with 38 bytes left copies 38 bytes and returns 9.
        Stream stream = HandleObject<Stream>(file);
        if (stream == null || size == 0)
            return 0;
        byte[] bytes = new byte[size * count];
        int total = 0, read;
        while (total < bytes.Length && (read = stream.Read(bytes, total, bytes.Length - total)) > 0)
            total += read;
        Marshal.Copy(bytes, 0, (IntPtr)buffer, total);
        return (uint)total / size;
    }

    internal static uint fread(void* buffer, uint size, uint count, FILE* file)
    {
        return fread(buffer, size, count, (uint)file);
    }

    internal static int fseek(FILE* file, int offset, int origin)
    {
        Stream stream = HandleObject<Stream>((uint)file);
        // Origins 0, 1 and 2 map to SeekOrigin Begin, Current and End, the same order as SEEK_SET,
        // SEEK_CUR and SEEK_END.
        if (stream == null || origin < 0 || origin > 2)
            return -1;
        stream.Seek(offset, (SeekOrigin)origin);
        return 0;
    }

    internal static int fclose(uint file)
    {
        // The slot is freed whatever it held; -1 comes back when it held no Stream.
        if (!(FreeHandle(file) is Stream stream))
            return -1;
        stream.Dispose();
        return 0;
    }

    // ---- kernel32: handles and files ----
    internal static int CloseHandle(nint handle)
    {
        // The handle is narrowed to 32 bits to index the table; a disposable object is disposed,
        // and the result is 1 when the slot held anything.
        object value = FreeHandle((uint)handle);
        (value as IDisposable)?.Dispose();
        return value != null ? 1 : 0;
    }

    internal static int CloseHandle(void* handle)
    {
        return CloseHandle((nint)handle);
    }

    internal static int CopyFileA(sbyte* existing, sbyte* target, int failIfExists)
    {
        try
        {
            // A zero failIfExists lets File.Copy overwrite the target.
            File.Copy(AnsiString(existing), AnsiString(target), failIfExists == 0);
            return 1;
        }
        catch (IOException) { return 0; }
        catch (UnauthorizedAccessException) { return 0; }
    }

    internal static int DeleteFileA(sbyte* name)
    {
        string path = AnsiString(name);
        // A missing file counts as failure, which File.Delete alone would not report.
        if (!File.Exists(path))
            return 0;
        try
        {
            File.Delete(path);
            return 1;
        }
        catch (IOException) { return 0; }
        catch (UnauthorizedAccessException) { return 0; }
    }

    // ---- user32 ----
    /// <summary>
    /// The engine's message boxes have no window here: the text goes to the error stream and the
    /// answer is OK.
    /// </summary>
    internal static int MessageBoxA(HWND__* hWnd, sbyte* text, sbyte* caption, uint type)
    {
        Console.Error.WriteLine("{0}: {1}", AnsiString(caption), AnsiString(text));
        return 1;
    }

    internal static uint FormatMessageA(uint flags, void* source, uint messageId, uint languageId, sbyte* buffer, uint size, sbyte** arguments)
    {
        // The flags, source, languageId and arguments go unused. The system text for messageId is
        // cut to size - 1 bytes and terminated, and the count returned leaves out the terminator.
        byte[] bytes = Encoding.Default.GetBytes(new Win32Exception((int)messageId).Message);
        if (buffer == null || size == 0)
            return 0;
        int n = (int)Math.Min((uint)bytes.Length, size - 1);
        Marshal.Copy(bytes, 0, (IntPtr)buffer, n);
        buffer[n] = 0;
        return (uint)n;
    }

    // ---- winmm: RIFF files (HMMIO is a handle into the table above) ----
    const uint MMIO_CREATERIFF = 0x20, MMIO_DIRTY = 0x10000000;

    /// <summary>
    /// Opens a file for mmio: MMIO_CREATE (0x1000) makes it new, else it is opened for reading and
    /// writing.
    /// </summary>
    internal static uint mmioOpenA(sbyte* name, void* info, uint flags)
    {
        try
        {
            string path = AnsiString(name);
            // File.Create truncates an existing file; an I/O or access failure returns 0, which no
            // live handle uses.
            return NewHandle((flags & 0x1000) != 0 ? File.Create(path) : File.Open(path, FileMode.Open, FileAccess.ReadWrite));
        }
        catch (IOException) { return 0; }
        catch (UnauthorizedAccessException) { return 0; }
    }

    /// <summary>
    /// Writes a chunk header (ckid, a size patched by mmioAscend, and the form type for a RIFF
    /// chunk) and records where the chunk's data starts.
    /// </summary>
    internal static uint mmioCreateChunk(uint h, _MMCKINFO* ck, uint flags)
    {
        Stream stream = HandleObject<Stream>(h);
        if (stream == null)
            return 5;
        // The chunk info is read as ckid, cksize, fccType, dwDataOffset and dwFlags, 4 bytes each.
        uint* f = (uint*)ck;
        if ((flags & MMIO_CREATERIFF) != 0)
            f[0] = 0x46464952; // "RIFF"
        // The writer is flushed but not disposed, since disposing it would close the stream.
        var writer = new BinaryWriter(stream);
        writer.Write(f[0]);
        writer.Write(0u);
        // The data offset lies after the size field and before the form type, so a RIFF chunk at
        // position 0 gets 8 and the size mmioAscend patches in counts the form type too.
        f[3] = (uint)stream.Position;
        if ((flags & MMIO_CREATERIFF) != 0)
            writer.Write(f[2]);
        writer.Flush();
        f[1] = 0;
        f[4] = MMIO_DIRTY;
        return 0;
    }

    internal static int mmioWrite(uint h, sbyte* buffer, int count)
    {
        Stream stream = HandleObject<Stream>(h);
        if (stream == null)
            return -1;
        byte[] bytes = new byte[count];
        Marshal.Copy((IntPtr)buffer, bytes, 0, count);
        stream.Write(bytes, 0, count);
        return count;
    }

    /// <summary>
    /// Leaves a chunk made by mmioCreateChunk: its size is written back into the header and the
    /// data is padded to an even length.
    /// </summary>
    internal static uint mmioAscend(uint h, _MMCKINFO* ck, uint flags)
    {
        Stream stream = HandleObject<Stream>(h);
        if (stream == null)
            return 5;
        uint* f = (uint*)ck;
        if ((f[4] & MMIO_DIRTY) != 0)
        {
            long end = stream.Position;
            // Size is the bytes written since the data offset, and an odd size is padded with one
            // uncounted byte: data offset 8 and position 21 give size 13 written at offset 4, with
            // the stream left at 22.
            f[1] = (uint)(end - f[3]);
            if ((f[1] & 1) != 0)
                stream.WriteByte(0);
            long after = stream.Position;
            stream.Position = f[3] - 4;
            new BinaryWriter(stream).Write(f[1]);
            stream.Position = after;
            // With the flag cleared, a repeated ascend on the same chunk does nothing.
            f[4] &= ~MMIO_DIRTY;
        }
        return 0;
    }

    internal static uint mmioClose(uint h, uint flags)
    {
        if (!(FreeHandle(h) is Stream stream))
            return 5;
        stream.Dispose();
        return 0;
    }

    // ---- oleaut32 ----
    internal static char* SysAllocStringByteLen(sbyte* source, uint length)
    {
        // The block is a 4-byte length, the bytes, then two bytes left zero by @new as the
        // terminator, hence length + 6; for length 5 the text sits at offsets 4 to 8 and offsets 9
        // and 10 stay zero. The pointer returned is past the prefix, which SysStringByteLen reads
        // back at -4.
        byte* block = (byte*)@new(length + 6);
        *(uint*)block = length;
        if (source != null)
            Buffer.MemoryCopy(source, block + 4, length, length);
        return (char*)(block + 4);
    }

    internal static uint SysStringByteLen(char* bstr)
    {
        return bstr == null ? 0 : *(uint*)((byte*)bstr - 4);
    }

    internal static int VariantCopy(tagVARIANT* dest, tagVARIANT* source)
    {
        const short VT_BSTR = 8;
        // The 16-byte variant is copied whole; a BSTR with a nonzero address at offset 8 then gets
        // its own copy, so the two variants don't share one string. Other types keep what the
        // bitwise copy gave.
        Buffer.MemoryCopy(source, dest, 16, 16);
        if (*(short*)source == VT_BSTR && *(uint*)((byte*)source + 8) != 0)
        {
            char* bstr = (char*)*(uint*)((byte*)source + 8);
            *(uint*)((byte*)dest + 8) = (uint)SysAllocStringByteLen((sbyte*)bstr, SysStringByteLen(bstr));
        }
        return 0;
    }
}
