using System;
using System.Runtime.InteropServices;

internal partial class Module1 {
    /// <summary>
    /// Adds a region to the beam's list unless one already matches. With a name, the lookup
    /// compares case-insensitively against the name buffer at offset 32. With a null name, any
    /// existing head counts as a match, so a new unnamed region is made only when the list is
    /// empty. New regions are pushed at the head, not the tail.
    /// </summary>
    internal static unsafe void EnsureRegion(CBeam* beam, sbyte* pszName) {
        CRegion* region;
        // The list header at offset 36 of the beam holds the head pointer in its first int.
        CRegionList* regionList = (CRegionList*)((nint)beam + 36);
        region = (CRegion*)*(int*)regionList;
        if (pszName != null) {
            // _stricmp returns zero on a match, so the loop stops either at the first region whose
            // name equals pszName ignoring case, or at the end of the chain with region null.
            while (region != null && _stricmp(pszName, (sbyte*)((nint)region + 32)) != 0) {
                region = (CRegion*)*(int*)region;
            }
        }
        if (region != null) {
            return;
        }
        // 812 bytes are requested for the region. If the allocation returns null, no constructor
        // runs, created stays null and nothing is linked.
        CRegion* memory = (CRegion*)@new(812u);
        CRegion* created = null;
        bool constructed = false;
        // If ConstructRegion throws, constructed stays false and the finally block frees the raw
        // memory. On success the memory belongs to the list.
        try {
            if (memory != null) {
                created = ConstructRegion(memory);
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory);
            }
        }
        // Linking sets the new region's next pointer to the old head before storing it as the new
        // head, so the earlier regions stay reachable behind it.
        if (created != null) {
            if (pszName != null) {
                // The copy is bounded by the 260-byte name buffer at offset 32.
                strncpy_s((sbyte*)((nint)created + 32), 260u, pszName, 260u);
            }
            *(int*)created = *(int*)regionList;
            *(int*)regionList = (int)created;
        }
    }

    /// <summary>
    /// Stores the offset in the beam field at 392. The uint is reinterpreted as int, so values
    /// above int.MaxValue keep their bit pattern.
    /// </summary>
    internal static unsafe void SetOffset(CBeam* beam, uint dwOffset) {
        *(int*)((nint)beam + 392) = (int)dwOffset;
    }

    /// <summary>
    /// Stops the beam, zeroes the field at 44, then unloads the segment list of every region. The
    /// regions themselves stay in the list; only their segments are unloaded.
    /// </summary>
    internal static unsafe void ResetRegions(CBeam* beam) {
        StopBeamForReset(beam);
        *(int*)((nint)beam + 44) = 0;
        CRegion* region = (CRegion*)*(int*)((nint)beam + 36);
        if (region != null) {
            do {
                // The segment list is embedded at offset 8 of each region, so its address is
                // passed rather than a pointer read from there.
                UnloadSegmentList((CSegmentList*)((nint)region + 8));
                region = (CRegion*)*(int*)region;
            } while (region != null);
        }
    }

    /// <summary>
    /// Returns the first region whose name matches ignoring case, or null when none does or the
    /// list is empty. A null name returns the head itself. For example, with the list Intro→Verse,
    /// a lookup of "verse" returns the second node and a null name returns the first.
    /// </summary>
    internal static unsafe CRegion* FindRegion(CBeam* beam, sbyte* pszName) {
        CRegion* region = (CRegion*)*(int*)((nint)beam + 36);
        if (pszName == null) {
            return region;
        }
        while (region != null) {
            if (_stricmp(pszName, (sbyte*)((nint)region + 32)) == 0) {
                return region;
            }
            region = (CRegion*)*(int*)region;
        }
        return null;
    }

    /// <summary>
    /// Walks every segment of every region. Each segment chain starts at the pointer at offset 8 of
    /// a region and links through offset 0. Returns true at the first segment whose mix block at
    /// offset 1704 is accepted by MatchPattern for the given name. Returns false when no segment
    /// matches or there are no regions.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool UsesDLSCollection(CBeam* beam, sbyte* pszDLSCollection) {
        CRegion* region = (CRegion*)*(int*)((nint)beam + 36);
        while (region != null) {
            CSegment* segment = (CSegment*)*(int*)((nint)region + 8);
            while (segment != null) {
                if (MatchPattern((CMix*)((nint)segment + 1704), pszDLSCollection)) {
                    return true;
                }
                segment = (CSegment*)*(int*)segment;
            }
            region = (CRegion*)*(int*)region;
        }
        return false;
    }

    internal static unsafe int GetBeamValue(CBeam* beam) {
        return *(int*)((nint)beam + 112);
    }

    /// <summary>
    /// Acts only when the byte at 56 is set, the play mode at 748 is nonzero and the byte at 58 is
    /// clear. The time at 92 is stored before EndSegmentStateAtEndTime runs and the time at 88 before StartPendingRetrigger runs, so each
    /// call sees the new time.
    /// </summary>
    internal static unsafe void UpdateTime(CBeam* beam, int mtTime, [MarshalAs(UnmanagedType.U1)] bool fContinue) {
        if (*(byte*)((nint)beam + 56) != 0 && *(int*)((nint)beam + 748) != 0 && *(byte*)((nint)beam + 58) == 0)
        {
            *(int*)((nint)beam + 92) = mtTime;
            EndSegmentStateAtEndTime(beam);
            *(int*)((nint)beam + 88) = mtTime;
            StartPendingRetrigger(beam);
            // The mode at 732 splits the work. Modes 0 to 3 take the else branch, mode 4 steps to
            // the next segment, and modes above 4 do nothing more after the times are stored.
            // Because the compare is unsigned, a negative mode counts as above 4.
            uint mode = (uint)(*(int*)((nint)beam + 732));
            if (mode > 3u)
            {
                if (mode == 4u)
                {
                    // Mode 4 advances only while the flag at 48 is set; otherwise the call ends
                    // after the time updates.
                    if (*(byte*)((nint)beam + 48) != 0)
                    {
                        StopStep(beam);
                        QueueNextSegment(beam);
                        // The delta at 96 is added to the position at 76, and both 76 and 80 get
                        // the result. For example, 1000 + 480 gives 1480 in each. The QueueNextSegment calls
                        // before and after this step bracket it.
                        int position = *(int*)((nint)beam + 76) + *(int*)((nint)beam + 96);
                        *(int*)((nint)beam + 76) = position;
                        *(int*)((nint)beam + 80) = position;
                        QueueNextSegment(beam);
                        PlayStep(beam);
                    }
                }
            }
            else
            {
                // The running byte at 56 is tested again here, after EndSegmentStateAtEndTime and
                // StartPendingRetrigger have run.
                if (*(byte*)((nint)beam + 56) != 0)
                {
                    StopSegmentState(beam);
                }
                // Without fContinue nothing more happens. With it, the byte at 56 takes
                // QueueNextSegment's result and is then forced to 1 for play modes 1 and 2. For
                // example, play mode 2 with QueueNextSegment returning false still ends with 56
                // set to 1.
                if (fContinue)
                {
                    *(bool*)((nint)beam + 56) = QueueNextSegment(beam);
                    uint playMode = (uint)(*(int*)((nint)beam + 748));
                    if ((playMode == 1u) || (playMode == 2u))
                    {
                        *(sbyte*)((nint)beam + 56) = 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears the field at 388 and the flag at 48, drops any pending retrigger and ends the segment
    /// state before the mode is looked at. Returns true on every path.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StopFromSource(CBeam* beam, int nSource) {
        *(int*)((nint)beam + 388) = 0;
        *(sbyte*)((nint)beam + 48) = 0;
        DropPendingRetrigger(beam);
        EndSegmentStateAtEndTime(beam);
        // Subtracting 2 maps modes 2 to 6 onto cases 0 to 4. Any other mode, such as 0, 1 or 7,
        // leaves the byte at 56 as it is.
        switch (*(int*)((nint)beam + 732) - 2)
        {
            case 0:
            case 1:
                // In modes 2 and 3, StopSegmentState runs only while the byte at 56 is set and the play mode is
                // not 1.
                if ((*(byte*)((nint)beam + 56) != 0) && (*(int*)((nint)beam + 748) != 1))
                {
                    StopSegmentState(beam);
                }
                break;
            // Mode 4 stops the current step before marking the beam not running.
            case 2:
                StopStep(beam);
                *(sbyte*)((nint)beam + 56) = 0;
                break;
            // Modes 5 and 6 only clear the running byte.
            case 3:
            case 4:
                *(sbyte*)((nint)beam + 56) = 0;
                break;
        }
        return true;
    }

    /// <summary>
    /// Does nothing unless the beam is running (byte 56) or the flag at 48 is set. StopSegmentState runs only
    /// for modes 0 to 5 and 9.
    /// </summary>
    internal static unsafe void StopPlayback(CBeam* beam) {
        if (*(byte*)((nint)beam + 56) != 0 || (*(byte*)((nint)beam + 48) != 0))
        {
            *(int*)((nint)beam + 388) = 0;
            *(int*)((nint)beam + 92) = 0;
            *(int*)((nint)beam + 84) = 0;
            uint mode = (uint)(*(int*)((nint)beam + 732));
            // Modes 6, 7, 8 and 10 or above skip StopSegmentState. Negative modes become large
            // unsigned values and skip it too. All of them still get SetSegmentState(0) and have
            // both flags cleared.
            if ((mode <= 5u) || (mode == 9u))
            {
                StopSegmentState(beam);
            }
            SetSegmentState(beam, 0);
            *(sbyte*)((nint)beam + 48) = 0;
            *(sbyte*)((nint)beam + 56) = 0;
        }
    }

    /// <summary>
    /// Renames every region whose name equals pszOldName ignoring case, not only the first, so
    /// duplicates all change. The new name is copied into the 260-byte buffer at offset 32. An
    /// empty list is left untouched.
    /// </summary>
    internal static unsafe void RenameRegion(CBeam* beam, sbyte* pszOldName, sbyte* pszNewName) {
        CRegion* region = (CRegion*)*(int*)((nint)beam + 36);
        if (region != null)
        {
            do {
                sbyte* name = (sbyte*)((nint)region + 32);
                if (_stricmp(name, pszOldName) == 0)
                {
                    strncpy_s(name, 260u, pszNewName, 260u);
                }
                region = (CRegion*)*(int*)region;
            } while (region != null);
        }
    }

    /// <summary>
    /// The sentinel head from BuyListHead goes at offset 4 and the count at offset 8 starts at zero.
    /// </summary>
    internal static unsafe std.NodeList* InitNodeList(std.NodeList* list) {
        *(int*)((nint)list + 4) = BuyListHead(list);
        *(int*)((nint)list + 8) = 0;
        return list;
    }

    /// <summary>
    /// Delegates all freeing to TidyList.
    /// </summary>
    internal static unsafe void DestroyNodeList(std.NodeList* list) {
        TidyList(list);
    }

    /// <summary>
    /// Fills result with the list as owner and, as position, the pointer stored at offset 4 of the
    /// list, which InitNodeList sets to the sentinel head from BuyListHead. Returns result so the
    /// call can be used as an expression.
    /// </summary>
    internal static unsafe std.NodeList.NodeIterator* NodeListBegin(std.NodeList* list, std.NodeList.NodeIterator* result) {
        *(int*)((nint)result + 4) = *(int*)((nint)list + 4);
        *(int*)result = (int)list;
        return result;
    }

    /// <summary>
    /// Reads the count kept at offset 8, which InitNodeList sets to zero.
    /// </summary>
    internal static unsafe uint NodeListSize(std.NodeList* list) {
        return (uint)(*(int*)((nint)list + 8));
    }

    /// <summary>
    /// Both iterators must belong to the same nonzero list; otherwise _invalid_parameter_noinfo is
    /// called. The node pointers at offset 4 are compared after that check.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstNodeIteratorEquals(std.NodeList.ConstNodeIterator* iterator, std.NodeList.ConstNodeIterator* _Right) {
        uint owner = (uint)(*(int*)iterator);
        if (owner == 0u || ((int)owner != *(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }
        return (*(int*)((nint)iterator + 4) == *(int*)((nint)_Right + 4));
    }

    /// <summary>
    /// Uses the same owner check as ConstNodeIteratorEquals, with the node comparison inverted.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstNodeIteratorNotEquals(std.NodeList.ConstNodeIterator* iterator, std.NodeList.ConstNodeIterator* _Right) {
        uint owner = (uint)(*(int*)iterator);
        if (owner == 0u || ((int)owner != *(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }
        return (*(int*)((nint)iterator + 4) != *(int*)((nint)_Right + 4));
    }

    /// <summary>
    /// Returns the address of the next link, which is a node's first field. PreviousNode returns
    /// the address of the link at offset 4.
    /// </summary>
    internal static unsafe std.ListAllocator._Node** NextNode(std.ListAllocator._Node* _Pnode) {
        return (std.ListAllocator._Node**)_Pnode;
    }

    internal static unsafe std.ListAllocator._Node** PreviousNode(std.ListAllocator._Node* _Pnode) {
        return (std.ListAllocator._Node**)((nint)_Pnode + 4);
    }

    /// <summary>
    /// This and the other Init and Assign helpers that only return their first argument do no work,
    /// so they can be chained as expressions.
    /// </summary>
    internal static unsafe std.NodeBase* InitNodeBase(std.NodeBase* nodeBase, std.NativeCopyHelper* _Al) {
        return nodeBase;
    }

    internal static unsafe std.NativeCopyHelper* InitNativeCopyHelper(std.NativeCopyHelper* helper) {
        return helper;
    }

    internal static unsafe std.NativeCopyHelper* AssignNativeCopyHelper(std.NativeCopyHelper* helper, std.NativeCopyHelper* source) {
        return helper;
    }

    /// <summary>
    /// Frees one node with delete, whatever the count argument.
    /// </summary>
    internal static unsafe void DeallocateNode(std.NodeAllocator* allocator, std.ListAllocator._Node* _Ptr, uint __unnamed001) {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Does nothing; freeing the node is left to DeallocateNode.
    /// </summary>
    internal static unsafe void DestroyNode(std.NodeAllocator* allocator, std.ListAllocator._Node* _Ptr) {
    }

    /// <summary>
    /// The owner is zeroed and the node stored before the null-list check, so the iterator holds a
    /// known owner while _invalid_parameter_noinfo runs. After the check the list becomes the
    /// owner.
    /// </summary>
    internal static unsafe std.NodeList.NodeIterator* InitNodeIterator(std.NodeList.NodeIterator* iterator, std.ListAllocator._Node* _Pnode, std.NodeList* _Plist) {
        *(int*)iterator = 0;
        *(int*)((nint)iterator + 4) = (int)_Pnode;
        if (null == _Plist)
        {
            _invalid_parameter_noinfo();
        }

        *(int*)iterator = (int)_Plist;
        return iterator;
    }

    /// <summary>
    /// The stored value starts 8 bytes into a node, after the next and previous links at 0 and 4.
    /// </summary>
    internal static unsafe _MidiMsgInfo* GetNodeValue(std.ListAllocator._Node* _Pnode) {
        return (_MidiMsgInfo*)((nint)_Pnode + 8);
    }

    internal static unsafe std.PairAllocator* InitPairAllocator(std.PairAllocator* allocator, std.NativeCopyHelper* _Al) {
        return allocator;
    }

    /// <summary>
    /// Copies the link value into *_Ptr only when the destination is non-null; a null destination
    /// does nothing.
    /// </summary>
    internal static unsafe void ConstructLink(std.LinkAllocator* allocator, std.ListAllocator._Node** _Ptr, std.ListAllocator._Node** _Val) {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    internal static unsafe void DestroyLink(std.LinkAllocator* allocator, std.ListAllocator._Node** _Ptr) {
    }

    /// <summary>
    /// Same layout and check as InitNodeIterator: owner at 0, node at 4.
    /// </summary>
    internal static unsafe std.NodeList.ConstNodeIterator* InitConstNodeIterator(std.NodeList.ConstNodeIterator* iterator, std.ListAllocator._Node* _Pnode, std.NodeList* _Plist) {
        *(int*)iterator = 0;
        *(int*)((nint)iterator + 4) = (int)_Pnode;
        if (null == _Plist)
        {
            _invalid_parameter_noinfo();
        }

        *(int*)iterator = (int)_Plist;
        return iterator;
    }

    internal static unsafe std.ListAllocator._Node* GetIteratorNode(std.NodeList.ConstNodeIterator* iterator) {
        return (std.ListAllocator._Node*)(*(int*)((nint)iterator + 4));
    }

    /// <summary>
    /// Clears the first int of the head.
    /// </summary>
    internal static unsafe std.NodeHead* InitNodeHead(std.NodeHead* head) {
        *(int*)head = 0;
        return head;
    }

    /// <summary>
    /// Returns a fixed cap that does not depend on the list's contents. NativeCopyHelperMaxSize
    /// returns the same value.
    /// </summary>
    internal static unsafe uint NodeListMaxSize(std.NodeList* list) {
        return 134217727u;
    }

    internal static unsafe std.ListAllocator* InitListAllocator(std.ListAllocator* allocator, std.NativeCopyHelper* _Al) {
        return allocator;
    }

    internal static unsafe uint NativeCopyHelperMaxSize(std.NativeCopyHelper* helper) {
        return 134217727u;
    }

    /// <summary>
    /// Copies at most _Count characters into a buffer taken to be 260 bytes. strncpy_s returns zero
    /// on success and a nonzero error code otherwise.
    /// </summary>
    internal static unsafe int CopyStringN(Native.CharBuffer* _Dest, sbyte* _Source, uint _Count) {
        return strncpy_s((sbyte*)_Dest, 260u, _Source, _Count);
    }

    /// <summary>
    /// Like CopyStringN but with the whole source. The destination is again taken to be 260 bytes.
    /// </summary>
    internal static unsafe int CopyString(Native.CharBuffer* _Dest, sbyte* _Source) {
        return strcpy_s((sbyte*)_Dest, 260u, _Source);
    }

    /// <summary>
    /// strcat_s appends after the existing terminator, so the old text, the new text and one
    /// terminator must fit together in 260 bytes.
    /// </summary>
    internal static unsafe int AppendString(Native.CharBuffer* _Dest, sbyte* _Source) {
        return strcat_s((sbyte*)_Dest, 260u, _Source);
    }

    internal static unsafe void DestroyNodeObject(std.ListAllocator._Node* _Ptr) {
    }

    internal static unsafe std.LinkAllocator* InitLinkAllocator(std.LinkAllocator* allocator, std.NativeCopyHelper* source) {
        return allocator;
    }

    /// <summary>
    /// Same as ConstructLink, without the allocator argument.
    /// </summary>
    internal static unsafe void ConstructNodePointer(std.ListAllocator._Node** _Ptr, std.ListAllocator._Node** _Val) {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    internal static unsafe void DestroyNodePointer(std.ListAllocator._Node** _Ptr) {
    }

    internal static unsafe std.NodeAllocator* InitNodeAllocator(std.NodeAllocator* allocator, std.NativeCopyHelper* source) {
        return allocator;
    }

    /// <summary>
    /// Returns addresses inside the region, not copies, so writes through them change the region.
    /// The name at 32, the path at 292 and the alternate path at 552 are 260 bytes apart, and 552 +
    /// 260 = 812, the size EnsureRegion allocates.
    /// </summary>
    internal static unsafe sbyte* GetRegionPath(CRegion* region) {
        return (sbyte*)((nint)region + 292);
    }

    internal static unsafe sbyte* GetRegionAltPath(CRegion* region) {
        return (sbyte*)((nint)region + 552);
    }

    internal static unsafe uint GetBeamState(CBeam* beam) {
        return (uint)(*(int*)((nint)beam + 396));
    }

    /// <summary>
    /// Stores the region pointer at 400 and zeroes the field at 64 in the same call, so callers
    /// cannot set one without resetting the other.
    /// </summary>
    internal static unsafe void SetCurrentRegion(CBeam* beam, CRegion* pRegion) {
        *(int*)((nint)beam + 400) = (int)pRegion;
        *(int*)((nint)beam + 64) = 0;
    }

    /// <summary>
    /// Each CProgram accessor below reads or writes one field at a fixed offset, with no checks.
    /// Flag bytes read as true for any nonzero value.
    /// </summary>
    internal static unsafe int GetProgramNumber(CProgram* program) {
        return *(int*)((nint)program + 1148);
    }

    internal static unsafe float GetTempoFactor(CProgram* program) {
        return *(float*)((nint)program + 2664);
    }

    /// <summary>
    /// Any nonzero float counts as set, including negative values and NaN; only 0 and -0 read as
    /// unset.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNominalTempoSet(CProgram* program) {
        return (*(float*)((nint)program + 2672) != 0f);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool UsesTempo(CProgram* program) {
        return (*(byte*)((nint)program + 2676) != 0);
    }

    internal static unsafe sbyte* GetProgramName(CProgram* program) {
        return (sbyte*)((nint)program + 1624);
    }

    internal static unsafe sbyte* GetProgramFolder(CProgram* program) {
        return (sbyte*)((nint)program + 2404);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsProgramActive(CProgram* program) {
        return (*(byte*)((nint)program + 1121) != 0);
    }

    internal static unsafe void SetEditing(CProgram* program, [MarshalAs(UnmanagedType.U1)] bool bEditing) {
        *(bool*)((nint)program + 1122) = bEditing;
    }

    internal static unsafe void SetVolume(CProgram* program, int lVolume) {
        *(int*)((nint)program + 2680) = lVolume;
    }

    internal static unsafe int GetMasterVolume(CProgram* program) {
        return *(int*)((nint)program + 2684);
    }

    /// <summary>
    /// IsEncrypted and SetEncrypted share the byte at 4412.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEncrypted(CProgram* program) {
        return (*(byte*)((nint)program + 4412) != 0);
    }

    internal static unsafe void SetEncrypted(CProgram* program, [MarshalAs(UnmanagedType.U1)] bool bEncrypted) {
        *(bool*)((nint)program + 4412) = bEncrypted;
    }

    internal static unsafe int GetVideoWidth(CProgram* program) {
        return *(int*)((nint)program + 4404);
    }

    internal static unsafe int GetVideoHeight(CProgram* program) {
        return *(int*)((nint)program + 4408);
    }

    /// <summary>
    /// Returns the stored interface pointer as it is; no AddRef is made here.
    /// </summary>
    internal static unsafe IVideoWindow* GetVideoWindow(CProgram* program) {
        return (IVideoWindow*)*(uint*)((nint)program + 4400);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasVideo(CProgram* program) {
        return *(sbyte*)((nint)program + 3861) != 0;
    }

    internal static unsafe int GetSwapOffset(CProgram* program) {
        return *(int*)((nint)program + 16);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsFreestyle(CProgram* program) {
        return (*(byte*)((nint)program + 3252) != 0);
    }

    /// <summary>
    /// Tests the same pointer field at 3792 that GetAltVideoWindow returns, so a true result means
    /// GetAltVideoWindow gives a non-null pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasAltVideoWindow(CProgram* program) {
        return (*(int*)((nint)program + 3792) != 0);
    }

    internal static unsafe IVideoWindow* GetAltVideoWindow(CProgram* program) {
        return (IVideoWindow*)*(uint*)((nint)program + 3792);
    }

    /// <summary>
    /// Returns the pointer stored at 3248, unlike GetProgramName and GetProgramFolder, which return
    /// the address of a buffer inside the program.
    /// </summary>
    internal static unsafe sbyte* GetNotes(CProgram* program) {
        return (sbyte*)*(uint*)((nint)program + 3248);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsJukeboxModeEnabled(CProgram* program) {
        return (*(byte*)((nint)program + 1161) != 0);
    }

    /// <summary>
    /// IsJukeboxModeEnabled and EnableJukeboxMode share the byte at 1161; IsJukeboxSongOver reads
    /// the next byte, at 1162.
    /// </summary>
    internal static unsafe void EnableJukeboxMode(CProgram* program, [MarshalAs(UnmanagedType.U1)] bool bEnable) {
        *(bool*)((nint)program + 1161) = bEnable;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsJukeboxSongOver(CProgram* program) {
        return (*(byte*)((nint)program + 1162) != 0);
    }

    internal static unsafe uint GetRecordState(CProgram* program) {
        return (uint)(*(int*)((nint)program + 4424));
    }

    internal static unsafe sbyte* GetRecordFileName(CProgram* program) {
        return (sbyte*)((nint)program + 4476);
    }

    /// <summary>
    /// Each CGlobal setter below writes one field. The bool setters store a single byte, while
    /// SetLEDMode stores the whole 32-bit value.
    /// </summary>
    internal static unsafe int GetBeamsPerUnit(CGlobal* global) {
        return *(int*)((nint)global + 3096);
    }

    internal static unsafe void SetAllowed(CGlobal* global, [MarshalAs(UnmanagedType.U1)] bool bAllow) {
        *(bool*)((nint)global + 3082) = bAllow;
    }

    internal static unsafe void SetLEDMode(CGlobal* global, uint dwLEDMode) {
        *(int*)((nint)global + 2636) = (int)dwLEDMode;
    }

    internal static unsafe void SetFlameOn(CGlobal* global, [MarshalAs(UnmanagedType.U1)] bool bFlameOn) {
        *(bool*)((nint)global + 2665) = bFlameOn;
    }

    internal static unsafe void SetLEDOn(CGlobal* global, [MarshalAs(UnmanagedType.U1)] bool bLEDOn) {
        *(bool*)((nint)global + 2666) = bLEDOn;
    }

    internal static unsafe void SetFactory(CGlobal* global, [MarshalAs(UnmanagedType.U1)] bool bFactory) {
        *(bool*)((nint)global + 3081) = bFactory;
    }

    /// <summary>
    /// Runs the cleanup in DestructorThunk. Memory is freed only when bit 0 of flags is set, which lets the
    /// same routine serve objects that are not on the heap.
    /// </summary>
    internal static unsafe void* DeleteGlobal(CGlobal* global, uint flags) {
        DestructorThunk(global);
        if ((flags & 1) != 0)
        {
            delete((void*)global);
        }
        return (void*)global;
    }

    /// <summary>
    /// Forwards to FindLastChar with the same arguments.
    /// </summary>
    internal static unsafe sbyte* strrchr(sbyte* _Str, int _Ch) {
        return FindLastChar(_Str, _Ch);
    }

    /// <summary>
    /// Stores the flag as a full int at offset 4: 1 for true and 0 for false.
    /// </summary>
    internal static unsafe void SetSelection(CMyNode* node, [MarshalAs(UnmanagedType.U1)] bool dwSelection) {
        int selected;
        if (!dwSelection)
        {
            selected = 0;
        }
        else
        {
            selected = 1;
        }
        *(int*)((nint)node + 4) = selected;
    }

    /// <summary>
    /// Collections link through their first field, like regions.
    /// </summary>
    internal static unsafe CCollection* NextCollection(CCollection* collection) {
        return (CCollection*)*(uint*)collection;
    }

    internal static unsafe void SetProgram(CCollection* collection, CProgram* pProgram) {
        *(int*)((nint)collection + 8) = (int)pProgram;
    }

    /// <summary>
    /// CloneCollection carries this flag at 1408 over to the clone.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCopied(CCollection* collection) {
        return (*(byte*)((nint)collection + 1408) != 0);
    }

    internal static unsafe void SetCopied(CCollection* collection, [MarshalAs(UnmanagedType.U1)] bool bCopied) {
        *(bool*)((nint)collection + 1408) = bCopied;
    }

    internal static unsafe CCollection* FirstCollection(CCollectionList* list) {
        return (CCollection*)*(uint*)list;
    }

    /// <summary>
    /// Walks to the last node and links pCollection after it, so each append costs one pass over
    /// the list. pCollection's own next field is cleared last, which also cuts off any chain it
    /// carried. For example, appending C to A→B walks from A, stops at B, sets B's next to C and
    /// C's next to zero.
    /// </summary>
    internal static unsafe void AppendCollection(CCollectionList* list, CCollection* pCollection) {
        int next;
        CMyNode* last;
        uint head = (uint)(*(int*)list);
        if (head != 0u)
        {
            last = (CMyNode*)head;
            next = *(int*)last;
            if (next != 0)
            {
                do {
                    last = (CMyNode*)next;
                    next = *(int*)last;
                } while (next != 0);
            }

            *(int*)last = (int)pCollection;
        }
        else
        {
            *(int*)list = (int)pCollection;
        }

        *(int*)pCollection = 0;
    }

    /// <summary>
    /// Unlinks and returns the head, or null for an empty list. The removed node's next field is
    /// left as it was, and the caller now owns the node.
    /// </summary>
    internal static unsafe CCollection* RemoveFirstCollection(CCollectionList* list) {
        CMyNode* first = (CMyNode*)*(uint*)list;
        if (first != null)
        {
            *(int*)list = *(int*)first;
        }
        return (CCollection*)first;
    }

    /// <summary>
    /// Builds a new 1416-byte collection from the source's field at 12, its character buffer at 864
    /// and its flag byte at 1410, then copies the flag at 1408. Returns null when allocation fails.
    /// A throwing constructor has its memory freed by the finally block. CopyCollections sets the
    /// program and next fields after cloning.
    /// </summary>
    internal static unsafe CCollection* CloneCollection(CCollection* collection) {
        CCollection* memory = (CCollection*)@new(1416u);
        CCollection* result = null;
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                result = ConstructCollection(memory, 0, *(int*)((nint)collection + 12), (char*)((nint)collection + 864), *(byte*)((nint)collection + 1410) != 0);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)memory);
            }
        }
        if (result != null)
        {
            *(byte*)((nint)result + 1408) = *(byte*)((nint)collection + 1408);
        }
        return result;
    }

    /// <summary>
    /// Same pattern as DeleteGlobal: DestroyCollection always runs, and the memory is freed only
    /// when bit 0 of flags is set. The pointer is returned either way.
    /// </summary>
    internal static unsafe void* DeleteCollection(CCollection* collection, uint flags) {
        DestroyCollection(collection);
        if ((flags & 1) != 0)
        {
            delete((void*)collection);
        }
        return (void*)collection;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CopyCollections(CCollectionList* list, CCollectionList* pSource, CProgram* pProgram) {
        ClearCollections(list);
        CCollection* source = (CCollection*)*(uint*)pSource;
        while (source != null)
        {
            CCollection* copy = CloneCollection(source);
            if (copy == null)
            {
                return false;
            }
            *(int*)((nint)copy + 8) = (int)pProgram;
            int next;
            CMyNode* last;
            uint head = (uint)(*(int*)list);
            if (head != 0u)
            {
                last = (CMyNode*)head;
                next = *(int*)last;
                if (next != 0)
                {
                    do {
                        last = (CMyNode*)next;
                        next = *(int*)last;
                    } while (next != 0);
                }

                *(int*)last = (int)copy;
            }
            else
            {
                *(int*)list = (int)copy;
            }

            *(int*)copy = 0;
            // Advances along the source chain, not along the copy, whose next field was just
            // zeroed.
            source = (CCollection*)(*(int*)source);
        }
        return true;
    }

    /// <summary>
    /// Calls RefreshCollection, in list order, on each collection whose field at 12 is nonzero.
    /// </summary>
    internal static unsafe void UpdateActiveCollections(CCollectionList* list) {
        CCollection* collection = (CCollection*)*(uint*)list;
        if (collection != null)
        {
            do {
                if (*(int*)((nint)collection + 12) != 0)
                {
                    RefreshCollection(collection);
                }
                collection = (CCollection*)(*(int*)collection);
            } while (collection != null);
        }
    }

    /// <summary>
    /// Same walk as UpdateActiveCollections, but calls DownloadCollection.
    /// </summary>
    internal static unsafe void RefreshActiveCollections(CCollectionList* list) {
        CCollection* collection = (CCollection*)*(uint*)list;
        if (collection != null)
        {
            do {
                if (*(int*)((nint)collection + 12) != 0)
                {
                    DownloadCollection(collection);
                }
                collection = (CCollection*)(*(int*)collection);
            } while (collection != null);
        }
    }

    /// <summary>
    /// Marks the head selected by writing 1 at offset 4 and writes 0 into that field of every later
    /// collection. When the list is nonempty, exactly one collection is marked afterwards.
    /// </summary>
    internal static unsafe void SelectFirstCollection(CCollectionList* list) {
        CCollection* collection = (CCollection*)*(uint*)list;
        if (collection != null)
        {
            *(int*)((nint)collection + 4) = 1;
            collection = (CCollection*)(*(int*)collection);
            if (collection != null)
            {
                do {
                    *(int*)((nint)collection + 4) = 0;
                    collection = (CCollection*)(*(int*)collection);
                } while (collection != null);
            }
        }
    }

    /// <summary>
    /// The interface Init helpers return their argument unchanged.
    /// </summary>
    internal static unsafe IStream* InitStream(IStream* stream) {
        return stream;
    }

    internal static unsafe IDirectMusicGetLoader* InitGetLoader(IDirectMusicGetLoader* getLoader) {
        return getLoader;
    }

    internal static unsafe ISequentialStream* InitSequentialStream(ISequentialStream* stream) {
        return stream;
    }

    internal static unsafe IUnknown* InitUnknown(IUnknown* unknown) {
        return unknown;
    }

    /// <summary>
    /// Clears *ppLoader and returns a negative HRESULT, so callers get no loader and see a failure.
    /// </summary>
    internal static unsafe int StreamGetLoader(CDLSStream* stream, IDirectMusicLoader** ppLoader) {
        *(int*)ppLoader = 0;
        return -2147467262;
    }

    /// <summary>
    /// Increments the reference count at 280 atomically and returns the new value.
    /// </summary>
    internal static unsafe uint StreamAddRef(CDLSStream* stream) {
        return (uint)InterlockedIncrement((int*)((nint)stream + 280));
    }

    /// <summary>
    /// Reads up to cb bytes with fread from the file handle at 276 and tracks the running position
    /// at 8. Returns 0 on success, or a negative HRESULT when no file is open.
    /// </summary>
    internal static unsafe int StreamRead(CDLSStream* stream, void* pv, uint cb, uint* pcbRead) {
        int position;
        uint bytesRead;
        uint file = (uint)(*(int*)((nint)stream + 276));
        if (file != 0u)
        {
            bytesRead = fread(pv, 1u, cb, file);
            position = *(int*)((nint)stream + 8);
            // Only on the first read, while the position is still zero, the first byte sets the
            // flag at 12: 82 clears it and any other value sets it. The flag then holds for all
            // later reads.
            if (position == 0)
            {
                int encoded;
                if (*(sbyte*)pv == 82)
                {
                    encoded = 0;
                }
                else
                {
                    encoded = 1;
                }
                *(sbyte*)((nint)stream + 12) = (sbyte)encoded;
            }

            *(int*)((nint)stream + 8) = position + (int)bytesRead;
            // While the flag is set, each buffer byte is XORed with 165. Applying the same XOR
            // twice gives back the original byte.
            if (*(byte*)((nint)stream + 12) != 0)
            {
                uint index = 0u;
                if (0u < cb)
                {
                    do {
                        *(sbyte*)((nint)pv + (int)index) = (sbyte)(*(byte*)((nint)pv + (int)index) ^ 165);
                        index = index + 1;
                    } while (index < cb);
                }
            }

            // pcbRead is optional. When given, it receives fread's count, which can be less than
            // cb at end of file.
            if (pcbRead != null)
            {
                *(int*)pcbRead = (int)bytesRead;
            }

            return 0;
        }
        return -2147467259;
    }

    /// <summary>
    /// This and every other IStream member below returns the same negative HRESULT without touching
    /// its arguments. Writing, resizing, copying, committing, reverting, locking and statistics
    /// therefore all fail.
    /// </summary>
    internal static unsafe int StreamWrite(CDLSStream* stream, void* pv, uint cb, uint* pcbWritten) {
        return -2147467263;
    }

    internal static unsafe int StreamSetSize(CDLSStream* stream, _ULARGE_INTEGER newSize) {
        return -2147467263;
    }

    internal static unsafe int StreamCopyTo(CDLSStream* stream, IStream* target, _ULARGE_INTEGER count, _ULARGE_INTEGER* bytesRead, _ULARGE_INTEGER* bytesWritten) {
        return -2147467263;
    }

    internal static unsafe int StreamCommit(CDLSStream* stream, uint commitFlags) {
        return -2147467263;
    }

    internal static unsafe int StreamRevert(CDLSStream* stream) {
        return -2147467263;
    }

    internal static unsafe int StreamLockRegion(CDLSStream* stream, _ULARGE_INTEGER offset, _ULARGE_INTEGER count, uint lockType) {
        return -2147467263;
    }

    internal static unsafe int StreamUnlockRegion(CDLSStream* stream, _ULARGE_INTEGER offset, _ULARGE_INTEGER count, uint lockType) {
        return -2147467263;
    }

    internal static unsafe int StreamStat(CDLSStream* stream, tagSTATSTG* statistics, uint statFlag) {
        return -2147467263;
    }

    /// <summary>
    /// Zeroes the start, end and capacity-end pointers at 4, 8 and 12, which makes an empty vector
    /// that VectorSize and VectorCapacity report as zero.
    /// </summary>
    internal static unsafe std.CopyAllocator* InitVector(std.CopyAllocator* vector) {
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
        return vector;
    }

    /// <summary>
    /// Frees the storage at 4 if there is any, then zeroes all three pointers, so a second call
    /// finds null and frees nothing. VectorTidy does the same.
    /// </summary>
    internal static unsafe void DestroyVector(std.CopyAllocator* vector) {
        uint first;
        first = (uint)(*(int*)((nint)vector + 4));
        if (first != 0)
        {
            delete((void*)first);
        }

        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
    }

    /// <summary>
    /// The element count is the byte distance from start to end divided by 4. For example, start
    /// 0x1000 and end 0x1010 give 16 &gt;&gt; 2 = 4. A null start yields 0 without reading the end.
    /// </summary>
    internal static unsafe uint VectorSize(std.CopyAllocator* vector) {
        uint first;
        first = (uint)(*(int*)((nint)vector + 4));
        int count;
        if (first == 0)
        {
            count = 0;
        }
        else
        {
            count = *(int*)((nint)vector + 8) - (int)first >> 2;
        }

        return (uint)count;
    }

    /// <summary>
    /// Checks the index against the current size before returning the address start + 4 * _Pos. An
    /// empty vector, or any _Pos at or above the size, calls _invalid_parameter_noinfo. With size
    /// 4, _Pos 3 passes and 4 does not.
    /// </summary>
    internal static unsafe uint* VectorAt(std.CopyAllocator* vector, uint _Pos) {
        uint first;
        first = (uint)(*(int*)((nint)vector + 4));
        if (first == 0 || _Pos >= (uint)(*(int*)((nint)vector + 8) - (int)first >> 2))
        {
            _invalid_parameter_noinfo();
        }

        return (uint*)((int)(_Pos * 4u) + *(int*)((nint)vector + 4));
    }

    /// <summary>
    /// Same as VectorSize, but measured to the capacity end at 12.
    /// </summary>
    internal static unsafe uint VectorCapacity(std.CopyAllocator* vector) {
        uint first;
        first = (uint)(*(int*)((nint)vector + 4));
        int count;
        if (first == 0)
        {
            count = 0;
        }
        else
        {
            count = *(int*)((nint)vector + 12) - (int)first >> 2;
        }

        return (uint)count;
    }

    /// <summary>
    /// Checks that start is not past end, then fills result with the vector as owner and the start
    /// as position. The owner is zeroed first so it is known while the check runs.
    /// </summary>
    internal static unsafe std.VectorIterator* VectorBegin(std.CopyAllocator* vector, std.VectorIterator* result) {
        uint* first = (uint*)(*(int*)((nint)vector + 4));
        *(int*)result = 0;
        if (!((nuint)(nint)first <= (uint)(*(int*)((nint)vector + 8))))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)result = (int)vector;
        *(int*)((nint)result + 4) = (int)first;
        return result;
    }

    /// <summary>
    /// Mirror of VectorBegin, with the end pointer as position.
    /// </summary>
    internal static unsafe std.VectorIterator* VectorEnd(std.CopyAllocator* vector, std.VectorIterator* result) {
        uint* last = (uint*)(*(int*)((nint)vector + 8));
        *(int*)result = 0;
        if (!((uint)(*(int*)((nint)vector + 4)) <= (nuint)(nint)last))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)result = (int)vector;
        *(int*)((nint)result + 4) = (int)last;
        return result;
    }

    /// <summary>
    /// Resets all three pointers first, so the vector is empty even when it returns false for a
    /// zero capacity. Above 1073741823 (0x3FFFFFFF) elements, times 4 bytes would overflow 32 bits,
    /// so ThrowVectorTooLong is called.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool VectorBuy(std.CopyAllocator* vector, uint _Capacity) {
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }
        if (_Capacity > 1073741823u)
        {
            ThrowVectorTooLong();
        }
        // Start and end both point at the new storage, so the vector is empty but has room for
        // _Capacity elements. The capacity end sits _Capacity * 4 bytes later; for example, 10
        // elements put it 40 bytes past the start.
        uint* storage = AllocateUInts((std.NativeAssignHelper*)vector, _Capacity);
        *(int*)((nint)vector + 4) = (int)storage;
        *(int*)((nint)vector + 8) = (int)storage;
        *(int*)((nint)vector + 12) = (int)((int)_Capacity * 4 + (nint)storage);
        return true;
    }

    internal static unsafe void VectorTidy(std.CopyAllocator* vector) {
        uint first;
        first = (uint)(*(int*)((nint)vector + 4));
        if (first != 0)
        {
            delete((void*)first);
        }

        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
    }

    /// <summary>
    /// Writes *_Val into _Count consecutive slots from _Ptr and returns the address just past the
    /// last one. A zero count writes nothing and returns _Ptr. For example, _Count 3 fills three
    /// slots and returns _Ptr plus 12 bytes.
    /// </summary>
    internal static unsafe uint* VectorFill(std.CopyAllocator* vector, uint* _Ptr, uint _Count, uint* _Val) {
        uint remaining = _Count;
        uint* current = _Ptr;
        if (0u < _Count)
        {
            do {
                *(int*)current = *(int*)_Val;
                remaining = remaining - 1;
                current = (uint*)((nint)current + 4);
            } while (remaining > 0u);
        }
        return (uint*)((int)(_Count * 4u) + (nint)_Ptr);
    }

    internal static unsafe std.VectorAllocatorBase* InitVectorAllocatorBase(std.VectorAllocatorBase* allocator, std.NativeAssignHelper* _Al) {
        return allocator;
    }

    internal static unsafe std.NativeAssignHelper* InitNativeAssignHelper(std.NativeAssignHelper* helper) {
        return helper;
    }

    internal static unsafe std.NativeAssignHelper* AssignNativeAssignHelper(std.NativeAssignHelper* helper, std.NativeAssignHelper* source) {
        return helper;
    }

    /// <summary>
    /// Matches the cap that VectorBuy enforces.
    /// </summary>
    internal static unsafe uint VectorMaxSize(std.CopyAllocator* vector) {
        return 1073741823u;
    }

    /// <summary>
    /// Does nothing: the elements are plain 32-bit values with no teardown.
    /// </summary>
    internal static unsafe void VectorDestroyRange(std.CopyAllocator* vector, uint* _First, uint* _Last) {
    }

    /// <summary>
    /// Frees the block with delete, whatever the count argument.
    /// </summary>
    internal static unsafe void DeallocateVector(std.NativeAssignHelper* helper, uint* _Ptr, uint __unnamed001) {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Requires a non-null vector and a pointer from start to end inclusive, so the one-past-end
    /// position is allowed; otherwise _invalid_parameter_noinfo is called. The owner is zeroed
    /// before the check.
    /// </summary>
    internal static unsafe std.VectorIterator* InitVectorIterator(std.VectorIterator* iterator, uint* _Ptr, std._Container_base* _Pvector) {
        *(int*)iterator = 0;
        if ((_Pvector == null) || ((uint)(*(int*)((nint)_Pvector + 4)) > (nuint)(nint)_Ptr) || !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 8))))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)iterator = (int)_Pvector;
        *(int*)((nint)iterator + 4) = (int)_Ptr;
        return iterator;
    }

    /// <summary>
    /// After the same-owner check, returns the distance in elements: the byte difference of the
    /// positions shifted right by 2, so 0x1010 minus 0x1000 gives 4. The arithmetic shift keeps
    /// negative distances negative.
    /// </summary>
    internal static unsafe int VectorIteratorDifference(std.VectorIterator* iterator, std.ConstVectorIterator* _Right) {
        uint owner = (uint)(*(int*)iterator);
        if (owner == 0u || (int)owner != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)iterator + 4) - *(int*)((nint)_Right + 4) >> 2;
    }

    /// <summary>
    /// Same owner check as VectorIteratorDifference, then compares the positions.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstVectorIteratorNotEquals(std.ConstVectorIterator* iterator, std.ConstVectorIterator* _Right) {
        uint owner = (uint)(*(int*)iterator);
        if (owner == 0u || (int)owner != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return (*(int*)((nint)iterator + 4) != *(int*)((nint)_Right + 4));
    }

    /// <summary>
    /// Returns the same cap as VectorMaxSize.
    /// </summary>
    internal static unsafe uint NativeAssignHelperMaxSize(std.NativeAssignHelper* helper) {
        return 1073741823u;
    }
}
