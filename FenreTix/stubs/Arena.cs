// Stand-in for the MSVC runtime's operator new, operator delete and malloc as the engine calls
// them (@new, delete, malloc). The engine's objects have a 32-bit layout: pointers are kept in
// 4-byte slots and addresses are formed as (int)ptr + offset. Every block therefore comes from
// one arena mapped below 2 GiB, where (int)ptr is exact on a 64-bit process too.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
    const long ArenaSize = 256L << 20;
    const int BlockHeader = 16;
    static readonly object s_arenaLock = new object();
    static byte* s_arenaBase, s_arenaNext, s_arenaEnd;
    static readonly Dictionary<uint, Stack<IntPtr>> s_freeBlocks = new Dictionary<uint, Stack<IntPtr>>();

    [DllImport("libc", SetLastError = true)]
    static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

    [DllImport("libc")]
    static extern int munmap(IntPtr addr, UIntPtr length);

    static void MapArena()
    {
        if (IntPtr.Size == 4)
        {
            // A 32-bit process: every address already fits an engine slot.
            s_arenaBase = (byte*)Marshal.AllocHGlobal((IntPtr)(64 << 20));
            s_arenaNext = s_arenaBase;
            s_arenaEnd = s_arenaBase + (64 << 20);
            return;
        }
        const int PROT_READ_WRITE = 3, MAP_PRIVATE = 0x02, MAP_ANONYMOUS = 0x20, MAP_NORESERVE = 0x4000, MAP_FIXED_NOREPLACE = 0x100000;
        foreach (long hint in new[] { 0x10000000L, 0x20000000L, 0x40000000L })
        {
            IntPtr p = mmap((IntPtr)hint, (UIntPtr)(ulong)ArenaSize, PROT_READ_WRITE,
                MAP_PRIVATE | MAP_ANONYMOUS | MAP_NORESERVE | MAP_FIXED_NOREPLACE, -1, IntPtr.Zero);
            if (p == (IntPtr)hint)
            {
                s_arenaBase = (byte*)p;
                s_arenaNext = s_arenaBase;
                s_arenaEnd = s_arenaBase + ArenaSize;
                return;
            }
            // An older kernel treats the flag as a hint and may map elsewhere: give that back.
            if (p != (IntPtr)(-1))
                munmap(p, (UIntPtr)(ulong)ArenaSize);
        }
        throw new OutOfMemoryException("no address range below 2 GiB is free for the engine's objects");
    }

    /// <summary>
    /// operator new: a zeroed, 16-aligned block whose address fits a 4-byte slot.
    /// </summary>
    internal static void* @new(uint size)
    {
        uint rounded = (Math.Max(size, 1u) + 15u) & ~15u;
        lock (s_arenaLock)
        {
            if (s_arenaBase == null)
                MapArena();
            byte* block;
            if (s_freeBlocks.TryGetValue(rounded, out Stack<IntPtr> free) && free.Count > 0)
            {
                block = (byte*)free.Pop();
            }
            else
            {
                if (s_arenaNext + BlockHeader + rounded > s_arenaEnd)
                    throw new OutOfMemoryException("the engine arena is full");
                block = s_arenaNext;
                s_arenaNext += BlockHeader + rounded;
                *(uint*)block = rounded;
            }
            byte* user = block + BlockHeader;
            for (ulong* q = (ulong*)user; q < (ulong*)(user + rounded); q++)
                *q = 0;
            return user;
        }
    }

    /// <summary>
    /// malloc and operator new[]: the same arena.
    /// </summary>
    internal static void* malloc(uint size)
    {
        return @new(size);
    }

    /// <summary>
    /// operator delete: the block goes back to the free list of its size. Null is ignored.
    /// </summary>
    internal static void delete(void* p)
    {
        if (p == null)
            return;
        byte* block = (byte*)p - BlockHeader;
        lock (s_arenaLock)
        {
            if (block < s_arenaBase || block >= s_arenaNext)
                return;
            uint rounded = *(uint*)block;
            if (!s_freeBlocks.TryGetValue(rounded, out Stack<IntPtr> free))
                s_freeBlocks[rounded] = free = new Stack<IntPtr>();
            free.Push((IntPtr)block);
        }
    }

    internal static void delete(uint p)
    {
        delete((void*)p);
    }
}
