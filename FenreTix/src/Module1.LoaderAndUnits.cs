/*
 * Provides the low-level support for a program that serves named items out of one open file,
 * measures audio length and keeps controller state shared between threads. The copy and fill
 * helpers treat memory as 4-byte elements, and the checked iterators carry a container pointer
 * next to the element pointer. The file loader keeps its items in a fixed array linked into a
 * case-insensitive binary tree rooted at an embedded item. Item reads and direct loader reads
 * share one cached file position, so a seek happens only when a read is not sequential. The global
 * state holds a critical section that guards the program slot, the beam map, the beam masks and
 * one-shot values: SetDelay raises those values and the Read* methods return and clear them.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

internal partial class Module1
{
	/// <summary>
	/// Zeroes the container slot first, then checks that _Ptr lies between the container's first
	/// (+4) and last (+8) element pointers inclusive, so the one-past-end position is accepted. A
	/// null container or a pointer outside that range goes to _invalid_parameter_noinfo before the
	/// two fields are stored.
	/// </summary>
	internal static unsafe global::std.ConstVectorIterator* _Vector_const_iterator(global::std.ConstVectorIterator *a, uint *_Ptr, global::std._Container_base *_Pvector)
	{
		*(int*)a = 0;
		if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 4)) > (nuint)_Ptr || (nuint)_Ptr > (uint)(*(int*)((nint)_Pvector + 8)))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)a = (int)_Pvector;
		*(int*)((nint)a + 4) = (int)_Ptr;
		return a;
	}
	internal static unsafe int _Minus(global::std.ConstVectorIterator *a, global::std.ConstVectorIterator *_Right)
	{
		uint container = (uint)(*(int*)a);
		// Both iterators must belong to the same non-null container; a pair from different
		// containers is reported as invalid.
		if (container == 0 || (int)container != *(int*)_Right)
		{
			_invalid_parameter_noinfo();
		}
		// Subtraction binds before the shift, so the byte distance is divided by the 4-byte
		// element size: pointers 0x1010 and 0x1000 give 16 >> 2 = 4.
		return *(int*)((nint)a + 4) - *(int*)((nint)_Right + 4) >> 2;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool operator_Equals(global::std.ConstVectorIterator *a, global::std.ConstVectorIterator *_Right)
	{
		uint container = (uint)(*(int*)a);
		if (container == 0 || (int)container != *(int*)_Right)
		{
			_invalid_parameter_noinfo();
		}
		// Once the containers match, equality depends only on the element pointers.
		return *(int*)((nint)a + 4) == *(int*)((nint)_Right + 4);
	}
	internal static unsafe global::std.ProxyHandle* ProxyInit(global::std.ProxyHandle *a)
	{
		*(int*)a = 0;
		return a;
	}
	/// <summary>
	/// Copies [_First, _Last) forward and returns the end of the destination so calls can be
	/// chained: three elements copied to D return D + 12. memmove_s copes with overlap, but the
	/// destination size it receives is the byte count, so the caller must provide the room.
	/// </summary>
	internal static unsafe uint* _Copy_memmove(uint *_First, uint *_Last, uint *_Dest)
	{
		int count = (int)((nint)_Last - (nint)_First >> 2);
		int byteCount = count * 4;
		nint destEnd = byteCount + (nint)_Dest;
		// An empty range makes no call and returns _Dest itself.
		if (count > 0)
		{
			memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return (uint*)destEnd;
	}
	/// <summary>
	/// Writes *_Val into _Count consecutive 4-byte slots; a count of zero writes nothing, and the
	/// helper argument is not read.
	/// </summary>
	internal static unsafe void _Char_constrained_fill(uint *_First, uint _Count, uint *_Val, global::std.NativeAssignHelper *_Al)
	{
		uint remaining = _Count;
		uint* dest = _First;
		if (0 < _Count)
		{
			do
			{
				*(int*)dest = *(int*)_Val;
				remaining = remaining - 1;
				dest = (uint*)((nint)dest + 4);
			}
			while (remaining > 0);
		}
	}

	internal static unsafe void _Destroy_range(uint *_First, uint *_Last, global::std.NativeAssignHelper *_Al)
	{
	}
	/// <summary>
	/// Same copy as _Copy_memmove; the first argument is not read.
	/// </summary>
	internal static unsafe uint* _Copy_memmove_ptr(global::std.CopyAllocator *a, uint *_First, uint *_Last, uint *_Ptr)
	{
		uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
		int byteCount = (int)count * 4;
		uint* destEnd = (uint*)((nint)_Ptr + byteCount);
		if (count > 0)
		{
			memmove_s((void*)_Ptr, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return destEnd;
	}
	/// <summary>
	/// Stops only when dest equals _Last, so _Last must be reachable from _First in 4-byte steps.
	/// </summary>
	internal static unsafe void _Range_constrained_fill(uint *_First, uint *_Last, uint *_Val)
	{
		uint* dest = _First;
		if (dest != _Last)
		{
			do
			{
				*(int*)dest = *(int*)_Val;
				dest = (uint*)((nint)dest + 4);
			}
			while (dest != _Last);
		}
	}
	/// <summary>
	/// _Dest marks the end of the destination: the block is placed just before it and its start is
	/// returned, so two elements copied to E land at E - 8.
	/// </summary>
	internal static unsafe uint* _Copy_memmove_backward_Simple(uint *_First, uint *_Last, uint *_Dest)
	{
		int count = (int)((nint)_Last - (nint)_First >> 2);
		int byteCount = count * 4;
		uint* destStart = (uint*)((nint)_Dest - byteCount);
		if (count > 0)
		{
			memmove_s((void*)destStart, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return destStart;
	}
	internal static unsafe uint* _Unwrap_iterator(uint **_It)
	{
		return *_It;
	}
	internal static unsafe global::std.random_access_iterator_tag* Category(global::std.random_access_iterator_tag *a, uint **d, uint **h)
	{
		return a;
	}
	internal static unsafe global::std._Scalar_ptr_iterator_tag Iterator_category(uint **a, uint **d)
	{
		return default(global::std._Scalar_ptr_iterator_tag);
	}
	/// <summary>
	/// The three tag parameters only select this overload; the copy is the same forward copy.
	/// </summary>
	internal static unsafe uint* _Copy_memmove_tagged(uint *_First, uint *_Last, uint *_Dest, global::std.random_access_iterator_tag __unnamed003, global::std._Scalar_ptr_iterator_tag __unnamed004, global::std._Range_checked_iterator_tag __unnamed005)
	{
		int count = (int)((nint)_Last - (nint)_First >> 2);
		int byteCount = count * 4;
		nint destEnd = byteCount + (nint)_Dest;
		if (count > 0)
		{
			memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return (uint*)destEnd;
	}
	internal static unsafe void _Char_constrained_fill_tagged(uint *_First, uint _Count, uint *_Val, global::std.NativeAssignHelper *__unnamed003, global::std._Scalar_ptr_iterator_tag __unnamed004, global::std._Range_checked_iterator_tag __unnamed005)
	{
		uint remaining = _Count;
		uint* dest = _First;
		if (0 < _Count)
		{
			do
			{
				*(int*)dest = *(int*)_Val;
				remaining = remaining - 1;
				dest = (uint*)((nint)dest + 4);
			}
			while (remaining > 0);
		}
	}

	internal static unsafe void _Destroy_range(uint *_First, uint *_Last, global::std.NativeAssignHelper *_Al, global::std._Scalar_ptr_iterator_tag __unnamed003)
	{
	}
	/// <summary>
	/// Because the elements are plain 4-byte values, copying into uninitialised memory is the same
	/// raw memmove.
	/// </summary>
	internal static unsafe uint* _Uninit_copy(uint *_First, uint *_Last, uint *_Dest, global::std.NativeAssignHelper *_Al)
	{
		uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
		int byteCount = (int)count * 4;
		nint destEnd = byteCount + (nint)_Dest;
		if (count > 0)
		{
			memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return (uint*)destEnd;
	}
	/// <summary>
	/// Advances _First itself instead of a separate cursor; an empty range writes nothing.
	/// </summary>
	internal static unsafe void _Fill_range(uint *_First, uint *_Last, uint *_Val)
	{
		if (_First != _Last)
		{
			do
			{
				*(int*)_First = *(int*)_Val;
				_First = (uint*)((nint)_First + 4);
			}
			while (_First != _Last);
		}
	}

	internal static unsafe global::std._Undefined_move_tag _Select_move_tag(uint **__unnamed000)
	{
		return default(global::std._Undefined_move_tag);
	}
	/// <summary>
	/// Backward variant: returns the start of the destination block, which ends at _Dest.
	/// </summary>
	internal static unsafe uint* _Copy_backward_tagged(uint *_First, uint *_Last, uint *_Dest, global::std.random_access_iterator_tag _First_dest_cat, global::std._Undefined_move_tag __unnamed004, global::std._Range_checked_iterator_tag __unnamed005)
	{
		int count = (int)((nint)_Last - (nint)_First >> 2);
		int byteCount = count * 4;
		uint* destStart = (uint*)((nint)_Dest - byteCount);
		if (count > 0)
		{
			memmove_s((void*)destStart, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return destStart;
	}
	internal static unsafe uint* _Unwrap_iterator(uint **_It, global::std._Unchanged_checked_iterator_base_type_tag __unnamed001)
	{
		return *_It;
	}
	internal static unsafe void _Fill_n(uint *_First, uint _Count, uint *_Val)
	{
		uint remaining = _Count;
		uint* dest = _First;
		if (0 < _Count)
		{
			do
			{
				*(int*)dest = *(int*)_Val;
				remaining = remaining - 1;
				dest = (uint*)((nint)dest + 4);
			}
			while (remaining > 0);
		}
	}

	internal static unsafe uint* _Uninit_move(uint *_First, uint *_Last, uint *_Dest, global::std.NativeAssignHelper *_Al, global::std._Undefined_move_tag __unnamed004, global::std._Range_checked_iterator_tag __unnamed005)
	{
		uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
		int byteCount = (int)count * 4;
		nint destEnd = byteCount + (nint)_Dest;
		if (count > 0)
		{
			memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return (uint*)destEnd;
	}
	/// <summary>
	/// Same backward placement as _Copy_memmove_backward_Simple, with tags that only select the
	/// overload.
	/// </summary>
	internal static unsafe uint* _Copy_memmove_backward_tagged(uint *_First, uint *_Last, uint *_Dest, global::std.random_access_iterator_tag __unnamed003, global::std._Scalar_ptr_iterator_tag __unnamed004, global::std._Range_checked_iterator_tag __unnamed005)
	{
		int count = (int)((nint)_Last - (nint)_First >> 2);
		int byteCount = count * 4;
		uint* destStart = (uint*)((nint)_Dest - byteCount);
		if (count > 0)
		{
			memmove_s((void*)destStart, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return destStart;
	}
	internal static unsafe global::std.random_access_iterator_tag* _Iter_cat(global::std.random_access_iterator_tag *a, uint **d)
	{
		return a;
	}
	internal static unsafe void _Fill_n_checked(uint *_First, uint _Count, uint *_Val, global::std.random_access_iterator_tag __unnamed003, global::std._Range_checked_iterator_tag __unnamed004)
	{
		uint remaining = _Count;
		uint* dest = _First;
		if (0 < _Count)
		{
			do
			{
				*(int*)dest = *(int*)_Val;
				remaining = remaining - 1;
				dest = (uint*)((nint)dest + 4);
			}
			while (remaining > 0);
		}
	}

	internal static unsafe uint* _Uninit_copy_vector(uint *_First, uint *_Last, uint *_Dest, global::std.NativeAssignHelper *_Al)
	{
		uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
		int byteCount = (int)count * 4;
		nint destEnd = byteCount + (nint)_Dest;
		if (count > 0)
		{
			memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return (uint*)destEnd;
	}
	/// <summary>
	/// Counts _Count down in place; other fill overloads copy it into a local first.
	/// </summary>
	internal static unsafe void _Fill_n_checked(uint *_First, uint _Count, uint *_Val, global::std._Range_checked_iterator_tag __unnamed003)
	{
		if (0 < _Count)
		{
			do
			{
				*(int*)_First = *(int*)_Val;
				_Count = _Count - 1;
				_First = (uint*)((nint)_First + 4);
			}
			while (_Count > 0);
		}
	}

	internal static unsafe uint* _Uninit_copy_checked(uint *_First, uint *_Last, uint *_Dest, global::std.NativeAssignHelper *__unnamed003, global::std._Scalar_ptr_iterator_tag __unnamed004, global::std._Range_checked_iterator_tag __unnamed005)
	{
		uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
		int byteCount = (int)count * 4;
		nint destEnd = byteCount + (nint)_Dest;
		if (count > 0)
		{
			memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return (uint*)destEnd;
	}
	internal static unsafe int InlineIsEqualGUID(_GUID *guidOne, _GUID *guidOther)
	{
		return IsEqualGUID(guidOne, guidOther);
	}
	
	/// <summary>
	/// Compares the two 16-byte GUIDs byte by byte and returns 1 only if all bytes match, or 0 at
	/// the first difference.
	/// </summary>
	internal static unsafe int IsEqualGUID(_GUID * rguid1, _GUID * rguid2)
	{
		var i = 16u;
		// The fixed distance between the two structures lets a single cursor address the matching
		// byte in both.
		var offset = (nint)rguid1 - (nint)rguid2;
		var cursor = (byte *)rguid2;
		var c = *(sbyte*)rguid1;
		var c2 = *(sbyte*)rguid2;
		while (c == c2)
		{
			// i counts the bytes still to check; reaching 1 after a match means byte 15, the last
			// one, also matched.
			if (i == 1u)
			{
				return 1;
			}
			i -= 1u;
			cursor = cursor + 1;
			c = *(sbyte*)((nint)cursor + offset);
			c2 = *(sbyte*)cursor;
		}
		return 0;
	}
	internal static unsafe void SetDwID(CFileItem *a, uint dwID)
	{
		*(int*)((nint)a + 8) = (int)dwID;
	}
	internal static unsafe void SetDwOffset(CFileItem *a, uint dwOffset)
	{
		*(int*)((nint)a + 12) = (int)dwOffset;
	}
	/// <summary>
	/// The type at +60 is the same field FindFileLocated fills for new items.
	/// </summary>
	internal static unsafe void SetWType(CFileItem *a, ushort wType)
	{
		*(ushort*)((nint)a + 60) = wType;
	}
	/// <summary>
	/// Increments the int at +16, the same field that FindFileLocated treats as the item capacity.
	/// </summary>
	internal static unsafe void StrongRef(CFileLoader *a)
	{
		*(int*)((nint)a + 16) += 1;
	}
	internal static unsafe IDirectMusicLoader8 *AsLoader8(IDirectMusicLoader8 *a)
	{
		return a;
	}
	internal static unsafe IDirectMusicLoader *AsLoader(IDirectMusicLoader *a)
	{
		return a;
	}
	/// <summary>
	/// Atomically increments the counter at +24 and returns its new value.
	/// </summary>
	internal static unsafe uint HrLoadFile(CFileLoader *a)
	{
		return (uint)InterlockedIncrement((int*)((nint)a + 24));
	}
	internal static unsafe int Init(CFileLoader *a, _DMUS_OBJECTDESC *pDesc)
	{
		return -2147467263;
	}
	internal static unsafe int LoadObjectFromFile(CFileLoader *a, _GUID *rguidClass, char *pwzPath, int fClear)
	{
		return -2147467263;
	}
	internal static unsafe int EnumObjectFromFile(CFileLoader *a, _GUID *rguidClass, char *pwzFileExtension, char *pwzScanFileName)
	{
		return -2147467263;
	}
	internal static unsafe int ReleaseObject(CFileLoader *a, IDirectMusicObject *pObject)
	{
		return -2147467263;
	}
	internal static unsafe int CacheObject(CFileLoader *a, IDirectMusicObject *pObject)
	{
		return -2147467263;
	}
	internal static unsafe int ClearCache(CFileLoader *a, _GUID *rguidClass)
	{
		return -2147467263;
	}
	internal static unsafe int EnableCache(CFileLoader *a, _GUID *rguidClass, int fEnable)
	{
		return -2147467263;
	}
	internal static unsafe int EnumObject(CFileLoader *a, _GUID *rguidClass, uint dwIndex, _DMUS_OBJECTDESC *pDesc)
	{
		return -2147467263;
	}
	internal static unsafe void MakeStrongRef(CFileLoader *a)
	{
	}
	internal static unsafe int SetObject(CFileLoader *a, IUnknown *pObject)
	{
		return -2147467263;
	}
	/// <summary>
	/// The tree root is the item embedded in the loader at +56; the result is null when no name
	/// matches.
	/// </summary>
	internal static unsafe CFileItem *FindFile(CFileLoader *a, sbyte *pszName)
	{
		return FindName((CFileItem *)((nint)a + 56), pszName);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool FindFileLocated(CFileLoader *a, sbyte *pszName, ushort wType)
	{
		if (FindName((CFileItem *)((nint)a + 56), pszName) != null)
		{
			return true;
		}
		var itemCount = (uint)(*(int*)((nint)a + 20));
		// The count (+20) is checked against the capacity (+16), so a full table returns false and
		// nothing is added.
		if (itemCount >= (uint)(*(int*)((nint)a + 16)))
		{
			return false;
		}
		// Slots are 936 bytes apart in the array at +48: with a count of 2 the new item sits at
		// base + 1872.
		var cFileItem = (CFileItem *)((nint)(*(int*)((nint)a + 48)) + (nint)(int)itemCount * (nint)936);
		*(int*)((nint)a + 20) = (int)(itemCount + 1);
		SetFileName(cFileItem, pszName);
		*(ushort*)((nint)cFileItem + 60) = wType;
		// The name must be set before linking because the tree is keyed on the name at +20.
		AddName((CFileItem *)((nint)a + 56), cFileItem);
		return true;
	}
	/// <summary>
	/// Reads one record whose stored size may differ from the caller's structure size.
	/// </summary>
	internal static unsafe void ReadData(CFileLoader *a, void *pData, int nRecordSize, int nFileSize)
	{
		var readSize = (nint)0;
		// Reads the smaller of the two sizes, so with a larger structure the bytes past nFileSize
		// in pData stay untouched.
		readSize = ((nint)nRecordSize >= (nint)nFileSize) ? nFileSize : nRecordSize;
		fread(pData, (uint)readSize, 1u, (FILE *)((nint)(*(int*)((nint)a + 8))));
		if (nFileSize > nRecordSize)
		{
			// Origin 1 seeks from the current position, which skips the unread tail: a record of
			// 48 bytes read into a 40-byte structure skips 8 bytes, so the next read starts at the
			// next record.
			fseek((FILE *)((nint)(*(int*)((nint)a + 8))), nFileSize - nRecordSize, 1);
		}
	}
	/// <summary>
	/// The loader caches the current file position at +12, and the FILE handle is at +8.
	/// </summary>
	internal static unsafe int ReadFileDirect(CFileLoader *a, uint dwPosition, uint dwBytes, void *pData)
	{
		if ((int)dwPosition != *(int*)((nint)a + 12))
		{
			// Seeks from the start of the file only when the cached position differs, which saves
			// a seek on sequential reads.
			fseek((FILE *)((nint)(*(int*)((nint)a + 8))), (int)dwPosition, 0);
		}
		var bytesRead = (uint)fread(pData, 1u, dwBytes, (FILE *)((nint)(*(int*)((nint)a + 8))));
		*(int*)((nint)a + 12) = (int)bytesRead + (int)dwPosition;
		return (int)bytesRead;
	}
	/// <summary>
	/// Parses the item on first use only; later calls return the object pointer cached at +84.
	/// </summary>
	internal static unsafe IDirectMusicObject *ParseFound(CFileItem *a)
	{
		if (*(int*)((nint)a + 84) == 0)
		{
			_Parse(a);
		}
		return (IDirectMusicObject *)(*(int*)((nint)a + 84));
	}
	internal static unsafe void SetFileName(CFileItem *a, sbyte *pszName)
	{
		var end = pszName;
		if (*pszName != 0)
		{
			do
			{
				end = (sbyte *)((nint)end + 1);
			}
			while (*end != 0);
		}
		// index starts at the string length, so the first character examined is the terminator.
		var index = (uint)(int)((nint)end - (nint)pszName);
		if (index != 0)
		{
			do
			{
				var ch = *(sbyte*)((nint)(int)index + (nint)pszName);
				// A forward slash or backslash ends the search; the name starts one character
				// after it.
				if (ch == 47 || ch == 92)
				{
					index += 1u;
					break;
				}
				index -= 1u;
			}
			while (index != 0);
		}
		// For "music/a.wav" the slash sits at index 5, so the copy starts at index 6 and gives
		// "a.wav". With no separator the loop reaches 0 and the whole string is copied. Index 0 is
		// never examined, so a leading separator is kept. At most 40 bytes are written at +20.
		strncpy((sbyte *)((nint)a + 20), (sbyte *)((nint)(int)index + (nint)pszName), 40u);
	}
	/// <summary>
	/// Walks the binary tree: the lower child is at +64 and the higher child is at +68.
	/// </summary>
	internal static unsafe CFileItem *FindName(CFileItem *a, sbyte *pszName)
	{
		while (true)
		{
			// stricmp ignores case, so "A.WAV" and "a.wav" resolve to the same item.
			var comparison = stricmp(pszName, (sbyte*)a + 20);
			if (comparison < 0)
			{
				var lowerChild = (uint)(*(int*)((nint)a + 64));
				if (lowerChild == 0u)
				{
					break;
				}
				a = (CFileItem *)(nint)lowerChild;
			}
			else
			{
				// A zero comparison means the names match, so the current item is returned.
				if (comparison <= 0)
				{
					return a;
				}
				var higherChild = (uint)(*(int*)((nint)a + 68));
				if (higherChild == 0u)
				{
					return null;
				}
				a = (CFileItem *)(nint)higherChild;
			}
		}
		return null;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AddName(CFileItem *a, CFileItem *pFileItem)
	{
		var pszName = (sbyte *)pFileItem + 20;
		while (true)
		{
			var comparison = stricmp(pszName, (sbyte *)a + 20);
			if (comparison < 0)
			{
				var lowerChild = (uint)(*(int*)((nint)a + 64));
				if (lowerChild == 0u)
				{
					*(int*)((nint)a + 64) = (int)pFileItem;
					return true;
				}
				a = (CFileItem *)(nint)lowerChild;
			}
			else
			{
				// A duplicate name keeps the existing item, and pFileItem is not linked, yet the
				// method still returns true.
				if (comparison <= 0)
				{
					return true;
				}
				var higherChild = (uint)(*(int*)((nint)a + 68));
				if (higherChild == 0u)
				{
					*(int*)((nint)a + 68) = (int)pFileItem;
					return true;
				}
				a = (CFileItem *)(nint)higherChild;
			}
		}
	}
	internal static unsafe uint DwStrongRef(CFileItem *a)
	{
		return (uint)InterlockedIncrement((int*)((nint)a + 80));
	}
	/// <summary>
	/// Atomically decrements the item's reference count at +80.
	/// </summary>
	internal static unsafe uint DwWeakRef(CFileItem *a)
	{
		var refCount = (int*)((nint)a + 80);
		// When the count reaches zero the item is deleted and 0 is returned, so the caller must
		// not touch a afterwards.
		if (InterlockedDecrement(refCount) == 0)
		{
			delete((void *)a);
			return 0u;
		}
		return (uint)(*refCount);
	}
	/// <summary>
	/// Reads from the item's region of the loader file: the item's offset is at +12, its length at
	/// +16, its read cursor at +76 and its loader at +72.
	/// </summary>
	internal static unsafe int Read(CFileItem *a, void *pv, uint cb, uint *pcbRead)
	{
		var cursor = (uint)(*(int*)((nint)a + 76));
		var length = (uint)(*(int*)((nint)a + 16));
		// Clamps the request to the bytes remaining: with a length of 100, a cursor of 90 and cb
		// of 20, only 10 bytes are read.
		if (cursor + cb > length)
		{
			cb = length - cursor;
		}
		var absolutePosition = (uint)(*(int*)((nint)a + 12)) + cursor;
		var loader = (CFileLoader *)(*(int*)((nint)a + 72));
		// Uses the same cached position as ReadFileDirect, so reads of different items interleave
		// correctly and sequential reads skip the seek.
		if ((int)absolutePosition != *(int*)((nint)loader + 12))
		{
			fseek((FILE *)((nint)(*(int*)((nint)loader + 8))), (int)absolutePosition, 0);
		}
		var bytesRead = (uint)fread(pv, 1u, cb, (FILE *)((nint)(*(int*)((nint)loader + 8))));
		*(int*)((nint)loader + 12) = (int)bytesRead + (int)absolutePosition;
		// On a short read a negative code is returned, the item cursor and *pcbRead are left
		// unchanged, and only the loader's cached position has moved.
		if (cb != bytesRead)
		{
			return -2147467259;
		}
		// pcbRead is optional; null skips the report.
		if (pcbRead != null)
		{
			*(int*)pcbRead = (int)cb;
		}
		*(int*)((nint)a + 76) += (int)cb;
		return 0;
	}
	internal static unsafe int Write(CFileItem *a, void *pv, uint cb, uint *pcbWritten)
	{
		return -2147467263;
	}
	internal static unsafe int Seek(CFileItem *a, _ULARGE_INTEGER d)
	{
		return -2147467263;
	}
	internal static unsafe int CopyTo(CFileItem *a, IStream *d, _ULARGE_INTEGER h, _ULARGE_INTEGER *i, _ULARGE_INTEGER *p)
	{
		return -2147467263;
	}
	internal static unsafe int Commit(CFileItem *a, uint d)
	{
		return -2147467263;
	}
	internal static unsafe int Revert(CFileItem *a)
	{
		return -2147467263;
	}
	internal static unsafe int LockRegion(CFileItem *a, _ULARGE_INTEGER d, _ULARGE_INTEGER h, uint i)
	{
		return -2147467263;
	}
	internal static unsafe int UnlockRegion(CFileItem *a, _ULARGE_INTEGER d, _ULARGE_INTEGER h, uint i)
	{
		return -2147467263;
	}
	internal static unsafe int Stat(CFileItem *a, tagSTATSTG *d, uint h)
	{
		return -2147467263;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetStop(CProgram *a)
	{
		// Returns the stop flag at +25 and clears it, so each request is seen once.
		var result = *(byte*)((nint)a + 25) != 0;
		*(sbyte*)((nint)a + 25) = 0;
		return result;
	}
	internal static unsafe void ClearKeys(CKeyStroker *a)
	{
	}
	/// <summary>
	/// Stores the counter frequency in the first 8 bytes and zeroes the end time until GetEndTime
	/// records it.
	/// </summary>
	internal static unsafe CPerfTimer *SetFrequency(CPerfTimer *a)
	{
		QueryPerformanceFrequency((_LARGE_INTEGER *)((nint)a));
		*(long*)((nint)a + 8) = 0L;
		return a;
	}
	internal static unsafe void GetEndTime(CPerfTimer *a)
	{
		QueryPerformanceCounter((_LARGE_INTEGER *)((nint)a + 8));
	}
	/// <summary>
	/// Clears each of the code records counted at +2656 (840 bytes apart from +32), then the slot
	/// at +0, and then deletes the critical section.
	/// </summary>
	internal static unsafe void DestructorThunk(CGlobal *a)
	{
		var n = (CGlobal *)((nint)a + 32);
		var i = 0u;
		if (0u < (uint)(*(int*)((nint)a + 2656)))
		{
			do
			{
				ClearUsbCode((CUsbCode *)((nint)n));
				i += 1u;
				n = (CGlobal *)((nint)n + 840);
			}
			while (i < (uint)(*(int*)((nint)a + 2656)));
		}
		if (*(int*)a != 0)
		{
			*(int*)a = 0;
		}
		// The critical section is deleted last; none of the locking methods may run after this.
		DeleteCriticalSection((_RTL_CRITICAL_SECTION *)((nint)a + 8));
	}
	internal static unsafe void ResetAll(CGlobal *a)
	{
		ResetKeyStroker((CKeyStroker *)((nint)a + 2752));
	}
	internal static unsafe double GetDuration(CGlobal *a, string filePath)
	{
		WaveAnal* analyzer;
		var duration = 0.0;
		var ansiPath = Marshal.StringToHGlobalAnsi(filePath);
		var buffer = (WaveAnal*)@new(32u);
		bool constructed = false;
		// If OpenWaveAnalyzer throws, constructed stays false and the finally block frees the
		// 32-byte buffer.
		try
		{
			if (buffer != null)
			{
				sbyte* pszPath = (sbyte*)((System.IntPtr)ansiPath).ToPointer();
				OpenWaveAnalyzer(buffer, pszPath);
				analyzer = buffer;
				constructed = true;
			}
			else
			{
				analyzer = null;
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)buffer);
			}
		}
		if (analyzer != null)
		{
			var handle = (uint)(*(int*)analyzer);
			// A zero handle in the first field means the open failed, and the duration is reported
			// as 0.
			if (handle == 0u)
			{
				duration = 0.0;
			}
			else
			{
				var sampleFrames = (uint)(*(int*)((nint)analyzer + 4));
				var sampleRate = *(uint*)((nint)analyzer + 20);
				// Frames divided by the sample rate give seconds: 441000 frames at 44100 give
				// 10.0. A zero rate yields infinity, or NaN when there are also zero frames.
				duration = (double)sampleFrames / (double)sampleRate;
			}
			if (handle != 0u)
			{
				CloseHandle((nint)handle);
			}
			// The handle is closed before the memory is freed, the same order DeleteWaveAnal uses.
			delete((void*)analyzer);
		}
		Marshal.FreeHGlobal(ansiPath);
		return duration;
	}
	/// <summary>
	/// Closes the handle if there is one; bit 0 of d decides whether the memory is freed too, and a
	/// is returned either way.
	/// </summary>
	internal static unsafe void* DeleteWaveAnal(WaveAnal *a, uint d)
	{
		var handle = (nint)(uint)(*(int*)a);
		if (handle != (nint)0u)
		{
			CloseHandle(handle);
		}
		if ((d & 1u) != 0u)
		{
			delete((void *)a);
		}
		return (void *)a;
	}
	/// <summary>
	/// Stores the program pointer (+4) and its id (+2660) under the lock, so readers see both
	/// together.
	/// </summary>
	internal static unsafe void Register(CGlobal *a, CProgram *mProg, uint dwProgram)
	{
		var criticalSection = (CGlobal *)((nint)a + 8);
		EnterCriticalSection((_RTL_CRITICAL_SECTION *)((nint)criticalSection));
		*(int*)((nint)a + 4) = (int)mProg;
		*(int*)((nint)a + 2660) = (int)dwProgram;
		LeaveCriticalSection((_RTL_CRITICAL_SECTION *)((nint)criticalSection));
		// The stroker flag at +2752 is set when a program is registered and the active flag
		// (+3080) is clear. In every other case the stroker is reset and its flag is cleared.
		if (*(int*)((nint)a + 4) != 0 && *(byte*)((nint)a + 3080) == 0)
		{
			*((sbyte*)a + 2752) = 1;
			return;
		}
		var keyStroker = (CGlobal *)((nint)a + 2752);
		ResetKeyStroker((CKeyStroker *)((nint)keyStroker));
		*(sbyte*)((nint)keyStroker) = 0;
	}
	internal static unsafe void SetProgram(CGlobal *a, uint dwProgram)
	{
		var criticalSection = (CGlobal *)((nint)a + 8);
		EnterCriticalSection((_RTL_CRITICAL_SECTION *)((nint)criticalSection));
		*(int*)((nint)a + 2660) = (int)dwProgram;
		LeaveCriticalSection((_RTL_CRITICAL_SECTION *)((nint)criticalSection));
	}
	/// <summary>
	/// Read-and-clear under the lock: the value raised by SetDelay is returned once and then reset
	/// to 0.
	/// </summary>
	internal static unsafe int ReadResult(CGlobal *a)
	{
		var criticalSection = (CGlobal *)((nint)a + 8);
		EnterCriticalSection((_RTL_CRITICAL_SECTION *)((nint)criticalSection));
		var result = *(int*)((nint)a + 2644);
		*(int*)((nint)a + 2644) = 0;
		LeaveCriticalSection((_RTL_CRITICAL_SECTION *)((nint)criticalSection));
		return result;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ReadFirst(CGlobal *a)
	{
		var criticalSection = (CGlobal *)((nint)a + 8);
		EnterCriticalSection((_RTL_CRITICAL_SECTION *)((nint)criticalSection));
		// Same one-shot pattern for the flag at +2648 that SetDelay raises for code 2.
		var result = *(byte*)((nint)a + 2648) != 0;
		*(sbyte*)((nint)a + 2648) = 0;
		LeaveCriticalSection((_RTL_CRITICAL_SECTION *)((nint)criticalSection));
		return result;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ReadEnd(CGlobal *a)
	{
		var criticalSection = (CGlobal *)((nint)a + 8);
		EnterCriticalSection((_RTL_CRITICAL_SECTION *)((nint)criticalSection));
		// One-shot flag at +2649, raised by SetDelay for code 3.
		var result = *(byte*)((nint)a + 2649) != 0;
		*((sbyte*)a + 2649) = 0;
		LeaveCriticalSection((_RTL_CRITICAL_SECTION *)((nint)criticalSection));
		return result;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ReadForce(CGlobal *a)
	{
		var criticalSection = (CGlobal *)((nint)a + 8);
		EnterCriticalSection((_RTL_CRITICAL_SECTION *)((nint)criticalSection));
		var result = *(byte*)((nint)a + 2667) != 0;
		*(sbyte*)((nint)a + 2667) = 0;
		LeaveCriticalSection((_RTL_CRITICAL_SECTION *)((nint)criticalSection));
		return result;
	}
	/// <summary>
	/// Copies exactly 20 ints into the map at +2672, so pMap must hold at least 20 entries.
	/// </summary>
	internal static unsafe void SetMap(CGlobal *a, int* pMap)
	{
		var criticalSection = (CGlobal *)((nint)a + 8);
		EnterCriticalSection((_RTL_CRITICAL_SECTION *)((nint)criticalSection));
		var n = 0;
		var mapEntry = (int *)((nint)a + 2672);
		do
		{
			*(int*)mapEntry = *(int*)((nint)pMap + (nint)n * (nint)4);
			n += 1;
			mapEntry += 1;
		}
		while (n < 20);
		LeaveCriticalSection((_RTL_CRITICAL_SECTION *)((nint)criticalSection));
	}
	internal static unsafe void SetActive(CGlobal *a, [MarshalAs(UnmanagedType.U1)] bool bActive)
	{
		*(bool*)((nint)a + 3080) = bActive;
		// Uses the same rule as Register, with the new bActive value in place of the stored flag.
		if (*(int*)((nint)a + 4) != 0 && !bActive)
		{
			*(sbyte*)((nint)a + 2752) = 1;
			return;
		}
		var keyStroker = (CGlobal *)((nint)a + 2752);
		ResetKeyStroker((CKeyStroker *)((nint)keyStroker));
		*(sbyte*)((nint)keyStroker) = 0;
	}
	internal static unsafe void SetSwap(CGlobal *a, [MarshalAs(UnmanagedType.U1)] bool bSwap)
	{
		// Acts only when the unit count is not 3 and the value actually changes; it then clears
		// every code record and calls ForceWrite. Repeating the current value does nothing.
		if (*(int*)((nint)a + 3092) != 3 && (bSwap ? 1 : 0) != *(byte*)((nint)a + 2664))
		{
			*(bool*)((nint)a + 2664) = bSwap;
			var n = (CGlobal *)((nint)a + 32);
			var i = 0u;
			if (0u < (uint)(*(int*)((nint)a + 2656)))
			{
				do
				{
					ClearUsbCode((CUsbCode *)((nint)n));
					i += 1u;
					n = (CGlobal *)((nint)n + 840);
				}
				while (i < (uint)(*(int*)((nint)a + 2656)));
			}
			ForceWrite(a);
		}
	}
	/// <summary>
	/// Clears the code records without taking the lock.
	/// </summary>
	internal static unsafe void ClearCtrl(CGlobal *a)
	{
		var n = (CGlobal *)((nint)a + 32);
		var i = 0u;
		if (0u < (uint)(*(int*)((nint)a + 2656)))
		{
			do
			{
				ClearUsbCode((CUsbCode *)((nint)n));
				i += 1u;
				n = (CGlobal *)((nint)n + 840);
			}
			while (i < (uint)(*(int*)((nint)a + 2656)));
		}
	}
	/// <summary>
	/// Maps a beam through the 20-entry map. A positive nSwap shifts by one unit of beams and a
	/// negative nSwap by two, wrapping over the total beam count.
	/// </summary>
	internal static unsafe int GetBeamSliderRef(CGlobal *a, int nBeam, int nSwap)
	{
		if (nSwap > 0)
		{
			var beamsPerUnit = *(int*)((nint)a + 3096);
			var totalBeams = *(int*)((nint)a + 3092) * beamsPerUnit;
			// With 7 beams per unit and 2 units (total 14), nBeam 10 reads map[17 % 14 = 3]. If
			// that entry is 3, the result is 3 - 7 = -4, which wraps to 10.
			var mappedBeam = *(int*)((nint)a + 2672 + (nint)((beamsPerUnit + nBeam) % totalBeams) * 4L) - beamsPerUnit;
			if (mappedBeam < 0)
			{
				mappedBeam = totalBeams + mappedBeam;
			}
			return mappedBeam;
		}
		if (nSwap < 0)
		{
			var beamsPerUnit = *(int*)((nint)a + 3096);
			var totalBeams = *(int*)((nint)a + 3092) * beamsPerUnit;
			var mappedBeam = *(int*)((nint)a + 2672 + (nint)((beamsPerUnit * 2 + nBeam) % totalBeams) * 4L) - (beamsPerUnit << 1);
			if (mappedBeam < 0)
			{
				mappedBeam = totalBeams + mappedBeam;
			}
			return mappedBeam;
		}
		return *(int*)((nint)a + 2672 + (nint)nBeam * 4L);
	}
	internal static unsafe uint GetCtrlRef(CGlobal *a, uint dwUnit)
	{
		// A unit count of 0 would make the modulo below throw a division-by-zero exception.
		var unitCount = *(int*)((nint)a + 3092);
		// With 3 units the unit number passes through unchanged, with no modulo and no swap.
		if (unitCount == 3)
		{
			return dwUnit;
		}
		dwUnit %= (uint)unitCount;
		// With one code record or fewer, every unit maps to controller 0.
		if ((uint)(*(int*)((nint)a + 2656)) <= 1u)
		{
			return 0u;
		}
		if (*(byte*)((nint)a + 2664) != 0)
		{
			// The swap flips units 0 and 1: with 2 units, dwUnit 3 becomes 1 after the modulo and
			// 0 after the swap.
			return 1u - dwUnit;
		}
		return dwUnit;
	}
	/// <summary>
	/// Turns a control code into one of the one-shot values that ReadResult, ReadFirst and ReadEnd
	/// consume.
	/// </summary>
	internal static unsafe void SetDelay(CGlobal *a, uint dwX)
	{
		var now = timeGetTime();
		// Ignores calls within 200 ms of the last accepted one, measured with timeGetTime.
		if (now <= (uint)(*(int*)((nint)a + 2624) + 200))
		{
			return;
		}
		*(int*)((nint)a + 2624) = (int)now;
		// The timestamp has already been updated, so even an unrecognised dwX starts a new 200 ms
		// window.
		if (dwX == 0u)
		{
			*(int*)((nint)a + 2644) = 1;
			return;
		}
		if (dwX == 1u)
		{
			*(int*)((nint)a + 2644) = -1;
			return;
		}
		if (dwX == 2u)
		{
			*((sbyte*)a + 2648) = 1;
			return;
		}
		if (dwX != 3u)
		{
			return;
		}
		*((sbyte*)a + 2649) = 1;
	}
	internal static unsafe uint BeamCenter(CGlobal *a)
	{
		var criticalSection = (CGlobal *)((nint)a + 8);
		EnterCriticalSection((_RTL_CRITICAL_SECTION *)((nint)criticalSection));
		// Reads the center mask under the lock; AutoSetCtrlCenterRef builds it.
		var centerMask = *(int*)((nint)a + 3104);
		LeaveCriticalSection((_RTL_CRITICAL_SECTION *)((nint)criticalSection));
		return (uint)centerMask;
	}
	internal static unsafe uint BeamForward(CGlobal *a)
	{
		var criticalSection = (CGlobal *)((nint)a + 8);
		EnterCriticalSection((_RTL_CRITICAL_SECTION *)((nint)criticalSection));
		var forwardMask = *(int*)((nint)a + 3108);
		LeaveCriticalSection((_RTL_CRITICAL_SECTION *)((nint)criticalSection));
		return (uint)forwardMask;
	}
	/// <summary>
	/// Updates the center (+3104) and forward (+3108) masks in the bit range that belongs to
	/// dwUnit, one bit per beam.
	/// </summary>
	internal static unsafe void AutoSetCtrlCenterRef(CGlobal *a, int* nBeamBits, int nBeamError, uint dwUnit)
	{
		var beam = 0;
		var bitsPerUnit = *(int*)((nint)a + 3100);
		if (0 < bitsPerUnit)
		{
			// Each unit owns a block of bitsPerUnit bits: with 7 beams per unit, unit 1 covers
			// bits 7 to 13, so beam 2 maps to bit 9.
			var bitIndex = bitsPerUnit * (int)dwUnit;
			do
			{
				var beamBit = 1 << beam;
				if ((beamBit & nBeamError) != 0)
				{
					// For a beam flagged in nBeamError, the beam's bit in *nBeamBits selects the
					// center mask if set and the forward mask if clear. The other mask is left as
					// it was.
					if ((*nBeamBits & beamBit) != 0)
					{
						*(int*)((nint)a + 3104) = *(int*)((nint)a + 3104) | (1 << bitIndex);
					}
					else
					{
						*(int*)((nint)a + 3108) = *(int*)((nint)a + 3108) | (1 << bitIndex);
					}
				}
				else
				{
					// A beam without an error has its bit cleared from both masks.
					var bitMask = 1u << bitIndex;
					var keepMask = ~(int)bitMask;
					*(int*)((nint)a + 3104) = *(int*)((nint)a + 3104) & keepMask;
					*(int*)((nint)a + 3108) = *(int*)((nint)a + 3108) & keepMask;
				}
				beam += 1;
				bitIndex += 1;
			}
			while (beam < *(int*)((nint)a + 3100));
		}
	}
}
