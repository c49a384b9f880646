/*
 * Low-level helpers that read and write native structures through fixed byte offsets. They cover
 * singly linked lists of regions, segments and sections, per-channel mix tables, segment tool
 * settings, a small XML string, node and handle layer, a parse-position tracker, and a wave-file
 * duration reader. Each list object keeps its head pointer at offset 0, and each region, segment
 * and section keeps its next pointer at its own offset 0; a region's segment list sits at its
 * offset 8. Copy routines empty the destination first, then clone every source node and append it
 * at the tail, so order is preserved. Region and section teardown decrements SegmentCount or
 * SectionCount once for each object released.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

using std;

internal partial class Module1
{
	internal static unsafe CRegion* CloneRegion(CRegion* source)
	{
		CRegion* copy = null;
		// The constructor runs inside try so that, if ConstructRegion throws, the raw 812 bytes are released
		// before the exception propagates.
		CRegion* memory = (CRegion*)@new(812u);
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				copy = ConstructRegion(memory);
				constructed = true;
			}
			else
			{
				copy = null;
				constructed = true;
			}
		}
		catch
		{
			// constructed is set in both branches before try ends, so delete runs only when
			// ConstructRegion itself threw.
			if (!constructed)
			{
				delete((void*)memory);
			}
			throw;
		}
		if (copy != null)
		{
			// Each string field goes into a 260-byte destination and is copied up to the source's
			// terminator.
			strncpy_s((sbyte*)copy + 32, 260u, (sbyte*)source + 32, 260u);
			strncpy_s((sbyte*)copy + 292, 260u, (sbyte*)source + 292, 260u);
			strncpy_s((sbyte*)copy + 552, 260u, (sbyte*)source + 552, 260u);
			CopySegmentList((CSegmentList*)((sbyte*)copy + 8), (CSegmentList*)((sbyte*)source + 8));
		}
		return copy;
	}

	/// <summary>
	/// Walks the segment chain headed at the region's offset 8 and stores pProgram at offset 8 of
	/// every segment, the field GetSegmentProgram reads. An empty chain changes nothing.
	/// </summary>
	internal static unsafe void SetRegionProgram(CRegion* region, CProgram* pProgram)
	{
		CSegment* segment = (CSegment*)*(uint*)((sbyte*)region + 8);
		if (segment == null)
		{
			return;
		}
		do
		{
			*(uint*)((sbyte*)segment + 8) = (uint)pProgram;
			int next = *(int*)segment;
			segment = (CSegment*)next;
		}
		while (segment != null);
	}

	/// <summary>
	/// Frees the region's segments without touching SegmentCount, unlike ReleaseRegion.
	/// </summary>
	internal static unsafe void ClearRegion(CRegion* region)
	{
		DeleteSegments((CSegmentList*)((sbyte*)region + 8));
	}

	/// <summary>
	/// Only zeroes the head pointer and frees no nodes, so use it on fresh memory or after
	/// DeleteSegments.
	/// </summary>
	internal static unsafe CSegmentList* InitSegmentList(CSegmentList* list)
	{
		*(int*)list = 0;
		return list;
	}

	internal static unsafe void ReleaseRegion(CRegion* region)
	{
		DeleteSegments((CSegmentList*)((sbyte*)region + 8));
		SegmentCount--;
	}

	/// <summary>
	/// Adds one to the loader's counter at offset 16 for each segment in the region, so a region
	/// with three segments raises it by three. The segments themselves are not changed.
	/// </summary>
	internal static unsafe void AddLoaderReference(CRegion* region, CFileLoader* pLoader)
	{
		CSegment* segment = (CSegment*)*(uint*)((sbyte*)region + 8);
		if (segment == null)
		{
			return;
		}
		do
		{
			*(int*)((sbyte*)pLoader + 16) = *(int*)((sbyte*)pLoader + 16) + 1;
			int next = *(int*)segment;
			segment = (CSegment*)next;
		}
		while (segment != null);
	}

	/// <summary>
	/// Returns true at the first segment whose mix at offset 1704 matches pszDLSCollection through
	/// MatchPattern. Returns false for an empty chain or when no segment matches.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RegionHasCollection(CRegion* region, sbyte* pszDLSCollection)
	{
		CSegment* segment = (CSegment*)*(uint*)((sbyte*)region + 8);
		while (segment != null)
		{
			if (MatchPattern((CMix*)((sbyte*)segment + 1704), pszDLSCollection))
			{
				return true;
			}
			segment = (CSegment*)*(uint*)segment;
		}
		return false;
	}

	/// <summary>
	/// Pops regions off the head one at a time, unlinking each before it is freed so the head never
	/// points at freed memory. Each pop frees the region's segments, decrements SegmentCount and
	/// deletes the region. On return the head is null.
	/// </summary>
	internal static unsafe void FreeRegionList(CRegionList* list)
	{
		while (true)
		{
			CRegion* region = (CRegion*)*(uint*)list;
			if (region == null)
			{
				break;
			}
			*(uint*)list = *(uint*)region;
			DeleteSegments((CSegmentList*)((sbyte*)region + 8));
			SegmentCount--;
			delete((void*)region);
		}
	}

	/// <summary>
	/// Always releases the segments and decrements SegmentCount. The region's memory is freed only
	/// when bit 0 of flags is set, and the pointer is returned in either case.
	/// </summary>
	internal static unsafe void* DestroyRegion(CRegion* region, uint flags)
	{
		DeleteSegments((CSegmentList*)((sbyte*)region + 8));
		SegmentCount--;
		if ((flags & 1u) != 0)
		{
			delete((void*)region);
		}
		return region;
	}

	/// <summary>
	/// Nested walk that sets offset 8 of every segment in every region of the list to pProgram.
	/// </summary>
	internal static unsafe void SetRegionListProgram(CRegionList* list, CProgram* pProgram)
	{
		CRegion* region = (CRegion*)*(uint*)list;
		if (region == null)
		{
			return;
		}
		do
		{
			CSegment* segment = (CSegment*)*(uint*)((sbyte*)region + 8);
			if (segment != null)
			{
				do
				{
					*(uint*)((sbyte*)segment + 8) = (uint)pProgram;
					int nextSegment = *(int*)segment;
					segment = (CSegment*)nextSegment;
				}
				while (segment != null);
			}
			int nextRegion = *(int*)region;
			region = (CRegion*)nextRegion;
		}
		while (region != null);
	}

	/// <summary>
	/// Replaces list's contents with deep copies of pSource's regions in the same order. The first
	/// loop frees existing nodes exactly as FreeRegionList does. The method returns false at the
	/// first failed clone, and the copies made before it stay linked in list.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CopyRegionList(CRegionList* list, CRegionList* pSource)
	{
		while (true)
		{
			CMyNode* node = (CMyNode*)*(uint*)list;
			if (node == null)
			{
				break;
			}
			*(uint*)list = *(uint*)node;
			DeleteSegments((CSegmentList*)((sbyte*)node + 8));
			SegmentCount--;
			delete((void*)node);
		}
		CRegion* sourceRegion = (CRegion*)*(uint*)pSource;
		while (sourceRegion != null)
		{
			CRegion* copy = CloneRegion(sourceRegion);
			if (copy == null)
			{
				return false;
			}
			// The tail is found by walking from the head on every append, so the fourth copy walks
			// past three nodes. After linking, the copy's next word is set to 0 so it terminates
			// the list.
			CMyNode* head = (CMyNode*)*(uint*)list;
			if (head != null)
			{
				CMyNode* tail = head;
				int next = *(int*)tail;
				while (next != 0)
				{
					tail = (CMyNode*)next;
					next = *(int*)tail;
				}
				*(uint*)tail = (uint)copy;
			}
			else
			{
				*(uint*)list = (uint)copy;
			}
			*(int*)copy = 0;
			sourceRegion = (CRegion*)*(uint*)sourceRegion;
		}
		return true;
	}

	/// <summary>
	/// Calls UnloadSegmentList on each region's segment list. The regions remain linked in list.
	/// </summary>
	internal static unsafe void FlushRegionSegmentLists(CRegionList* list)
	{
		CRegion* region = (CRegion*)*(uint*)list;
		if (region == null)
		{
			return;
		}
		do
		{
			UnloadSegmentList((CSegmentList*)((sbyte*)region + 8));
			int next = *(int*)region;
			region = (CRegion*)next;
		}
		while (region != null);
	}

	/// <summary>
	/// Applies the same filter as UnloadFlaggedSegmentList to the segment chain of every region.
	/// </summary>
	internal static unsafe void UnloadFlaggedRegionSegments(CRegionList* list)
	{
		CRegion* region = (CRegion*)*(uint*)list;
		if (region == null)
		{
			return;
		}
		do
		{
			CSegment* segment = (CSegment*)*(uint*)((sbyte*)region + 8);
			if (segment != null)
			{
				do
				{
					// Only segments whose field at 16 is nonzero are passed to UnloadSegment. The others are
					// left as they are.
					if (*(int*)((sbyte*)segment + 16) != 0)
					{
						UnloadSegment(segment);
					}
					int nextSegment = *(int*)segment;
					segment = (CSegment*)nextSegment;
				}
				while (segment != null);
			}
			int nextRegion = *(int*)region;
			region = (CRegion*)nextRegion;
		}
		while (region != null);
	}

	internal static unsafe void SetSectionVolume(CSection* section, int lVolume)
	{
		*(int*)((sbyte*)section + 276) = lVolume;
	}

	/// <summary>
	/// Clears the words at 276 and 272, where 272 is the start that ComputeSectionOffsets assigns.
	/// Sets the word at 268, the amount ComputeSectionOffsets adds up, to 12288.
	/// </summary>
	internal static unsafe void ResetSection(CSection* section)
	{
		*(int*)((sbyte*)section + 276) = 0;
		*(int*)((sbyte*)section + 272) = 0;
		*(int*)((sbyte*)section + 268) = 12288;
	}

	/// <summary>
	/// Only decrements SectionCount and frees no memory.
	/// </summary>
	internal static unsafe void ReleaseSection(CSection* section)
	{
		SectionCount = SectionCount - 1;
	}

	/// <summary>
	/// Unlinks and deletes every section node, with one SectionCount decrement each. No segment
	/// list is released here, unlike FreeRegionList.
	/// </summary>
	internal static unsafe void FreeSectionList(CSectionList* list)
	{
		while (true)
		{
			CMyNode* node = (CMyNode*)*(uint*)list;
			if (node == null)
			{
				break;
			}
			*(uint*)list = *(uint*)node;
			SectionCount--;
			delete((void*)node);
		}
	}

	/// <summary>
	/// Always decrements SectionCount and deletes the section only when bit 0 of flags is set. The
	/// pointer is returned either way.
	/// </summary>
	internal static unsafe void* DestroySection(CSection* section, uint flags)
	{
		SectionCount--;
		if ((flags & 1u) != 0)
		{
			delete((void*)section);
		}
		return section;
	}

	/// <summary>
	/// Each copy comes from ConstructSection called on the source section. Appending walks to the
	/// tail, and a null copy returns false, following the same rules as CopyRegionList.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CopySectionList(CSectionList* list, CSectionList* pSource)
	{
		while (true)
		{
			CMyNode* node = (CMyNode*)*(uint*)list;
			if (node == null)
			{
				break;
			}
			*(uint*)list = *(uint*)node;
			SectionCount--;
			delete((void*)node);
		}
		CSection* sourceSection = (CSection*)*(uint*)pSource;
		while (sourceSection != null)
		{
			CSection* copy = ConstructSection(sourceSection);
			if (copy == null)
			{
				return false;
			}
			CMyNode* head = (CMyNode*)*(uint*)list;
			if (head != null)
			{
				CMyNode* tail = head;
				int next = *(int*)tail;
				while (next != 0)
				{
					tail = (CMyNode*)next;
					next = *(int*)tail;
				}
				*(uint*)tail = (uint)copy;
			}
			else
			{
				*(uint*)list = (uint)copy;
			}
			*(int*)copy = 0;
			sourceSection = (CSection*)*(uint*)sourceSection;
		}
		return true;
	}

	/// <summary>
	/// Gives each section a running start: its word at 272 becomes the sum of the words at 268 over
	/// all earlier sections. For example, values 100, 50 and 30 give starts 0, 100 and 150.
	/// </summary>
	internal static unsafe void ComputeSectionOffsets(CSectionList* list)
	{
		CSection* section = (CSection*)*(uint*)list;
		if (section == null)
		{
			return;
		}
		int offset = 0;
		do
		{
			*(int*)((sbyte*)section + 272) = offset;
			offset += *(int*)((sbyte*)section + 268);
			int next = *(int*)section;
			section = (CSection*)next;
		}
		while (section != null);
	}

	/// <summary>
	/// The CMix accessors index per-channel tables by nChannel and make no range check here. The
	/// 4-byte tables sit at 0, 64, 128, 208, 928 and 992, and the byte tables at 192 and 272. For
	/// example, nChannel 3 reads offset 12 here and offset 76 in GetMixChannelOffset.
	/// </summary>
	internal static unsafe int GetMixChannelValue(CMix* mix, int nChannel)
	{
		return *(int*)((nChannel * 4) + (nint)mix);
	}

	internal static unsafe int GetMixChannelOffset(CMix* mix, int nChannel)
	{
		return *(int*)((nChannel * 4) + (nint)mix + 64);
	}

	internal static unsafe uint GetMixChannelFlags(CMix* mix, int nChannel)
	{
		return *(uint*)((nChannel * 4) + (nint)mix + 128);
	}

	internal static unsafe int GetMixChannelGain(CMix* mix, int nChannel)
	{
		return *(int*)((nChannel * 4) + (nint)mix + 928);
	}

	internal static unsafe int GetMixChannelPan(CMix* mix, int nChannel)
	{
		return *(int*)((nChannel * 4) + (nint)mix + 992);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsMixChannelEnabled(CMix* mix, int nChannel)
	{
		return *(sbyte*)((sbyte*)mix + nChannel + 192) != 0;
	}

	/// <summary>
	/// Returns a pointer into the mix's 40-byte name slots, not a copy; nChannel 2 yields mix plus
	/// 368.
	/// </summary>
	internal static unsafe sbyte* GetMixChannelNameBuffer(CMix* mix, int nChannel)
	{
		return (sbyte*)mix + nChannel * 40 + 288;
	}

	internal static unsafe void SetTranspose(CSegmentTool* tool, int lTranspose)
	{
		*(int*)((sbyte*)tool + 16) = lTranspose;
	}

	/// <summary>
	/// Stores dwOffset multiplied by 16, so 5 becomes 80. The product is unchecked and cast to int.
	/// </summary>
	internal static unsafe void SetStartOffset(CSegmentTool* tool, uint dwOffset)
	{
		*(int*)((sbyte*)tool + 24) = (int)(dwOffset * 16);
	}

	/// <summary>
	/// Stores lTimeShift multiplied by 10000, so 3 becomes 30000.
	/// </summary>
	internal static unsafe void SetTimeShift(CSegmentTool* tool, int lTimeShift)
	{
		*(int*)((sbyte*)tool + 20) = lTimeShift * 10000;
	}

	/// <summary>
	/// The byte at 1084 holds the inverse of fEnable: true stores 0 and false stores 1. CloneTool
	/// copies the byte as stored.
	/// </summary>
	internal static unsafe void SetEnabledFlag(CSegmentTool* tool, [MarshalAs(UnmanagedType.U1)] bool fEnable)
	{
		int value = ((!fEnable) ? 1 : 0);
		*(sbyte*)((sbyte*)tool + 1084) = (sbyte)value;
	}

	internal static unsafe void SetSegmentProgram(CSegment* segment, CProgram* pProgram)
	{
		*(uint*)((sbyte*)segment + 8) = (uint)pProgram;
	}

	/// <summary>
	/// True only when the word at 2768 is exactly 1; any other nonzero value gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsSegmentPrepared(CSegment* segment)
	{
		return *(int*)((sbyte*)segment + 2768) == 1;
	}

	/// <summary>
	/// Detaches and returns the head segment, or null for an empty list. The returned segment's
	/// next word is not cleared, so it still points at the new head.
	/// </summary>
	internal static unsafe CSegment* PopSegment(CSegmentList* list)
	{
		CSegment* segment = (CSegment*)((CMyNode*)*(uint*)list);
		if (segment != null)
		{
			*(uint*)list = *(uint*)segment;
		}
		return segment;
	}

	internal static unsafe uint GetBeamStartOffset(CBeam* beam)
	{
		return *(uint*)((sbyte*)beam + 392);
	}

	/// <summary>
	/// Uses the same guarded allocation as CloneRegion, with a 2776-byte block. On success the word
	/// at 1696 is copied first. InitSegment then receives the source's words at 8 and 16 and the
	/// wide string at 896. Eight more words and the mix at 1704 follow, and the tool pointer at
	/// 1700 is not among the copied fields.
	/// </summary>
	internal static unsafe CSegment* CloneSegment(CSegment* source)
	{
		CSegment* copy = null;
		CSegment* memory = (CSegment*)@new(2776u);
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				copy = ConstructSegment(memory);
				constructed = true;
			}
			else
			{
				copy = null;
				constructed = true;
			}
		}
		catch
		{
			if (!constructed)
			{
				delete((void*)memory);
			}
			throw;
		}
		if (copy != null)
		{
			*(int*)((sbyte*)copy + 1696) = *(int*)((sbyte*)source + 1696);
			InitSegment(copy, *(int*)((sbyte*)source + 8), *(int*)((sbyte*)source + 16), (char*)((sbyte*)source + 896));
			*(int*)((sbyte*)copy + 880) = *(int*)((sbyte*)source + 880);
			*(int*)((sbyte*)copy + 884) = *(int*)((sbyte*)source + 884);
			*(int*)((sbyte*)copy + 888) = *(int*)((sbyte*)source + 888);
			*(int*)((sbyte*)copy + 892) = *(int*)((sbyte*)source + 892);
			*(int*)((sbyte*)copy + 1684) = *(int*)((sbyte*)source + 1684);
			*(int*)((sbyte*)copy + 1676) = *(int*)((sbyte*)source + 1676);
			*(int*)((sbyte*)copy + 1692) = *(int*)((sbyte*)source + 1692);
			*(int*)((sbyte*)copy + 1688) = *(int*)((sbyte*)source + 1688);
			CopyMix((CMix*)((sbyte*)copy + 1704), (CMix*)((sbyte*)source + 1704));
		}
		return copy;
	}

	internal static unsafe CSegmentTool* GetSegmentTool(CSegment* segment)
	{
		// The tool is created on first use. The field can still be zero after CreateSegmentTool, so callers have
		// to handle a null tool.
		if (*(int*)((sbyte*)segment + 1700) == 0)
		{
			CreateSegmentTool(segment);
		}
		return (CSegmentTool*)*(uint*)((sbyte*)segment + 1700);
	}

	/// <summary>
	/// Makes sure a tool exists and returns without doing anything if creation still leaves offset
	/// 1700 at zero. A non-null pMix is stored into the segment's mix at 1704 and applied to the
	/// tool. A null pMix reapplies the segment's own stored mix.
	/// </summary>
	internal static unsafe void SetSegmentMix(CSegment* segment, CMix* pMix)
	{
		if (*(int*)((sbyte*)segment + 1700) == 0)
		{
			CreateSegmentTool(segment);
		}
		uint tool = *(uint*)((sbyte*)segment + 1700);
		if (tool == 0)
		{
			return;
		}
		if (pMix != null)
		{
			CopyMix((CMix*)((sbyte*)segment + 1704), pMix);
			ApplyMixToTool(*(uint*)((sbyte*)segment + 1700), pMix);
		}
		else
		{
			ApplyMixToTool(tool, (CMix*)((sbyte*)segment + 1704));
		}
	}

	internal static unsafe void SetSegmentListProgram(CSegmentList* list, CProgram* pProgram)
	{
		CSegment* segment = (CSegment*)*(uint*)list;
		if (segment == null)
		{
			return;
		}
		do
		{
			*(uint*)((sbyte*)segment + 8) = (uint)pProgram;
			int next = *(int*)segment;
			segment = (CSegment*)next;
		}
		while (segment != null);
	}

	/// <summary>
	/// Frees the destination through DeleteSegments, with no SegmentCount change, then clones each
	/// source segment in order and appends it at the tail. Returns false at the first failed clone,
	/// with the earlier copies left linked.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CopySegmentList(CSegmentList* list, CSegmentList* pSource)
	{
		DeleteSegments(list);
		CSegment* sourceSegment = (CSegment*)*(uint*)pSource;
		while (sourceSegment != null)
		{
			CSegment* copy = CloneSegment(sourceSegment);
			if (copy == null)
			{
				return false;
			}
			CMyNode* head = (CMyNode*)*(uint*)list;
			if (head != null)
			{
				CMyNode* tail = head;
				int next = *(int*)tail;
				while (next != 0)
				{
					tail = (CMyNode*)next;
					next = *(int*)tail;
				}
				*(uint*)tail = (uint)copy;
			}
			else
			{
				*(uint*)list = (uint)copy;
			}
			*(int*)copy = 0;
			sourceSegment = (CSegment*)*(uint*)sourceSegment;
		}
		return true;
	}

	/// <summary>
	/// Passes to UnloadSegment only the segments whose word at 16 is nonzero. The others are left
	/// as they are.
	/// </summary>
	internal static unsafe void UnloadFlaggedSegmentList(CSegmentList* list)
	{
		CSegment* segment = (CSegment*)*(uint*)list;
		if (segment == null)
		{
			return;
		}
		do
		{
			if (*(int*)((sbyte*)segment + 16) != 0)
			{
				UnloadSegment(segment);
			}
			int next = *(int*)segment;
			segment = (CSegment*)next;
		}
		while (segment != null);
	}

	/// <summary>
	/// Appends using a fixed destination capacity of 260 wide characters and returns wcscat_s's
	/// error code, which is 0 on success.
	/// </summary>
	internal static unsafe int AppendWideString(Native.WideBuffer* _Dest, char* _Source)
	{
		return wcscat_s((char*)_Dest, 260u, _Source);
	}

	internal static unsafe char* wcsrchr(char* _Str, [MarshalAs(UnmanagedType.U2)] char _Ch)
	{
		return FindLastWideChar(_Str, _Ch);
	}

	internal static unsafe CSegState* InitSegState(CSegState* state)
	{
		// Each initialized state adds one to SegStateCount.
		SegStateCount = SegStateCount + 1;
		*(int*)state = 0;
		*(int*)((sbyte*)state + 4) = 0;
		return state;
	}

	/// <summary>
	/// TiXmlString keeps its buffer at 0, capacity at 4 and length at 8. A zero capacity means no
	/// buffer, so the length reads as 0 whatever the word at 8 holds.
	/// </summary>
	internal static unsafe uint GetStringLength(TiXmlString* str)
	{
		if (*(int*)((sbyte*)str + 4) != 0)
		{
			return *(uint*)((sbyte*)str + 8);
		}
		return 0u;
	}

	/// <summary>
	/// Doubles the request, so 10 gives 20.
	/// </summary>
	internal static unsafe uint GetAllocationSize(TiXmlString* str, uint minimum_to_allocate)
	{
		return minimum_to_allocate * 2;
	}

	/// <summary>
	/// Scans from offset up to the terminator and returns the match's index from the buffer start.
	/// Returns uint.MaxValue when the string is unallocated, when offset is at or past the length,
	/// or when no match is found. For example, "a=b" searched for '=' from 0 returns 1.
	/// </summary>
	internal static unsafe uint FindChar(TiXmlString* str, sbyte tofind, uint offset)
	{
		if (*(int*)((sbyte*)str + 4) != 0 && offset < *(uint*)((sbyte*)str + 8))
		{
			sbyte* start = (sbyte*)*(uint*)str;
			sbyte* current = start + offset;
			sbyte character = *current;
			while (character != 0)
			{
				if (character == tofind)
				{
					return (uint)(current - start);
				}
				current++;
				character = *current;
			}
		}
		return uint.MaxValue;
	}

	/// <summary>
	/// Leaves the string unallocated, with null buffer and zero capacity and length.
	/// </summary>
	internal static unsafe TiXmlString* InitXmlString(TiXmlString* str)
	{
		*(int*)((sbyte*)str + 4) = 0;
		*(int*)str = 0;
		*(int*)((sbyte*)str + 8) = 0;
		return str;
	}

	internal static unsafe TiXmlString* AppendSuffix(TiXmlString* str, sbyte* suffix)
	{
		AppendXmlString(str, suffix);
		return str;
	}

	/// <summary>
	/// Reports empty when either the capacity or the length is zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsStringEmpty(TiXmlString* str)
	{
		bool result;
		if (*(int*)((sbyte*)str + 4) != 0 && *(int*)((sbyte*)str + 8) != 0)
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	internal static unsafe uint FindChar(TiXmlString* str, sbyte lookup)
	{
		return FindChar(str, lookup, 0u);
	}

	/// <summary>
	/// Deletes the old buffer and zeroes all three words before any new allocation, so the old
	/// contents are never carried over. A nonzero size allocates exactly size bytes holding an
	/// empty terminated string. A size of 0 leaves the string unallocated.
	/// </summary>
	internal static unsafe void ReserveString(TiXmlString* str, uint size)
	{
		sbyte* buffer = (sbyte*)*(uint*)str;
		if (buffer != null)
		{
			delete((void*)buffer);
		}
		*(int*)str = 0;
		*(int*)((sbyte*)str + 4) = 0;
		*(int*)((sbyte*)str + 8) = 0;
		if (size != 0)
		{
			*(int*)((sbyte*)str + 4) = (int)size;
			void* memory = @new(size);
			*(uint*)str = (uint)memory;
			*(sbyte*)memory = 0;
			*(int*)((sbyte*)str + 8) = 0;
		}
	}

	/// <summary>
	/// Returns a pointer into the buffer without checking index against the length.
	/// </summary>
	internal static unsafe sbyte* GetStringAt(TiXmlString* str, uint index)
	{
		return (sbyte*)*(uint*)str + index;
	}

	/// <summary>
	/// Appends to the stream as a TiXmlString and returns the stream, so writes can be chained.
	/// </summary>
	internal static unsafe TiXmlOutStream* WriteToStream(TiXmlOutStream* stream, sbyte* @in)
	{
		AppendXmlString((TiXmlString*)stream, @in);
		return stream;
	}

	/// <summary>
	/// Row and column both start at -1. AdvanceParsingCursor never produces that value from
	/// nonnegative starting values.
	/// </summary>
	internal static unsafe TiXmlCursor* InitCursor(TiXmlCursor* cursor)
	{
		*(int*)((sbyte*)cursor + 4) = -1;
		*(int*)cursor = -1;
		return cursor;
	}

	internal static unsafe void ResetCursor(TiXmlCursor* cursor)
	{
		*(int*)((sbyte*)cursor + 4) = -1;
		*(int*)cursor = -1;
	}

	/// <summary>
	/// A node's value string is at offset 28, its type at 16, its first child at 20 and its next
	/// sibling at 44.
	/// </summary>
	internal static unsafe void SetNodeValue(TiXmlNode* node, sbyte* _value)
	{
		AssignXmlString((TiXmlString*)((sbyte*)node + 28), _value);
	}

	internal static unsafe TiXmlNode* GetFirstChild(TiXmlNode* node)
	{
		return (TiXmlNode*)*(uint*)((sbyte*)node + 20);
	}

	internal static unsafe TiXmlNode* GetNextSibling(TiXmlNode* node)
	{
		return (TiXmlNode*)*(uint*)((sbyte*)node + 44);
	}

	/// <summary>
	/// The type word at 16 picks the cast: 0 gives a document, 1 an element and 4 a text node. Any
	/// other type, or a null node, gives null.
	/// </summary>
	internal static unsafe TiXmlDocument* ToDocument(TiXmlNode* node)
	{
		TiXmlDocument* result;
		if (node != null && *(int*)((sbyte*)node + 16) == 0)
		{
			result = (TiXmlDocument*)node;
		}
		else
		{
			result = null;
		}
		return result;
	}

	internal static unsafe TiXmlElement* ToElement(TiXmlNode* node)
	{
		TiXmlElement* result;
		if (node != null && *(int*)((sbyte*)node + 16) == 1)
		{
			result = (TiXmlElement*)node;
		}
		else
		{
			result = null;
		}
		return result;
	}

	internal static unsafe TiXmlText* ToText(TiXmlNode* node)
	{
		TiXmlText* result;
		if (node != null && *(int*)((sbyte*)node + 16) == 4)
		{
			result = (TiXmlText*)node;
		}
		else
		{
			result = null;
		}
		return result;
	}

	internal static unsafe void SetAttributeValue(TiXmlAttribute* attribute, sbyte* _value)
	{
		AssignXmlString((TiXmlString*)((sbyte*)attribute + 28), _value);
	}

	/// <summary>
	/// When the link at 44 points back at the set itself, the set is acting as the list's end
	/// marker and null is returned.
	/// </summary>
	internal static unsafe TiXmlAttribute* GetNextAttribute(TiXmlAttributeSet* set)
	{
		TiXmlAttribute* next = (TiXmlAttribute*)*(uint*)((sbyte*)set + 44);
		TiXmlAttribute* result = ((void*)next != (void*)set) ? next : null;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasByteOrderMark(TiXmlDocument* document)
	{
		return *(sbyte*)((sbyte*)document + 52) != 0;
	}

	internal static unsafe TiXmlHandle* SetHandleNode(TiXmlHandle* handle, TiXmlNode* node)
	{
		*(uint*)handle = (uint)node;
		return handle;
	}

	internal static unsafe void FreeStringBuffer(TiXmlBase.StringToBuffer* buffer)
	{
		delete((void*)*(uint*)buffer);
	}

	/// <summary>
	/// Passing null for previous returns the node's first child. Otherwise the result is previous's
	/// next sibling.
	/// </summary>
	internal static unsafe TiXmlNode* GetNextChildOf(TiXmlNode* node, TiXmlNode* previous)
	{
		if (previous == null)
		{
			return (TiXmlNode*)*(uint*)((sbyte*)node + 20);
		}
		return (TiXmlNode*)*(uint*)((sbyte*)previous + 44);
	}

	/// <summary>
	/// Same stepping as GetNextChildOf, but only children matching value are returned, through
	/// FirstChild and NextSibling.
	/// </summary>
	internal static unsafe TiXmlNode* GetNextChild(TiXmlNode* node, sbyte* value, TiXmlNode* previous)
	{
		if (previous == null)
		{
			return FirstChild(node, value);
		}
		return NextSibling(previous, value);
	}

	internal static unsafe void ClearAttributes(TiXmlAttributeSet* set)
	{
		ClearAttributeSet((TiXmlAttribute*)set);
	}

	/// <summary>
	/// Each handle helper writes into result and returns it. Result holds the found node, or 0 when
	/// the handle is empty or nothing matches, so further lookups on that handle stay empty instead
	/// of dereferencing null.
	/// </summary>
	internal static unsafe TiXmlHandle* FirstChildByValue(TiXmlHandle* handle, TiXmlHandle* result, sbyte* value)
	{
		TiXmlNode* node = (TiXmlNode*)*(uint*)handle;
		if (node != null)
		{
			TiXmlNode* child = FirstChild(node, value);
			if (child != null)
			{
				*(uint*)result = (uint)child;
				return result;
			}
		}
		*(int*)result = 0;
		return result;
	}

	internal static unsafe TiXmlHandle* FirstChildElement(TiXmlHandle* handle, TiXmlHandle* result)
	{
		TiXmlNode* node = (TiXmlNode*)*(uint*)handle;
		if (node != null)
		{
			TiXmlElement* child = FirstChildElement(node);
			if (child != null)
			{
				*(uint*)result = (uint)child;
				return result;
			}
		}
		*(int*)result = 0;
		return result;
	}

	internal static unsafe TiXmlHandle* FirstChildElement(TiXmlHandle* handle, TiXmlHandle* result, sbyte* value)
	{
		TiXmlNode* node = (TiXmlNode*)*(uint*)handle;
		if (node != null)
		{
			TiXmlElement* child = FirstChildElement(node, value);
			if (child != null)
			{
				*(uint*)result = (uint)child;
				return result;
			}
		}
		*(int*)result = 0;
		return result;
	}

	/// <summary>
	/// index counts matches from 0, so index 2 takes the first match and steps twice to reach the
	/// third. A negative index behaves like 0.
	/// </summary>
	internal static unsafe TiXmlHandle* NthChildByValue(TiXmlHandle* handle, TiXmlHandle* result, sbyte* value, int index)
	{
		TiXmlNode* node = (TiXmlNode*)*(uint*)handle;
		if (node != null)
		{
			TiXmlNode* child = FirstChild(node, value);
			int position = 0;
			while (child != null && position < index)
			{
				child = NextSibling(child, value);
				position++;
			}
			if (child != null)
			{
				*(uint*)result = (uint)child;
				return result;
			}
		}
		*(int*)result = 0;
		return result;
	}

	internal static unsafe TiXmlHandle* NthChildElement(TiXmlHandle* handle, TiXmlHandle* result, sbyte* value, int index)
	{
		TiXmlNode* node = (TiXmlNode*)*(uint*)handle;
		if (node != null)
		{
			TiXmlElement* child = FirstChildElement(node, value);
			int position = 0;
			while (child != null && position < index)
			{
				child = NextSiblingElement((TiXmlNode*)child, value);
				position++;
			}
			if (child != null)
			{
				*(uint*)result = (uint)child;
				return result;
			}
		}
		*(int*)result = 0;
		return result;
	}

	internal static unsafe sbyte* ReadEntity(sbyte* p, sbyte* _value)
	{
		sbyte character = *p;
		// Only an ampersand starts an entity, which GetEntity decodes. Any other character is copied
		// as-is and p moves on by one.
		if (character == 38)
		{
			return GetEntity(p, _value);
		}
		*_value = character;
		return p + 1;
	}

	internal static unsafe void SetAttributeDocument(TiXmlAttribute* attribute, TiXmlDocument* doc)
	{
		*(uint*)((sbyte*)attribute + 12) = (uint)doc;
	}

	internal static unsafe int GetDocumentFlags(TiXmlDocument* document)
	{
		return *(int*)((sbyte*)document + 72);
	}

	internal static unsafe TiXmlCursor* CastToCursor(TiXmlParsingData* data)
	{
		return (TiXmlCursor*)data;
	}

	/// <summary>
	/// Layout: row at 0, column at 4, resume pointer at 8 and tab size at 12.
	/// </summary>
	internal static unsafe TiXmlParsingData* InitParsingData(TiXmlParsingData* data, sbyte* start, int _tabsize, int row, int col)
	{
		*(uint*)((sbyte*)data + 8) = (uint)start;
		*(int*)((sbyte*)data + 12) = _tabsize;
		*(int*)data = row;
		*(int*)((sbyte*)data + 4) = col;
		return data;
	}

	/// <summary>
	/// Counts rows and columns from the stored pointer up to now, then saves the pointer so the
	/// next call resumes where this one stopped. A tab size below 1 turns tracking off. Hitting a
	/// zero byte returns at once without saving row, column or pointer.
	/// </summary>
	internal static unsafe void AdvanceParsingCursor(TiXmlParsingData* data, sbyte* now)
	{
		int tabSize = *(int*)((sbyte*)data + 12);
		if (tabSize >= 1)
		{
			int row = *(int*)data;
			int col = *(int*)((sbyte*)data + 4);
			sbyte* current = (sbyte*)*(uint*)((sbyte*)data + 8);
			while (current < now)
			{
				switch (*current)
				{
				case 0:
					return;
				case 9:
					current++;
					// A tab moves to the next multiple of tabSize: with tabSize 4, column 5
					// becomes 8 and column 8 becomes 12.
					col = (col / tabSize + 1) * tabSize;
					break;
				// LF followed by CR counts as one line break, like CR followed by LF, so either
				// pair adds one row.
				case 10:
					row++;
					col = 0;
					current++;
					if (*current == 13)
					{
						current++;
					}
					break;
				case 13:
					row++;
					col = 0;
					current++;
					if (*current == 10)
					{
						current++;
					}
					break;
				default:
					current++;
					col++;
					break;
				}
			}
			*(int*)data = row;
			*(int*)((sbyte*)data + 4) = col;
			*(uint*)((sbyte*)data + 8) = (uint)current;
		}
	}

	/// <summary>
	/// Returns null for null or empty input. Otherwise returns the first character that is neither
	/// isspace space nor CR or LF, or the terminator if the text ends first.
	/// </summary>
	internal static unsafe sbyte* SkipWhiteSpace(sbyte* text)
	{
		if (text != null && *text != 0)
		{
			while (true)
			{
				sbyte character = *text;
				if (character == 0)
				{
					break;
				}
				if (isspace(character) == 0)
				{
					character = *text;
					if (character != 10 && character != 13)
					{
						break;
					}
				}
				text++;
				if (text == null)
				{
					return text;
				}
			}
			return text;
		}
		return null;
	}

	/// <summary>
	/// The first characters are always compared ignoring case, even when ignoreCase is false; the
	/// rest follows ignoreCase. The result is true once endTag is fully consumed, so p may go on
	/// past it: p "ab&gt;" matches endTag "ab".
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool MatchEndTag(sbyte* p, sbyte* endTag, [MarshalAs(UnmanagedType.U1)] bool ignoreCase)
	{
		if (p == null || *p == 0)
		{
			return false;
		}
		if (tolower(*p) != tolower(*endTag))
		{
			return false;
		}
		sbyte* current = p;
		if (!ignoreCase)
		{
			while (*current != 0 && *endTag != 0 && *current == *endTag)
			{
				current++;
				endTag++;
			}
			return *endTag == 0;
		}
		while (*current != 0 && *endTag != 0 && tolower(*current) == tolower(*endTag))
		{
			current++;
			endTag++;
		}
		return *endTag == 0;
	}

	/// <summary>
	/// Reads the per-channel volume table at offset 208 and the mute byte table at 272, indexed the
	/// same way as the accessors above.
	/// </summary>
	internal static unsafe uint GetMixChannelVolume(CMix* mix, int nChannel)
	{
		return *(uint*)((nChannel * 4) + (nint)mix + 208);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsMixChannelMuted(CMix* mix, int nChannel)
	{
		return *(sbyte*)((sbyte*)mix + nChannel + 272) != 0;
	}

	/// <summary>
	/// A segment keeps its beam pointer at offset 12 and its program pointer at offset 8.
	/// </summary>
	internal static unsafe CBeam* GetSegmentBeam(CSegment* segment)
	{
		return (CBeam*)*(uint*)((sbyte*)segment + 12);
	}

	internal static unsafe CProgram* GetSegmentProgram(CSegment* segment)
	{
		return (CProgram*)*(uint*)((sbyte*)segment + 8);
	}

	internal static unsafe IDirectMusicTool8* AsDirectMusicTool8(IDirectMusicTool8* tool)
	{
		return tool;
	}

	internal static unsafe IDirectMusicTool* AsDirectMusicTool(IDirectMusicTool* tool)
	{
		return tool;
	}

	/// <summary>
	/// Atomically increments the count at offset 8 and returns the new value.
	/// </summary>
	internal static unsafe uint IncrementToolRefCount(CSegmentTool* tool)
	{
		return (uint)InterlockedIncrement((int*)((sbyte*)tool + 8));
	}

	/// <summary>
	/// Returns 0 without touching pGraph.
	/// </summary>
	internal static unsafe int GetToolGraphStub(CSegmentTool* tool, IDirectMusicGraph* pGraph)
	{
		return 0;
	}

	internal static unsafe int GetDeliveryType(CSegmentTool* tool, uint* pdwDeliveryType)
	{
		*pdwDeliveryType = 8u;
		return 0;
	}

	/// <summary>
	/// The count of 5 matches the five entries that GetMediaTypes writes.
	/// </summary>
	internal static unsafe int GetNumElements(CSegmentTool* tool, uint* pdwNumElements)
	{
		*pdwNumElements = 5u;
		return 0;
	}

	/// <summary>
	/// Writes five fixed values through the pointer stored in padwMediaTypes and ignores
	/// dwNumElements. The target array must therefore hold at least five entries.
	/// </summary>
	internal static unsafe int GetMediaTypes(CSegmentTool* tool, uint** padwMediaTypes, uint dwNumElements)
	{
		uint* mediaTypes = *padwMediaTypes;
		*mediaTypes = 12u;
		mediaTypes[1] = 1u;
		mediaTypes[2] = 7u;
		mediaTypes[3] = 5u;
		mediaTypes[4] = 0u;
		return 0;
	}

	/// <summary>
	/// Allocates and constructs a 1152-byte tool, then copies the words at 12, 16, 20 and 24, the
	/// byte at 1084, the mix at 28 and the word at 4. The count at 8 is not copied. *ppTool is
	/// written only on success; if allocation returns null, a negative failure code is returned
	/// instead.
	/// </summary>
	internal static unsafe int CloneTool(CSegmentTool* tool, IDirectMusicTool** ppTool)
	{
		CSegmentTool* copy = null;
		CSegmentTool* memory = (CSegmentTool*)@new(1152u);
		bool constructed = false;
		int result;
		try
		{
			if (memory != null)
			{
				copy = ConstructSegmentTool(memory);
				constructed = true;
			}
			else
			{
				copy = null;
				constructed = true;
			}
		}
		catch
		{
			if (!constructed)
			{
				delete((void*)memory);
			}
			throw;
		}
		if (copy != null)
		{
			*(int*)((sbyte*)copy + 12) = *(int*)((sbyte*)tool + 12);
			*(int*)((sbyte*)copy + 16) = *(int*)((sbyte*)tool + 16);
			*(int*)((sbyte*)copy + 20) = *(int*)((sbyte*)tool + 20);
			*(int*)((sbyte*)copy + 24) = *(int*)((sbyte*)tool + 24);
			*(sbyte*)((sbyte*)copy + 1084) = *(sbyte*)((sbyte*)tool + 1084);
			CopyMix((CMix*)((sbyte*)copy + 28), (CMix*)((sbyte*)tool + 28));
			*(int*)((sbyte*)copy + 4) = *(int*)((sbyte*)tool + 4);
			*ppTool = (IDirectMusicTool*)copy;
			result = 0;
		}
		else
		{
			result = -2147467259;
		}
		return result;
	}

	/// <summary>
	/// Channels 16 and above read as 0; lower channels come from the 4-byte table at 1088.
	/// </summary>
	internal static unsafe int GetChannelValue(CSegmentTool* tool, uint dwChannel)
	{
		if (dwChannel >= 16)
		{
			return 0;
		}
		return *(int*)((sbyte*)tool + 1088 + dwChannel * 4);
	}

	internal static unsafe void SetToolVolume(CSegmentTool* tool, int lVolume)
	{
		*(int*)((sbyte*)tool + 12) = lVolume;
	}

	/// <summary>
	/// Returns 0 and leaves the message and performance untouched.
	/// </summary>
	internal static unsafe int ProcessPmsg(CSegmentTool* tool, IDirectMusicPerformance* pPerf, _DMUS_PMSG* pPMSG, long rtTime)
	{
		return 0;
	}

	/// <summary>
	/// Zeroes only the word at offset 512.
	/// </summary>
	internal static unsafe CUsbCode* ClearUsbCode(CUsbCode* code)
	{
		*(int*)((sbyte*)code + 512) = 0;
		return code;
	}

	/// <summary>
	/// Forwards to the ANSI variant and returns its result unchanged.
	/// </summary>
	internal static unsafe int MessageBox(HWND__* hWnd, sbyte* lpText, sbyte* lpCaption, uint uType)
	{
		return MessageBoxA(hWnd, lpText, lpCaption, uType);
	}

	internal static unsafe uint FormatMessage(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, sbyte* lpBuffer, uint nSize, sbyte** Arguments)
	{
		return FormatMessageA(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments);
	}

	/// <summary>
	/// Zeroing the handle word makes CloseWaveAnalyzer skip closing and GetWaveDuration return 0.
	/// </summary>
	internal static unsafe WaveAnal* InitWaveAnalyzer(WaveAnal* analyzer)
	{
		*(int*)analyzer = 0;
		return analyzer;
	}

	internal static unsafe WaveAnal* OpenWaveAnalyzer(WaveAnal* analyzer, sbyte* strFileName)
	{
		ReadWaveHeader(analyzer, strFileName);
		return analyzer;
	}

	/// <summary>
	/// CloseHandle is called only when the handle word at 0 is nonzero.
	/// </summary>
	internal static unsafe void CloseWaveAnalyzer(WaveAnal* analyzer)
	{
		void* handle = (void*)*(uint*)analyzer;
		if (handle != null)
		{
			CloseHandle(handle);
		}
	}

	/// <summary>
	/// Returns 0.0 when no handle is open. Otherwise divides the unsigned word at 4 by the unsigned
	/// word at 20 as doubles, so 88200 over 44100 gives 2.0. A zero divisor gives infinity or NaN
	/// rather than an exception.
	/// </summary>
	internal static unsafe double GetWaveDuration(WaveAnal* analyzer)
	{
		if (*(int*)analyzer == 0)
		{
			return 0.0;
		}
		return (double)(uint)(*(int*)((sbyte*)analyzer + 4)) / (double)(uint)(*(int*)((sbyte*)analyzer + 20));
	}
}
namespace std
{
	[DebugInfoInPDB]
	[MiscellaneousBits(64)]
	[NativeCppClass]
	internal struct AssignableHandle
	{
		/// <summary>
		/// Forwards the assignment to Module1.AssignHandle.
		/// </summary>
		[SpecialName]
		public static unsafe void AssignFrom(AssignableHandle* target, AssignableHandle* source)
		{
			Module1.AssignHandle(target, source);
		}
	}
}
