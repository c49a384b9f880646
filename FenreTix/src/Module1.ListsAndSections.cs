/*
 * Reads and writes fields of native objects directly through byte offsets from raw pointers, and
 * stores every link and pointer as a 32-bit int. Beam state, key codes and feature flags live in
 * one global block, guarded by the critical section at offset 8. A set of singly linked list
 * helpers serves nodes, segments, collections and sections alike: a list head's first int points
 * at the first element, and each element's first int points at the next, with 0 ending the list.
 * Program-level walks over beams, regions, segments and collections take the program's critical
 * section at offset 3220. Two tables map unit/beam pairs between the U4 and C6 layouts.
 */
using System;
using Microsoft.VisualC;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Stores an on/off byte for one unit/beam pair at offset 2579 + unit*9 + beam. It acts only
    /// when the stored byte actually changes, from 0 to true or from 1 to false; only then does it
    /// forward the change and possibly send a keystroke. A byte holding any other value is left
    /// alone. The byte at 2667 is set to 1 on every call, changed or not.
    /// </summary>
    internal unsafe static void SetBeamEnabled(CGlobal* a, int nSource, int nUnit, int nBeam, [MarshalAs(UnmanagedType.U1)] bool fOn)
    {
        bool h = true;
        // The lock covers the test, the write and the forwarding together, so two callers taking
        // the same lock cannot both see the old value and both forward the same change.
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((nint)a + 8));
        // Example: unit 1, beam 3 gives 1*9+3 = 12, so the flag sits at byte 2591. There is no
        // range check here, unlike GetBeamCode.
        CGlobal* d = (CGlobal*)((nint)a + (nUnit * 9 + nBeam) + 2579);
        // h is just true, so the test reads: turn on only if currently 0, turn off only if
        // currently 1.
        if ((fOn == h && *(byte*)d == 0) || (!fOn && *(byte*)d == 1))
        {
            *(bool*)d = fOn;
            ForwardBeamChange(a, nSource, nUnit, nBeam, fOn);
            // When bit value 2 is set in nSource, the keystroke is suppressed and the change is
            // only recorded and forwarded.
            if ((nSource & 2) == 0)
            {
                // Converts the unit with GetCtrlRef before addressing the key stroker, whereas
                // SetBeamKeyDown passes its unit unchanged.
                SendBeamKeystroke((CKeyStroker*)((nint)a + 2752), GetCtrlRef(a, (uint)nUnit), (uint)nBeam, fOn);
            }
        }
        *(sbyte*)((nint)a + 2667) = 1;
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((nint)a + 8));
    }

    /// <summary>
    /// This setter and the five after it each write one byte flag at consecutive offsets 3084 to
    /// 3089, next to the byte at 3083 that IsGlobalDisabled reads. None of them takes the lock at
    /// offset 8.
    /// </summary>
    internal unsafe static void SetDisablePlaylist(CGlobal* a, [MarshalAs(UnmanagedType.U1)] bool bDisable)
    {
        *(bool*)((nint)a + 3084) = bDisable;
    }

    internal unsafe static void SetDisableVolume(CGlobal* a, [MarshalAs(UnmanagedType.U1)] bool bDisable)
    {
        *(bool*)((nint)a + 3085) = bDisable;
    }

    internal unsafe static void SetDisableRecord(CGlobal* a, [MarshalAs(UnmanagedType.U1)] bool bDisable)
    {
        *(bool*)((nint)a + 3086) = bDisable;
    }

    internal unsafe static void SetDisableSwap(CGlobal* a, [MarshalAs(UnmanagedType.U1)] bool bDisable)
    {
        *(bool*)((nint)a + 3087) = bDisable;
    }

    internal unsafe static void SetDisableRhythm(CGlobal* a, [MarshalAs(UnmanagedType.U1)] bool bDisable)
    {
        *(bool*)((nint)a + 3088) = bDisable;
    }

    internal unsafe static void SetDisableVocalMute(CGlobal* a, [MarshalAs(UnmanagedType.U1)] bool bDisable)
    {
        *(bool*)((nint)a + 3089) = bDisable;
    }

    /// <summary>
    /// All parameters except dwUser are ignored; dwUser is passed straight to PollDevices as the
    /// value to poll with.
    /// </summary>
    internal unsafe static void TimerCallback(uint wTimerID, uint msg, uint dwUser, uint dw1, uint dw2)
    {
        PollDevices(dwUser);
    }

    /// <summary>
    /// Reads one int from a 3-by-9 table of 12-byte records that starts at offset 2756. Because the
    /// key stroker sits at 2752 and GetKeyCode reads stroker + index*12 + 4, this reads the same
    /// int as GetKeyCode on that stroker. Example: unit 2, beam 8 gives index 26 and offset 2756 +
    /// 312 = 3068. Negative arguments become huge after the uint cast and fall into the 0 result.
    /// </summary>
    internal unsafe static int GetBeamCode(CGlobal* a, int nUnit, int nBeam)
    {
        uint d;
        if ((uint)nUnit < 3u && (uint)nBeam < 9u)
        {
            d = (uint)(*(int*)((nint)a + (nUnit * 9 + nBeam) * 12 + 2756));
        }
        else
        {
            d = 0u;
        }
        return (int)d;
    }

    internal unsafe static void SetBeamCode(CGlobal* a, int nUnit, int nBeam, int nCode)
    {
        // Out-of-range pairs are ignored silently, with no error returned.
        if ((uint)nUnit < 3u && (uint)nBeam < 9u)
        {
            *(int*)((nint)a + (nUnit * 9 + nBeam) * 12 + 2756) = nCode;
        }
    }

    /// <summary>
    /// Unlike SetBeamEnabled, this takes no lock, checks no stored state and always sends the
    /// keystroke, even when the key is already in that state.
    /// </summary>
    internal unsafe static void SetBeamKeyDown(CGlobal* a, int nUnit, int nBeam, [MarshalAs(UnmanagedType.U1)] bool bDown)
    {
        SendBeamKeystroke((CKeyStroker*)((nint)a + 2752), (uint)nUnit, (uint)nBeam, bDown);
    }

    /// <summary>
    /// Writes the int at stroker + (unit*9 + beam)*12 + 4, the same cell that GetBeamCode reads
    /// through the global block. Pairs outside 3-by-9 are ignored.
    /// </summary>
    internal unsafe static void SetKeyCode(CKeyStroker* a, uint dwUnit, uint dwBeam, uint dwCode)
    {
        if (dwUnit < 3u && dwBeam < 9u)
        {
            *(int*)((nint)a + (int)((dwUnit * 9u + dwBeam) * 12u) + 4) = (int)dwCode;
        }
    }

    /// <summary>
    /// Returns 0 for pairs outside 3-by-9, which cannot be told apart from a stored code of 0.
    /// </summary>
    internal unsafe static uint GetKeyCode(CKeyStroker* a, uint dwUnit, uint dwBeam)
    {
        if (dwUnit < 3u && dwBeam < 9u)
        {
            return (uint)(*(int*)((nint)a + (int)((dwUnit * 9u + dwBeam) * 12u) + 4));
        }
        return 0u;
    }

    /// <summary>
    /// The enabled flag is the stroker's first byte; for the stroker embedded in the global block,
    /// that is the global byte at 2752.
    /// </summary>
    internal unsafe static void SetKeyStrokerEnabled(CKeyStroker* a, [MarshalAs(UnmanagedType.U1)] bool bEnabled)
    {
        *(bool*)a = bEnabled;
    }

    /// <summary>
    /// Swaps the two bytes: for example, 0x1234 becomes 0x3412.
    /// </summary>
    internal static ushort wSwap(ushort w)
    {
        return (ushort)((ushort)((uint)w << 8 & 0xff00u) | (uint)((int)w >> 8));
    }

    /// <summary>
    /// Reverses all four bytes. Trace for 0x11223344: (0x3300 | 0x33440000) &lt;&lt; 8 truncates to
    /// 0x44330000, and (0x220000 | 0x1122) &gt;&gt; 8 gives 0x2211; OR-ed together they give
    /// 0x44332211.
    /// </summary>
    internal static uint dwSwap(uint dw)
    {
        return ((dw & 0xff00u | dw << 16) << 8) | ((dw & 0xff0000u | dw >> 16) >> 8);
    }

    /// <summary>
    /// Zeroes seven header fields: the ints at 0, 4, 8, 12, 20 and 24 and a byte at 16. It then
    /// fills five parallel 16-int arrays that start at offsets 28, 92, 156, 220 and 284. The first,
    /// fourth and fifth arrays are set to -1; the second and third are set to 0. It returns the
    /// same pointer so the call can be chained.
    /// </summary>
    internal unsafe static CMidiFileParser* ResetParser(CMidiFileParser* a)
    {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        *(int*)((nint)a + 12) = 0;
        *(sbyte*)((nint)a + 16) = 0;
        *(int*)((nint)a + 20) = 0;
        *(int*)((nint)a + 24) = 0;
        var d = (CMidiFileParser*)((nint)a + 28);
        uint h = 16u;
        // Each pass handles index k of all five arrays at once. The arrays are 64 bytes apart, so
        // the offsets 0, 64, 128, 192 and 256 from d address the same slot in each.
        do
        {
            *(int*)((nint)d + 256) = -1;
            *(int*)d = -1;
            *(int*)((nint)d + 192) = -1;
            *(int*)((nint)d + 64) = 0;
            *(int*)((nint)d + 128) = 0;
            d = (CMidiFileParser*)((nint)d + 4);
            h--;
        }
        while (h > 0u);
        return a;
    }

    /// <summary>
    /// The first int is treated as an open file handle and passed to fclose only when it is
    /// nonzero. A parser fresh from ResetParser therefore closes nothing.
    /// </summary>
    internal unsafe static void CloseMidiFile(CMidiFileParser* a)
    {
        uint d = (uint)(*(int*)a);
        if (d != 0u)
        {
            fclose(d);
        }
    }

    /// <summary>
    /// Compares the given string byte by byte, case-sensitively, against 16 name slots of 40 bytes
    /// each, starting at offset 288. It returns true on the first exact match, including the
    /// terminator, and false after all 16 slots fail. An empty string matches an empty slot.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool MatchPattern(CMix* a, sbyte* pszDLSCollection)
    {
        int v = 0;
        sbyte w = *pszDLSCollection;
        var t = (CMix*)((nint)a + 288);
        // p is the distance from the string to the current slot, so p + i addresses the slot
        // character at the same index as i. It advances by 40 together with t whenever the search
        // moves to the next slot.
        int p = (int)((nint)a - (nint)pszDLSCollection + 288);
        while (true)
        {
            var i = pszDLSCollection;
            sbyte d = *(sbyte*)t;
            sbyte h = w;
            // Entering only when d >= h and then looping while d <= h keeps the walk going only
            // while the characters are equal. Reaching a shared 0 means the whole name matched;
            // any difference exits and moves on to the next slot.
            if (d >= h)
            {
                while (d <= h)
                {
                    if (d == 0)
                    {
                        return true;
                    }
                    i = (sbyte*)((nint)i + 1);
                    d = *(sbyte*)(p + (nint)i);
                    h = *i;
                    if (d < h)
                    {
                        break;
                    }
                }
            }
            v++;
            t = (CMix*)((nint)t + 40);
            p += 40;
            if (v >= 16)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// The 40-byte limit matches the slot size that MatchPattern scans. As with any strcpy_s call,
    /// a source that does not fit with its terminator makes the call fail, and the error code is
    /// returned.
    /// </summary>
    internal unsafe static int CopyName(Native.NameBuffer* _Dest, sbyte* _Source)
    {
        return strcpy_s((sbyte*)_Dest, 40u, _Source);
    }

    /// <summary>
    /// Tests bit 0 of the flags word at offset 4. The Find and Mark helpers below use the same bit,
    /// with bit 1 serving as a separate tag.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsMarked(CMyNode* a)
    {
        return (byte)(*(int*)((nint)a + 4) & 1) != 0;
    }

    /// <summary>
    /// Walks the whole list counting links; an empty head returns 0.
    /// </summary>
    internal unsafe static uint CountNodes(CMyList* a)
    {
        CMyNode* d;
        uint h = 0u;
        d = (CMyNode*)(*(int*)a);
        if (d != null)
        {
            do
            {
                h++;
                d = (CMyNode*)(*(int*)d);
            }
            while (d != null);
        }
        return h;
    }

    /// <summary>
    /// Unlinks pNode and zeroes its link, returning true, or returns false when pNode is not in the
    /// list. Removing the first node needs its own branch because its predecessor is the list head
    /// itself, not a node.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool RemoveNode(CMyList* a, CMyNode* pNode)
    {
        CMyNode* d;
        int h;
        uint i = (uint)(*(int*)a);
        if ((nint)pNode != (nint)(nuint)i)
        {
            d = (CMyNode*)i;
            if (d != null)
            {
                do
                {
                    h = *(int*)d;
                    if (h == (nint)pNode)
                    {
                        *(int*)d = *(int*)pNode;
                        *(int*)pNode = 0;
                        return true;
                    }
                    d = (CMyNode*)h;
                }
                while (d != null);
            }
        }
        else
        {
            *(int*)a = *(int*)pNode;
            *(int*)pNode = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Detaches and returns the first node, or null on an empty list. The popped node keeps its old
    /// link value.
    /// </summary>
    internal unsafe static CMyNode* PopNode(CMyList* a)
    {
        CMyNode* d = (CMyNode*)(*(int*)a);
        if (d != null)
        {
            *(int*)a = *(int*)d;
        }
        return d;
    }

    /// <summary>
    /// Zero-based lookup. Example: on a three-node list, index 1 returns the second node, and index
    /// 5 walks off the end and returns null. An empty list returns null for any index.
    /// </summary>
    internal unsafe static CMyNode* GetNodeAt(CMyList* a, uint dwIndex)
    {
        CMyNode* d = (CMyNode*)(*(int*)a);
        if (d != null)
        {
            while (dwIndex != 0u)
            {
                d = (CMyNode*)(*(int*)d);
                dwIndex--;
                if (d == null)
                {
                    break;
                }
            }
        }
        return d;
    }

    /// <summary>
    /// Returns null for an empty list; otherwise it follows links until one is 0.
    /// </summary>
    internal unsafe static CMyNode* GetLastNode(CMyList* a)
    {
        CMyNode* d = (CMyNode*)(*(int*)a);
        if (d != null)
        {
            int h = *(int*)d;
            if (h != 0)
            {
                do
                {
                    d = (CMyNode*)h;
                    h = *(int*)d;
                }
                while (h != 0);
            }
        }
        return d;
    }

    /// <summary>
    /// Returns the zero-based position of pNode. If pNode is absent, the walk runs off the end and
    /// returns the node count: 3 for a three-node list, the same value as one past the last index.
    /// An empty list returns 0.
    /// </summary>
    internal unsafe static uint IndexOfNode(CMyList* a, CMyNode* pNode)
    {
        CMyNode* d;
        uint h = 0u;
        d = (CMyNode*)(*(int*)a);
        if (d != null)
        {
            while ((nint)d != (nint)pNode)
            {
                h++;
                d = (CMyNode*)(*(int*)d);
                if (d == null)
                {
                    break;
                }
            }
        }
        return h;
    }

    /// <summary>
    /// Inserts pNode so that it ends up at index dwPosition. Position 0 or an empty list pushes it
    /// at the front; a position past the end appends it after the last node.
    /// </summary>
    internal unsafe static void InsertNodeAt(CMyList* a, CMyNode* pNode, uint dwPosition)
    {
        CMyNode* d;
        int h;
        uint i = (uint)(*(int*)a);
        if (dwPosition != 0u && i != 0u)
        {
            d = (CMyNode*)i;
            if (d != null)
            {
                // Trace for list A,B,C with position 2: d=A and the position drops to 1; d moves
                // to B and the position drops to 0; the loop stops, and pNode is linked after B,
                // giving A,B,X,C.
                do
                {
                    dwPosition--;
                    if (dwPosition == 0u)
                    {
                        break;
                    }
                    h = *(int*)d;
                    if (h == 0)
                    {
                        break;
                    }
                    d = (CMyNode*)h;
                }
                while (d != null);
                if (d != null)
                {
                    *(int*)pNode = *(int*)d;
                    *(int*)d = (int)pNode;
                }
            }
            return;
        }
        *(int*)pNode = *(int*)a;
        *(int*)a = (int)pNode;
    }

    /// <summary>
    /// Walks to the tail and links pNode there, or makes it the head of an empty list. Its own link
    /// is then zeroed so the list stays terminated even if pNode carried an old link.
    /// </summary>
    internal unsafe static void AppendNode(CMyList* a, CMyNode* pNode)
    {
        int d;
        CMyNode* h;
        uint i = (uint)(*(int*)a);
        if (i != 0u)
        {
            h = (CMyNode*)i;
            d = *(int*)h;
            if (d != 0)
            {
                do
                {
                    h = (CMyNode*)d;
                    d = *(int*)h;
                }
                while (d != 0);
            }
            *(int*)h = (int)pNode;
        }
        else
        {
            *(int*)a = (int)pNode;
        }
        *(int*)pNode = 0;
    }

    /// <summary>
    /// Writes whole flags words rather than single bits: the first node gets exactly 1 and every
    /// other node gets 0, which also clears any bit-1 tag.
    /// </summary>
    internal unsafe static void MarkFirstOnly(CMyList* a)
    {
        CMyNode* d = (CMyNode*)(*(int*)a);
        if (d != null)
        {
            *(int*)((nint)d + 4) = 1;
            d = (CMyNode*)(*(int*)d);
            if (d != null)
            {
                do
                {
                    *(int*)((nint)d + 4) = 0;
                    d = (CMyNode*)(*(int*)d);
                }
                while (d != null);
            }
        }
    }

    /// <summary>
    /// Sets every flags word to 0, removing both the mark bit and the tag bit.
    /// </summary>
    internal unsafe static void ClearMarks(CMyList* a)
    {
        CMyNode* d = (CMyNode*)(*(int*)a);
        if (d != null)
        {
            do
            {
                *(int*)((nint)d + 4) = 0;
                d = (CMyNode*)(*(int*)d);
            }
            while (d != null);
        }
    }

    /// <summary>
    /// The first pass clears the bit-1 tag on every node; the second pass tags and returns the
    /// first node with bit 0 set. Afterwards at most one node carries the tag. It returns null,
    /// with all tags cleared, when no node is marked.
    /// </summary>
    internal unsafe static CMyNode* FindFirstMarkedAndTag(CMyList* a)
    {
        CMyNode* d;
        CMyNode* h = (CMyNode*)(*(int*)a);
        if (h != null)
        {
            do
            {
                *(int*)((nint)h + 4) &= -3;
                h = (CMyNode*)(*(int*)h);
            }
            while (h != null);
        }
        d = (CMyNode*)(*(int*)a);
        if (d != null)
        {
            do
            {
                if ((byte)(*(int*)((nint)d + 4) & 1) != 0)
                {
                    *(int*)((nint)d + 4) |= 2;
                    break;
                }
                d = (CMyNode*)(*(int*)d);
            }
            while (d != null);
        }
        return d;
    }

    /// <summary>
    /// Matches only a flags word exactly equal to 1, so a node that is already tagged (value 3) or
    /// has any other bit set is skipped. Other nodes' tags are not cleared. Example: flags 3 then 1
    /// returns the second node and sets it to 3.
    /// </summary>
    internal unsafe static CMyNode* FindFirstFlagged(CMyList* a)
    {
        CMyNode* d = (CMyNode*)(*(int*)a);
        if (d != null)
        {
            do
            {
                if (*(int*)((nint)d + 4) == 1)
                {
                    *(int*)((nint)d + 4) |= 2;
                    break;
                }
                d = (CMyNode*)(*(int*)d);
            }
            while (d != null);
        }
        return d;
    }

    /// <summary>
    /// Always walks the whole list and keeps the last node with bit 0 set; it returns null if none
    /// is marked.
    /// </summary>
    internal unsafe static CMyNode* FindLastMarked(CMyList* a)
    {
        CMyNode* d;
        CMyNode* h = null;
        d = (CMyNode*)(*(int*)a);
        if (d != null)
        {
            do
            {
                if ((*(int*)((nint)d + 4) & 1) != 0)
                {
                    h = d;
                }
                d = (CMyNode*)(*(int*)d);
            }
            while (d != null);
        }
        return h;
    }

    /// <summary>
    /// Frees the buffer whose pointer is the first int, then zeroes all three ints. A second call
    /// finds a zero pointer and frees nothing.
    /// </summary>
    internal unsafe static void ClearXmlString(TiXmlString* a)
    {
        uint d = (uint)(*(int*)a);
        if (d != 0u)
        {
            delete(d);
        }
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
    }

    /// <summary>
    /// Performs the same steps as ClearXmlString: free the buffer if it is set, then zero the three
    /// ints.
    /// </summary>
    internal unsafe static void ResetXmlString(TiXmlString* a)
    {
        uint d = (uint)(*(int*)a);
        if (d != 0u)
        {
            delete(d);
        }
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
    }

    internal unsafe static int GetNodeKind(TiXmlNode* a)
    {
        return *(int*)((nint)a + 16);
    }

    /// <summary>
    /// Constant-time insert at the head. Segments share the node layout with their link in the
    /// first int, which is why RemoveSegment and CountReferences walk them that way.
    /// </summary>
    internal unsafe static void PushSegment(CSegmentList* a, CSegment* pSegment)
    {
        *(int*)pSegment = *(int*)a;
        *(int*)a = (int)pSegment;
    }

    /// <summary>
    /// Works like RemoveNode but reports nothing; a segment not in the list leaves the list
    /// untouched.
    /// </summary>
    internal unsafe static void RemoveSegment(CSegmentList* a, CSegment* pSegment)
    {
        CMyNode* d;
        int h;
        uint i = (uint)(*(int*)a);
        if ((nint)pSegment != (nint)(nuint)i)
        {
            d = (CMyNode*)i;
            if (d != null)
            {
                do
                {
                    h = *(int*)d;
                    if (h == (nint)pSegment)
                    {
                        *(int*)d = *(int*)pSegment;
                        *(int*)pSegment = 0;
                        break;
                    }
                    d = (CMyNode*)h;
                }
                while (d != null);
            }
        }
        else
        {
            *(int*)a = *(int*)pSegment;
            *(int*)pSegment = 0;
        }
    }

    /// <summary>
    /// Returns the address of a wide-character buffer inside the collection object, not a copy, so
    /// writes through it change the object.
    /// </summary>
    internal unsafe static char* GetCollectionNameBuffer(CCollection* a)
    {
        return (char*)((nint)a + 864);
    }

    internal unsafe static IDirectMusicCollection* GetDirectMusicCollection(CCollection* a)
    {
        return (IDirectMusicCollection*)(*(int*)((nint)a + 12));
    }

    /// <summary>
    /// The used flag is byte 1409, right next to the loaded flag at byte 1410 that
    /// IsCollectionLoaded reads.
    /// </summary>
    internal unsafe static void SetCollectionUsed(CCollection* a, [MarshalAs(UnmanagedType.U1)] bool bUsed)
    {
        *(bool*)((nint)a + 1409) = bUsed;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsCollectionLoaded(CCollection* a)
    {
        return *(byte*)((nint)a + 1410) != 0;
    }

    /// <summary>
    /// Returns the address of the descriptor embedded at offset 16; the pointer is valid only while
    /// the collection object lives.
    /// </summary>
    internal unsafe static _DMUS_OBJECTDESC* GetCollectionDesc(CCollection* a)
    {
        return (_DMUS_OBJECTDESC*)((nint)a + 16);
    }

    /// <summary>
    /// Works like RemoveSegment for collections: it unlinks the collection and zeroes its link when
    /// found, and does nothing otherwise.
    /// </summary>
    internal unsafe static void RemoveCollection(CCollectionList* a, CCollection* pCollection)
    {
        CMyNode* d;
        int h;
        uint i = (uint)(*(int*)a);
        if ((nint)pCollection != (nint)(nuint)i)
        {
            d = (CMyNode*)i;
            if (d != null)
            {
                do
                {
                    h = *(int*)d;
                    if (h == (nint)pCollection)
                    {
                        *(int*)d = *(int*)pCollection;
                        *(int*)pCollection = 0;
                        break;
                    }
                    d = (CMyNode*)h;
                }
                while (d != null);
            }
        }
        else
        {
            *(int*)a = *(int*)pCollection;
            *(int*)pCollection = 0;
        }
    }

    /// <summary>
    /// Returns the link in the first int, which is null for the last section.
    /// </summary>
    internal unsafe static CSection* GetNextSection(CSection* a)
    {
        return (CSection*)(*(int*)a);
    }

    /// <summary>
    /// Copies at most 260 characters into the 260-byte name field. Under strncpy_s rules, a name
    /// that cannot fit with its terminator makes the call report an error instead of storing a
    /// truncated name.
    /// </summary>
    internal unsafe static void SetSectionName(CSection* a, sbyte* pszName)
    {
        strncpy_s((sbyte*)((nint)a + 8), 260u, pszName, 260u);
    }

    /// <summary>
    /// Length and start are plain ints at offsets 268 and 272, read and written with no checks.
    /// </summary>
    internal unsafe static int GetSectionLength(CSection* a)
    {
        return *(int*)((nint)a + 268);
    }

    internal unsafe static void SetSectionLength(CSection* a, int mtLength)
    {
        *(int*)((nint)a + 268) = mtLength;
    }

    internal unsafe static int GetSectionStart(CSection* a)
    {
        return *(int*)((nint)a + 272);
    }

    internal unsafe static void SetSectionStart(CSection* a, int mtStart)
    {
        *(int*)((nint)a + 272) = mtStart;
    }

    /// <summary>
    /// The section list's first int is the head pointer; ClearSectionList zeroes it, which makes
    /// this return null.
    /// </summary>
    internal unsafe static CSection* GetFirstSection(CSectionList* a)
    {
        return (CSection*)(*(int*)a);
    }

    /// <summary>
    /// Links pSection in front of the current head, in constant time.
    /// </summary>
    internal unsafe static void PushSection(CSectionList* a, CSection* pSection)
    {
        *(int*)pSection = *(int*)a;
        *(int*)a = (int)pSection;
    }

    /// <summary>
    /// Walks to the tail, links pSection there, and zeroes pSection's link so it terminates the
    /// list.
    /// </summary>
    internal unsafe static void AppendSection(CSectionList* a, CSection* pSection)
    {
        int d;
        CMyNode* h;
        uint i = (uint)(*(int*)a);
        if (i != 0u)
        {
            h = (CMyNode*)i;
            d = *(int*)h;
            if (d != 0)
            {
                do
                {
                    h = (CMyNode*)d;
                    d = *(int*)h;
                }
                while (d != 0);
            }
            *(int*)h = (int)pSection;
        }
        else
        {
            *(int*)a = (int)pSection;
        }
        *(int*)pSection = 0;
    }

    /// <summary>
    /// Returns null on an empty list; the popped section keeps its old link.
    /// </summary>
    internal unsafe static CSection* PopSection(CSectionList* a)
    {
        CMyNode* d = (CMyNode*)(*(int*)a);
        if (d != null)
        {
            *(int*)a = *(int*)d;
        }
        return (CSection*)d;
    }

    /// <summary>
    /// Returns null on an empty list; otherwise it follows links until one is 0.
    /// </summary>
    internal unsafe static CSection* GetLastSection(CSectionList* a)
    {
        CMyNode* d = (CMyNode*)(*(int*)a);
        if (d != null)
        {
            int h = *(int*)d;
            if (h != 0)
            {
                do
                {
                    d = (CMyNode*)h;
                    h = *(int*)d;
                }
                while (h != 0);
            }
        }
        return (CSection*)d;
    }

    /// <summary>
    /// Zero-based: index 0 returns the head, and an index past the end returns null.
    /// </summary>
    internal unsafe static CSection* GetSectionAt(CSectionList* a, uint dwIndex)
    {
        CMyNode* d;
        uint h = dwIndex;
        d = (CMyNode*)(*(int*)a);
        if (d != null)
        {
            while (h != 0u)
            {
                d = (CMyNode*)(*(int*)d);
                h--;
                if (d == null)
                {
                    break;
                }
            }
        }
        return (CSection*)d;
    }

    /// <summary>
    /// The 260-byte name sits at offset 768; the same strncpy_s limits as SetSectionName apply.
    /// </summary>
    internal unsafe static void SetBeamName(CBeam* a, sbyte* pszName)
    {
        strncpy_s((sbyte*)((nint)a + 768), 260u, pszName, 260u);
    }

    internal unsafe static int GetBeamPriority(CBeam* a)
    {
        return *(int*)((nint)a + 388);
    }

    /// <summary>
    /// Returns the address of the region list head embedded at offset 36; CountReferences and
    /// RenameRegion read the first region from that same offset.
    /// </summary>
    internal unsafe static CRegionList* GetBeamRegions(CBeam* a)
    {
        return (CRegionList*)((nint)a + 36);
    }

    internal unsafe static uint GetBeamOffset(CBeam* a)
    {
        return (uint)(*(int*)((nint)a + 44));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsBeamActive(CBeam* a)
    {
        return *(byte*)((nint)a + 56) != 0;
    }

    /// <summary>
    /// Copies the active byte at 56 into the saved byte at 57, overwriting any earlier saved value.
    /// </summary>
    internal unsafe static void SaveBeamState(CBeam* a)
    {
        *(byte*)((nint)a + 57) = *(byte*)((nint)a + 56);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsBeamSaved(CBeam* a)
    {
        return *(byte*)((nint)a + 57) != 0;
    }

    /// <summary>
    /// Copies the saved byte back into the active byte, clears the saved byte, and returns the
    /// restored state. A second restore without a new save therefore sets the beam inactive and
    /// returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool RestoreBeamState(CBeam* a)
    {
        *(byte*)((nint)a + 56) = *(byte*)((nint)a + 57);
        *(sbyte*)((nint)a + 57) = 0;
        return *(byte*)((nint)a + 56) != 0;
    }

    /// <summary>
    /// The value at offset 396 is the bit mask that FindBeamByMask tests.
    /// </summary>
    internal unsafe static void SetBeamX(CBeam* a, uint dwX)
    {
        *(int*)((nint)a + 396) = (int)dwX;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsBeamEnabled(CBeam* a)
    {
        return *(byte*)((nint)a + 48) != 0;
    }

    internal unsafe static void SetBeamVolume(CBeam* a, int lVolume)
    {
        *(int*)((nint)a + 32) = lVolume;
    }

    /// <summary>
    /// The performance and loader pointers are the first two ints of the audio object;
    /// CreateAudioEngine zeroes both before CreatePerformance runs.
    /// </summary>
    internal unsafe static IDirectMusicPerformance8* GetPerformance(CAudio* a)
    {
        return (IDirectMusicPerformance8*)(*(int*)a);
    }

    internal unsafe static IDirectMusicLoader8* GetLoader(CAudio* a)
    {
        return (IDirectMusicLoader8*)(*(int*)((nint)a + 4));
    }

    /// <summary>
    /// RefreshMusicTime refreshes the shared tick value CurrentMusicTime before it is read.
    /// </summary>
    internal unsafe static uint GetAudioTickCount(CAudio* a)
    {
        RefreshMusicTime(a);
        return CurrentMusicTime;
    }

    /// <summary>
    /// The flag at 532 starts at 0 when CreateAudioEngine builds the object.
    /// </summary>
    internal unsafe static void SetAudioEnabled(CAudio* a, [MarshalAs(UnmanagedType.U1)] bool fEnable)
    {
        *(bool*)((nint)a + 532) = fEnable;
    }

    /// <summary>
    /// The section list head is embedded at 1128, next to the collection list head at 1124; beams
    /// start from the pointer at 1176.
    /// </summary>
    internal unsafe static CSectionList* GetSectionList(CProgram* a)
    {
        return (CSectionList*)((nint)a + 1128);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsProgramLocked(CProgram* a)
    {
        return *(byte*)((nint)a + 2677) != 0;
    }

    /// <summary>
    /// Returns the stored pointer at 3216 as it is; it may be null.
    /// </summary>
    internal unsafe static IDirectMusicAudioPath* GetAudioPath(CProgram* a)
    {
        return (IDirectMusicAudioPath*)(*(int*)((nint)a + 3216));
    }

    /// <summary>
    /// Copies the path into the 260-character buffer at 2696. CountReferences counts the path only
    /// when its first wide character there is nonzero.
    /// </summary>
    internal unsafe static void SetProgramPath(CProgram* a, char* pwzPathName)
    {
        wcscpy_s((char*)((nint)a + 2696), 260u, pwzPathName);
    }

    internal unsafe static CCollectionList* GetCollectionList(CProgram* a)
    {
        return (CCollectionList*)((nint)a + 1124);
    }

    internal unsafe static int GetActiveBeamCount(CGlobal* a)
    {
        return *(int*)((nint)a + 3096);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsGlobalDisabled(CGlobal* a)
    {
        return *(byte*)((nint)a + 3083) != 0;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal unsafe static ISampleGrabberCB* ToCallback(ISampleGrabberCB* a)
    {
        return a;
    }

    /// <summary>
    /// This and the next two helpers zero only the head pointer, leaving the list empty without
    /// freeing or unlinking the former nodes. Each returns its argument.
    /// </summary>
    internal unsafe static CCollectionList* ClearCollectionList(CCollectionList* a)
    {
        *(int*)a = 0;
        return a;
    }

    internal unsafe static CSectionList* ClearSectionList(CSectionList* a)
    {
        *(int*)a = 0;
        return a;
    }

    internal unsafe static CBeamList* ClearBeamList(CBeamList* a)
    {
        *(int*)a = 0;
        return a;
    }

    /// <summary>
    /// Creates the audio object only once, under the program lock. The field at 1612 stays non-null
    /// afterwards, so later calls do nothing. The count at 528 starts at 0 and is raised to 1 after
    /// CreatePerformance.
    /// </summary>
    internal unsafe static void CreateAudioEngine(CProgram* a, uint dwLatency, uint dwPeriod)
    {
        CAudio* d;
        CAudio* h;
        CAudio* i;
        var p = (CProgram*)((nint)a + 3220);
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)p);
        if (*(int*)((nint)a + 1612) == 0)
        {
            // 536 bytes covers the highest field written, the flag at offset 532.
            d = (CAudio*)@new(536u);
            bool t = false;
            // If initialization throws, t stays false and the finally block frees the new object
            // before the exception leaves.
            try
            {
                if (d != null)
                {
                    *(int*)((nint)d + 4) = 0;
                    *(int*)d = 0;
                    *(int*)((nint)d + 528) = 0;
                    // AudioRefCount is a shared counter raised once for each audio object actually
                    // allocated.
                    AudioRefCount++;
                    *(sbyte*)((nint)d + 532) = 0;
                    *(short*)((nint)d + 8) = 0;
                    h = d;
                }
                else
                {
                    h = null;
                }
                t = true;
            }
            finally
            {
                if (!t)
                {
                    delete(d);
                }
            }
            *(int*)((nint)a + 1612) = (int)h;
            // CreatePerformance runs after the pointer is stored, but still inside the lock, so
            // other callers cannot see the object half built.
            if (h != null)
            {
                CreatePerformance(h, dwLatency, dwPeriod);
                // The object is read back through the stored field, which is still the same object
                // because the lock has been held throughout.
                i = (CAudio*)(*(int*)((nint)a + 1612));
                *(int*)((nint)i + 528) = *(int*)((nint)i + 528) + 1;
            }
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)p);
    }

    /// <summary>
    /// Compares the stored prefix at 2404 with the start of pszFilePath, case-insensitively. If the
    /// whole prefix matches, it copies the rest of the path into pszRelPath and returns true.
    /// Example: prefix "C:\Songs\" with path "c:\songs\a.mid" yields "a.mid". An empty prefix
    /// copies the full path; a path shorter than the prefix fails when its terminator meets a
    /// nonzero prefix character.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool TryGetRelativePath(CProgram* a, sbyte* pszFilePath, sbyte* pszRelPath)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((nint)a + 3220));
        uint d = 0u;
        if (*(sbyte*)((nint)a + 2404) != 0)
        {
            do
            {
                if (tolower(*(sbyte*)((nint)a + 2404 + (int)d)) != tolower(*(sbyte*)((int)d + (nint)pszFilePath)))
                {
                    // The lock must be released on this early exit as well as at the end;
                    // otherwise later callers would block.
                    LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((nint)a + 3220));
                    return false;
                }
                d++;
            }
            while (*(sbyte*)((nint)a + 2404 + (int)d) != 0);
        }
        strncpy_s(pszRelPath, 260u, (sbyte*)((int)d + (nint)pszFilePath), 260u);
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((nint)a + 3220));
        return true;
    }

    /// <summary>
    /// Maps a U4 unit/beam pair to its C6 pair. Any pair not listed, including any unit other than
    /// 0 to 2, yields 2/8. The mapping is not one-to-one: U4 1/4 and 2/4 both give C6 1/6, and U4
    /// 1/5 and 2/5 both give 1/7.
    /// </summary>
    internal unsafe static void ConvertU4ToC6(int nUnit, int nBeam, int* nC6Unit, int* nC6Beam)
    {
        *nC6Unit = 2;
        *nC6Beam = 8;
        switch (nUnit)
        {
        case 0:
        {
            switch (nBeam)
            {
            case 0:
                *nC6Unit = 0;
                *nC6Beam = 0;
                break;
            case 1:
                *nC6Unit = 0;
                *nC6Beam = 1;
                break;
            case 2:
                *nC6Unit = 0;
                *nC6Beam = 2;
                break;
            case 3:
                *nC6Unit = 0;
                *nC6Beam = 3;
                break;
            case 4:
                *nC6Unit = 0;
                *nC6Beam = 6;
                break;
            case 5:
                *nC6Unit = 0;
                *nC6Beam = 7;
                break;
            case 6:
                *nC6Unit = 0;
                *nC6Beam = 8;
                break;
            }
            break;
        }
        case 1:
        {
            switch (nBeam)
            {
            case 0:
                *nC6Unit = 0;
                *nC6Beam = 4;
                break;
            case 1:
                *nC6Unit = 0;
                *nC6Beam = 5;
                break;
            case 2:
                *nC6Unit = 1;
                *nC6Beam = 0;
                break;
            case 3:
                *nC6Unit = 1;
                *nC6Beam = 1;
                break;
            case 4:
                *nC6Unit = 1;
                *nC6Beam = 6;
                break;
            case 5:
                *nC6Unit = 1;
                *nC6Beam = 7;
                break;
            }
            break;
        }
        case 2:
        {
            switch (nBeam)
            {
            case 0:
                *nC6Unit = 1;
                *nC6Beam = 2;
                break;
            case 1:
                *nC6Unit = 1;
                *nC6Beam = 3;
                break;
            case 2:
                *nC6Unit = 1;
                *nC6Beam = 4;
                break;
            case 3:
                *nC6Unit = 1;
                *nC6Beam = 5;
                break;
            case 4:
                *nC6Unit = 1;
                *nC6Beam = 6;
                break;
            case 5:
                *nC6Unit = 1;
                *nC6Beam = 7;
                break;
            }
            break;
        }
        }
    }

    /// <summary>
    /// Reverses ConvertU4ToC6 for the listed pairs, defaulting to 2/8. Example: C6 0/4 gives U4
    /// 1/0, and ConvertU4ToC6 maps 1/0 back to 0/4. Because C6 1/6 returns U4 1/4, a round trip
    /// from U4 2/4 comes back as 1/4. C6 unit 2 always gives 2/8.
    /// </summary>
    internal unsafe static void ConvertC6ToU4(int nUnit, int nBeam, int* nU4Unit, int* nU4Beam)
    {
        *nU4Unit = 2;
        *nU4Beam = 8;
        switch (nUnit)
        {
        case 0:
        {
            switch (nBeam)
            {
            case 0:
                *nU4Unit = 0;
                *nU4Beam = 0;
                break;
            case 1:
                *nU4Unit = 0;
                *nU4Beam = 1;
                break;
            case 2:
                *nU4Unit = 0;
                *nU4Beam = 2;
                break;
            case 3:
                *nU4Unit = 0;
                *nU4Beam = 3;
                break;
            case 4:
                *nU4Unit = 1;
                *nU4Beam = 0;
                break;
            case 5:
                *nU4Unit = 1;
                *nU4Beam = 1;
                break;
            case 6:
                *nU4Unit = 0;
                *nU4Beam = 4;
                break;
            case 7:
                *nU4Unit = 0;
                *nU4Beam = 5;
                break;
            case 8:
                *nU4Unit = 0;
                *nU4Beam = 6;
                break;
            }
            break;
        }
        case 1:
        {
            switch (nBeam)
            {
            case 0:
                *nU4Unit = 1;
                *nU4Beam = 2;
                break;
            case 1:
                *nU4Unit = 1;
                *nU4Beam = 3;
                break;
            case 2:
                *nU4Unit = 2;
                *nU4Beam = 0;
                break;
            case 3:
                *nU4Unit = 2;
                *nU4Beam = 1;
                break;
            case 4:
                *nU4Unit = 2;
                *nU4Beam = 2;
                break;
            case 5:
                *nU4Unit = 2;
                *nU4Beam = 3;
                break;
            case 6:
                *nU4Unit = 1;
                *nU4Beam = 4;
                break;
            case 7:
                *nU4Unit = 1;
                *nU4Beam = 5;
                break;
            }
            break;
        }
        }
    }

    /// <summary>
    /// Adds to the counter at loader offset 16 without resetting it first. It adds one when the
    /// program path is non-empty, one for each segment in every region of every beam, and one for
    /// each collection. No lock is taken during the walk.
    /// </summary>
    internal unsafe static void CountReferences(CProgram* a, CFileLoader* pLoader)
    {
        if (*(ushort*)((nint)a + 2696) != (short)0)
        {
            *(int*)((nint)pLoader + 16) = *(int*)((nint)pLoader + 16) + 1;
        }
        CBeam* h = (CBeam*)(*(int*)((nint)a + 1176));
        if (h != null)
        {
            do
            {
                CRegion* d = (CRegion*)(*(int*)((nint)h + 36));
                if (d != null)
                {
                    do
                    {
                        CSegment* p = (CSegment*)(*(int*)((nint)d + 8));
                        if (p != null)
                        {
                            do
                            {
                                *(int*)((nint)pLoader + 16) = *(int*)((nint)pLoader + 16) + 1;
                                p = (CSegment*)(*(int*)p);
                            }
                            while (p != null);
                        }
                        d = (CRegion*)(*(int*)d);
                    }
                    while (d != null);
                }
                h = (CBeam*)(*(int*)h);
            }
            while (h != null);
        }
        CCollection* i = (CCollection*)(*(int*)((nint)a + 1124));
        if (i != null)
        {
            do
            {
                *(int*)((nint)pLoader + 16) = *(int*)((nint)pLoader + 16) + 1;
                i = (CCollection*)(*(int*)i);
            }
            while (i != null);
        }
    }

    /// <summary>
    /// Under the program lock, renames every region in every beam whose name at offset 32 equals
    /// pszOldName, ignoring case, so all matches are renamed, not just the first.
    /// </summary>
    internal unsafe static void RenameRegion(CProgram* a, sbyte* pszOldName, sbyte* pszNewName)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((nint)a + 3220));
        CBeam* h = (CBeam*)(*(int*)((nint)a + 1176));
        if (h != null)
        {
            do
            {
                CRegion* d = (CRegion*)(*(int*)((nint)h + 36));
                if (d != null)
                {
                    do
                    {
                        if (_stricmp((sbyte*)((nint)d + 32), pszOldName) == 0)
                        {
                            strncpy_s((sbyte*)((nint)d + 32), 260u, pszNewName, 260u);
                        }
                        d = (CRegion*)(*(int*)d);
                    }
                    while (d != null);
                }
                h = (CBeam*)(*(int*)h);
            }
            while (h != null);
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((nint)a + 3220));
    }

    /// <summary>
    /// Returns the first beam whose mask at 396 shares at least one bit with dwIndex, or null.
    /// Example: a mask of 0x5 matches dwIndex 0x4. A dwIndex of 0 never matches, so it returns
    /// null.
    /// </summary>
    internal unsafe static CBeam* FindBeamByMask(CProgram* a, uint dwIndex)
    {
        CBeam* d = (CBeam*)(*(int*)((nint)a + 1176));
        if (d != null)
        {
            while ((*(int*)((nint)d + 396) & (int)dwIndex) == 0)
            {
                d = (CBeam*)(*(int*)d);
                if (d == null)
                {
                    break;
                }
            }
        }
        return d;
    }

    /// <summary>
    /// Under the program lock, returns the first beam in list order that passes the check below, or
    /// null. The lock is released before returning, so the beam's state can change after the call.
    /// </summary>
    internal unsafe static CBeam* FindActiveBeam(CProgram* a)
    {
        CBeam* d;
        CProgram* h;
        CBeam* i = null;
        h = (CProgram*)((nint)a + 3220);
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)h);
        d = (CBeam*)(*(int*)((nint)a + 1176));
        if (d != null)
        {
            do
            {
                // IsBeamSounding is evaluated only for beams whose state field equals 1.
                if (*(int*)((nint)d + 748) == 1 && IsBeamSounding(d))
                {
                    i = d;
                    break;
                }
                d = (CBeam*)(*(int*)d);
            }
            while (d != null);
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)h);
        return i;
    }
}
