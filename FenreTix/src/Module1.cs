/*
 * Supports a mixed native and managed module in two parts. The first part answers queries about
 * the native DLL-main and vcclrit reason fields and the startup state, and keeps load and unload
 * bookkeeping in a shared ActiveModuleCount with exit flags and a guard. It also stores GC handles
 * as 32-bit integers inside native structures and keeps a lock object whose lifetime follows an
 * InitDepth counter. The second part reads and writes native structures at fixed byte offsets.
 * Nodes, segments, regions and beams form singly linked lists whose first word is the next
 * pointer, and small wrappers move or copy BSTR, VARIANT, handle and registry-key values. Loading
 * stores a failure message in a handle slot, counts the module, then initializes, and on any
 * exception it rolls the count back before throwing.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Threading;
using ATL;
using std;

internal partial class Module1
{
	/// <summary>
	/// The value uint.MaxValue means no DLL-main reason has been recorded. Every other value,
	/// including 0 and 1, counts as initialized.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllMainInitialized()
	{
		int result;
		if (__native_dllmain_reason == uint.MaxValue)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// True only for reason 1, while IsDllProcessDetach tests for 0. Both are false while the
	/// reason is still uint.MaxValue.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllProcessAttach()
	{
		return (byte)((__native_dllmain_reason == 1u) ? 1 : 0) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllProcessDetach()
	{
		return (byte)((__native_dllmain_reason == 0u) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Uses the same uint.MaxValue test as IsDllMainInitialized, applied to the vcclrit reason
	/// field.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsVcclritInitialized()
	{
		int result;
		if (__native_vcclrit_reason == uint.MaxValue)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Returns true when the DLL-main reason is unset, or the vcclrit reason is set, or the
	/// DLL-main reason is neither 1 nor 0. For example, reason 1 with vcclrit unset gives false,
	/// and reason 3 with vcclrit unset gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeShutdownPending()
	{
		int dllmainInitialized;
		if (__native_dllmain_reason == uint.MaxValue)
		{
			dllmainInitialized = 0;
		}
		else
		{
			dllmainInitialized = 1;
		}
		bool shutdownPending;
		if ((byte)dllmainInitialized == 0)
		{
			shutdownPending = true;
		}
		else
		{
			int vcclritInitialized;
			if (__native_vcclrit_reason == uint.MaxValue)
			{
				vcclritInitialized = 0;
			}
			else
			{
				vcclritInitialized = 1;
			}
			if ((byte)vcclritInitialized != 0)
			{
				shutdownPending = true;
			}
			else
			{
				int neitherAttachNorDetach;
				if ((byte)((__native_dllmain_reason == 1u) ? 1 : 0) == 0 && (byte)((__native_dllmain_reason == 0u) ? 1 : 0) == 0)
				{
					neitherAttachNorDetach = 1;
				}
				else
				{
					neitherAttachNorDetach = 0;
				}
				shutdownPending = ((byte)neitherAttachNorDetach != 0);
			}
		}
		return shutdownPending;
	}

	/// <summary>
	/// Ignores the cookie and returns 0 without touching any flag, unlike ExitCallback.
	/// </summary>
	internal unsafe static int ExitCallbackNoOp(void* cookie)
	{
		GC.KeepAlive(2147483647);
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsStartupCleanup()
	{
		int result;
		// The first branch covers an unload that is not already shutting down. The second covers a
		// load with no exit pending while native startup is still uninitialized.
		if (((IsUnloading() && !IsShuttingDown) || (IsLoading() && !IsExitPending && __native_startup_state == __enative_startup_state.__uninitialized)) ? true : false)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GetInitFlag()
	{
		return InitFlag;
	}

	internal static void ResetExitFlag()
	{
		ExitRequested = 0;
	}

	internal static void ResetExitGuard()
	{
		ExitGuard = 0;
	}

	internal static void ClearPendingFlag()
	{
		PendingFlag = false;
	}

	/// <summary>
	/// Each of these four resets sets one progress state back to NotStarted and leaves the other
	/// three alone.
	/// </summary>
	internal static void ResetLoadProgress()
	{
		LoadProgressState = Startup.Progress.State.NotStarted;
	}

	internal static void ResetUnloadProgress()
	{
		UnloadProgressState = Startup.Progress.State.NotStarted;
	}

	internal static void ResetSaveProgress()
	{
		SaveProgressState = Startup.Progress.State.NotStarted;
	}

	internal static void ResetFlushProgress()
	{
		FlushProgressState = Startup.Progress.State.NotStarted;
	}

	/// <summary>
	/// The failure message goes into the handle slot before the initializers run, so a catch that
	/// reads GetHandleTarget, as TryLoadModule does, reports this stage. The slot must already hold
	/// a GC handle from AllocHandleSlot.
	/// </summary>
	internal unsafe static void FailAppDomainInit(Startup.LanguageSupport* languageSupport)
	{
		SetHandleTarget((NativeHandle*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		RunDefaultDomainInitializers();
	}

	/// <summary>
	/// Uses the same message-first pattern before registering OnAppDomainUnload as the module
	/// uninitializer.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void FailUnloadRegistration(Startup.LanguageSupport* languageSupport)
	{
		SetHandleTarget((NativeHandle*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(new EventHandler(OnAppDomainUnload));
	}

	internal static void InvokeAppExit()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callback, then clears IsShuttingDown. Only when NeedsCexit is set does it call
	/// _cexit, put startup back to uninitialized and clear the flag, so a repeated call does not
	/// run _cexit again. It always returns 0.
	/// </summary>
	internal unsafe static int ExitCallback(void* cookie)
	{
		_exit_callback();
		IsShuttingDown = false;
		if (NeedsCexit)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			NeedsCexit = false;
		}
		IsExitPending = false;
		return 0;
	}

	/// <summary>
	/// Acts only when ExitRequested is nonzero and this call is the one that swaps ExitGuard from 0
	/// to 1, so repeated or concurrent unload events run the app-exit callback once until
	/// ResetExitGuard. The decrement decides whether this is the last module: a count going from 1
	/// to 0 runs RunLastDomainCleanup, while one going from 2 to 1 does not.
	/// </summary>
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void OnAppDomainUnload(object source, EventArgs arguments)
	{
		if (ExitRequested != 0 && Interlocked.Exchange(ref ExitGuard, 1) == 0)
		{
			bool isLastModule = Interlocked.Decrement(ref ActiveModuleCount) == 0;
			_app_exit_callback();
			if (isLastModule)
			{
				RunLastDomainCleanup();
			}
		}
	}

	/// <summary>
	/// Undoes the increment made by TryLoadModule, runs app exit, and runs last-domain cleanup when
	/// the count reaches zero. If any of that throws, the new exception is combined with the
	/// original load exception.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void HandleUnloadException(Startup.LanguageSupport* languageSupport, Exception innerException)
	{
		try
		{
			int isLastModule = ((Interlocked.Decrement(ref ActiveModuleCount) == 0) ? 1 : 0);
			InvokeAppExit();
			if ((byte)isLastModule != 0)
			{
				RunLastDomainCleanup();
			}
		}
		catch (Exception exception)
		{
			ThrowNestedModuleLoadException(innerException, exception);
		}
	}

	/// <summary>
	/// Sets the generic failure message first, so a later stage such as FailAppDomainInit can
	/// replace it before the catch reads it.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void TryLoadModule(Startup.LanguageSupport* languageSupport)
	{
		bool countIncremented = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetHandleTarget((NativeHandle*)languageSupport, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				// The increment sits in the finally of an empty try inside a constrained region,
				// so a thread abort cannot land between the increment and setting
				// countIncremented. The catch relies on that flag to roll back only a count that
				// was really added.
				Interlocked.Increment(ref ActiveModuleCount);
				countIncremented = true;
			}
			InitializeLanguageSupport(languageSupport);
		}
		catch (Exception exception)
		{
			if (countIncremented)
			{
				HandleUnloadException(languageSupport, exception);
			}
			ThrowModuleLoadException(GetHandleTarget((NativeHandle*)languageSupport), exception);
		}
	}

	/// <summary>
	/// Returns the same pointer it was given, after its first word has received a new GC handle.
	/// </summary>
	internal unsafe static Startup.LanguageSupport* AllocHandleSlot(Startup.LanguageSupport* _this)
	{
		AllocGcHandle((NativeHandle*)_this);
		return _this;
	}

	internal unsafe static void FreeHandleSlot(Startup.LanguageSupport* _this)
	{
		FreeGcHandle((NativeHandle*)_this);
	}

	[DebuggerStepThrough]
	internal unsafe static NativeHandle* AllocGcHandle(NativeHandle* _this)
	{
		IntPtr pValue = (IntPtr)GCHandle.Alloc(null);
		*(int*)_this = (int)pValue.ToPointer();
		return _this;
	}

	[DebuggerStepThrough]
	internal unsafe static void FreeGcHandle(NativeHandle* _this)
	{
		IntPtr PValue = new IntPtr((void*)(*(int*)_this));
		((GCHandle)PValue).Free();
		*(int*)_this = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static NativeHandle* SetHandleTarget(NativeHandle* _this, string _new_value)
	{
		IntPtr PValue = new IntPtr((void*)(*(int*)_this));
		GCHandle handle = (GCHandle)PValue;
		handle.Target = _new_value;
		return _this;
	}

	/// <summary>
	/// Casts the target to string, which matches what SetHandleTarget stores.
	/// </summary>
	internal unsafe static string GetHandleTarget(NativeHandle* _this)
	{
		IntPtr PValue = new IntPtr((void*)(*(int*)_this));
		return (string)((GCHandle)PValue).Target;
	}

	[DebuggerStepThrough]
	internal unsafe static ValueType GetStoredValue()
	{
		if (StoredValueHandle != null)
		{
			IntPtr value = new IntPtr(StoredValueHandle);
			return GCHandle.FromIntPtr(value);
		}
		return null;
	}

	[DebuggerStepThrough]
	internal unsafe static void SetStoredValue(object obj)
	{
		StoredValueHandle = null;
		AllocStoredValueHandle(obj);
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasStoredValue()
	{
		int result;
		if (GetStoredObject() == null)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	[DebuggerStepThrough]
	internal unsafe static void EnsureStoredValue()
	{
		if (!HasStoredValue())
		{
			object lockObject = new object();
			StoredValueHandle = null;
			AllocStoredValueHandle(lockObject);
			InitDepth = 0;
		}
		InitDepth = InitDepth + 1;
	}

	[DebuggerStepThrough]
	internal static void DecrementInitDepth()
	{
		InitDepth = InitDepth - 1;
		if (InitDepth == 0)
		{
			FreeStoredObject();
		}
	}

	[DebuggerStepThrough]
	internal static void LockStored()
	{
		Monitor.Enter(GetStoredObject());
	}

	[DebuggerStepThrough]
	internal static void UnlockStored()
	{
		Monitor.Exit(GetStoredObject());
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryLockStored()
	{
		bool result = false;
		if (HasStoredValue())
		{
			Monitor.Enter(GetStoredObject());
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryUnlockStored()
	{
		bool result = false;
		if (HasStoredValue())
		{
			Monitor.Exit(GetStoredObject());
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnsureAndCheck()
	{
		EnsureStoredValue();
		return HasStoredValue();
	}

	[DebuggerStepThrough]
	internal static void ReleaseInitLock()
	{
		InitDepth = InitDepth - 1;
		if (InitDepth == 0)
		{
			FreeStoredObject();
		}
	}

	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		bool flag = true;
		int result = 0;
		if (EnsureAndCheck() == flag)
		{
			IntPtr exitListMemory = Marshal.AllocHGlobal(128);
			ExitListBegin = (delegate*<void>*)_encode_pointer(exitListMemory.ToPointer());
			ExitListEnd = ExitListBegin;
			ExitListSize = 32u;
			result = 1;
		}
		return result;
	}

	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		if (EnsureAndCheck() == true)
		{
			IntPtr exitListMemory = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(exitListMemory.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(Startup.ThisModule).Module.ModuleHandle;
	}

	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		IntPtr functionPointer = GetThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}

	/// <summary>
	/// Copies only the first 32-bit word from _ref.
	/// </summary>
	[SpecialName]
	internal unsafe static TiXmlHandle* CopyAssign(TiXmlHandle* _this, TiXmlHandle* _ref)
	{
		*(int*)_this = *(int*)_ref;
		return _this;
	}

	/// <summary>
	/// Zeroes the per-object reference count at offset 528 and several other fields, and adds one
	/// to the global AudioRefCount. ReleaseAudio, ReleaseAudioRef and DestroyAudioObject each take
	/// one back off.
	/// </summary>
	internal unsafe static CAudio* InitAudio(CAudio* _this)
	{
		*(int*)((int)_this + 4) = 0;
		*(int*)_this = 0;
		*(int*)((int)_this + 528) = 0;
		AudioRefCount = AudioRefCount + 1;
		*(sbyte*)((int)_this + 532) = 0;
		*(short*)((int)_this + 8) = 0;
		return _this;
	}

	internal unsafe static void ReleaseAudio(CAudio* _this)
	{
		AudioRefCount = AudioRefCount - 1;
		FinalizeAudio(_this);
	}

	/// <summary>
	/// Returns the count from before the increment: a count of 0 returns 0 and stores 1.
	/// </summary>
	internal unsafe static int AddAudioRef(CAudio* _this)
	{
		int refCount = *(int*)((int)_this + 528);
		int result = refCount;
		*(int*)((int)_this + 528) = refCount + 1;
		return result;
	}

	/// <summary>
	/// Returns the count after the decrement. When the count reaches 0 it finalizes, lowers the
	/// global count, deletes the object and returns 0, so after a single AddAudioRef one release
	/// frees the object.
	/// </summary>
	internal unsafe static int ReleaseAudioRef(CAudio* _this)
	{
		*(int*)((int)_this + 528) = *(int*)((int)_this + 528) + -1;
		int refCount = *(int*)((int)_this + 528);
		if (refCount == 0)
		{
			AudioRefCount = AudioRefCount - 1;
			FinalizeAudio(_this);
			delete(_this);
			return 0;
		}
		return refCount;
	}

	/// <summary>
	/// Always finalizes and lowers the global count, but deletes the memory only when bit 0 of
	/// __flags is set. It returns the pointer either way.
	/// </summary>
	internal unsafe static void* DestroyAudioObject(CAudio* _this, uint __flags)
	{
		AudioRefCount = AudioRefCount - 1;
		FinalizeAudio(_this);
		if ((__flags & 1) != 0)
		{
			delete(_this);
		}
		return _this;
	}

	/// <summary>
	/// The destination capacity is fixed at 260 wide characters. wcscpy_s returns a nonzero error
	/// when the source and its terminator do not fit.
	/// </summary>
	internal unsafe static int CopyWideString(Native.WideBuffer* _Dest, char* _Source)
	{
		return wcscpy_s((char*)_Dest, 260u, _Source);
	}

	internal unsafe static int CopyWideStringN(Native.WideBuffer* _Dest, char* _Source, uint _Count)
	{
		return wcsncpy_s((char*)_Dest, 260u, _Source, _Count);
	}

	internal unsafe static char* wcschr(char* _Str, [MarshalAs(UnmanagedType.U2)] char _Ch)
	{
		return FindWideChar(_Str, _Ch);
	}

	/// <summary>
	/// The first word is the next pointer and the second word is also cleared.
	/// </summary>
	internal unsafe static CMyNode* InitNode(CMyNode* _this)
	{
		*(int*)_this = 0;
		*(int*)((int)_this + 4) = 0;
		return _this;
	}

	internal unsafe static CMyNode* GetNodeNext(CMyNode* _this)
	{
		return (CMyNode*)(*(int*)_this);
	}

	internal unsafe static void SetNodeNext(CMyNode* _this, CMyNode* pNext)
	{
		*(int*)_this = (int)pNext;
	}

	internal unsafe static CMyList* InitList(CMyList* _this)
	{
		*(int*)_this = 0;
		return _this;
	}

	internal unsafe static CMyNode* GetListHead(CMyList* _this)
	{
		return (CMyNode*)(*(int*)_this);
	}

	/// <summary>
	/// Prepends in constant time: the node's next takes the old head, then the head becomes the
	/// node. The list therefore ends up in reverse insertion order.
	/// </summary>
	internal unsafe static void PushList(CMyList* _this, CMyNode* pNode)
	{
		*(int*)pNode = *(int*)_this;
		*(int*)_this = (int)pNode;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsListEmpty(CMyList* _this)
	{
		return (byte)((*(int*)_this == 0) ? 1 : 0) != 0;
	}

	internal unsafe static _Iterator_base* InitIteratorBase(_Iterator_base* _this)
	{
		*(int*)_this = 0;
		return _this;
	}

	/// <summary>
	/// Ignores the size and returns the given address unchanged.
	/// </summary>
	internal unsafe static void* PlacementNew(uint size, void* _Where)
	{
		return _Where;
	}

	internal unsafe static sbyte* GetLogicErrorMessage(logic_error* _this)
	{
		// The message text is read from a narrow string stored at offset 12 of the error object.
		return GetNarrowStringData((NarrowString*)((int)_this + 12));
	}

	internal unsafe static void SetSegmentToolSegment(CSegmentTool* _this, CSegment* pSegment)
	{
		*(int*)((int)_this + 4) = (int)pSegment;
	}

	internal unsafe static CSegment* GetFirstSegment(CSegment* _this)
	{
		return (CSegment*)(*(int*)_this);
	}

	internal unsafe static void SetSegmentBeam(CSegment* _this, CBeam* pBeam)
	{
		*(int*)((int)_this + 12) = (int)pBeam;
	}

	internal unsafe static uint GetSegmentLength(CSegment* _this)
	{
		return (uint)(*(int*)((int)_this + 876));
	}

	internal unsafe static IDirectMusicSegment8* GetSegmentDmSegment(CSegment* _this)
	{
		return (IDirectMusicSegment8*)(*(int*)((int)_this + 16));
	}

	internal unsafe static void SetSegmentVolume(CSegment* _this, int lVolume)
	{
		*(int*)((int)_this + 1680) = lVolume;
	}

	internal unsafe static uint GetSegmentDuration(CSegment* _this)
	{
		return (uint)(*(int*)((int)_this + 884));
	}

	internal unsafe static void SetSegmentDefaultTime(CSegment* _this, int mtDefault)
	{
		*(int*)((int)_this + 1696) = mtDefault;
	}

	internal unsafe static CSegment* GetSegmentListHead(CSegmentList* _this)
	{
		return (CSegment*)(*(int*)_this);
	}

	/// <summary>
	/// Walks from the head to the node whose next is 0 and links the segment there, or makes it the
	/// head when the list is empty. It then clears the segment's own next so it ends the list. For
	/// example, appending C to A→B stops the walk at B, sets B.next to C and C.next to 0.
	/// </summary>
	internal unsafe static void AppendSegment(CSegmentList* _this, CSegment* pSegment)
	{
		uint head = (uint)(*(int*)_this);
		if (head != 0)
		{
			uint node = head;
			int next = *(int*)node;
			if (next != 0)
			{
				do
				{
					node = (uint)next;
					next = *(int*)node;
				}
				while (next != 0);
			}
			*(int*)node = (int)pSegment;
		}
		else
		{
			*(int*)_this = (int)pSegment;
		}
		*(int*)pSegment = 0;
	}

	internal unsafe static IDirectMusicSegmentState8* GetSegStateHandle(CSegState* _this)
	{
		return (IDirectMusicSegmentState8*)(*(int*)_this);
	}

	internal unsafe static int GetSegStateTime(CSegState* _this)
	{
		return *(int*)((int)_this + 4);
	}

	internal unsafe static void SetSegStateTime(CSegState* _this, int mtTime)
	{
		*(int*)((int)_this + 4) = mtTime;
	}

	internal unsafe static CRegion* GetRegionHead(CRegion* _this)
	{
		return (CRegion*)(*(int*)_this);
	}

	internal unsafe static void SetRegionName(CRegion* _this, sbyte* pszName)
	{
		// Copies into a 260-byte field with a count of 260. A source of 260 or more characters
		// cannot fit with its terminator, so strncpy_s reports an error instead of copying.
		strncpy_s((sbyte*)((int)_this + 32), 260u, pszName, 260u);
	}

	internal unsafe static sbyte* GetRegionName(CRegion* _this)
	{
		return (sbyte*)((int)_this + 32);
	}

	internal unsafe static void SetRegionTitle(CRegion* _this, sbyte* pszTitle)
	{
		strncpy_s((sbyte*)((int)_this + 292), 260u, pszTitle, 260u);
	}

	internal unsafe static void SetRegionComment(CRegion* _this, sbyte* pszComment)
	{
		strncpy_s((sbyte*)((int)_this + 552), 260u, pszComment, 260u);
	}

	/// <summary>
	/// Returns the address of the list embedded at offset 8, not a pointer stored there.
	/// </summary>
	internal unsafe static CSegmentList* GetRegionSegments(CRegion* _this)
	{
		return (CSegmentList*)((int)_this + 8);
	}

	internal unsafe static uint GetRegionTotalSteps(CRegion* _this)
	{
		return (uint)(*(int*)((int)_this + 12));
	}

	internal unsafe static void SetRegionTotalSteps(CRegion* _this, uint dwTotalSteps)
	{
		*(int*)((int)_this + 12) = (int)dwTotalSteps;
	}

	internal unsafe static CRegion* GetRegionListHead(CRegionList* _this)
	{
		return (CRegion*)(*(int*)_this);
	}

	/// <summary>
	/// Prepends, like PushList.
	/// </summary>
	internal unsafe static void PushRegion(CRegionList* _this, CRegion* pRegion)
	{
		*(int*)pRegion = *(int*)_this;
		*(int*)_this = (int)pRegion;
	}

	/// <summary>
	/// Uses the same tail walk as AppendSegment, applied to regions.
	/// </summary>
	internal unsafe static void AppendRegion(CRegionList* _this, CRegion* pRegion)
	{
		uint head = (uint)(*(int*)_this);
		if (head != 0)
		{
			uint node = head;
			int next = *(int*)node;
			if (next != 0)
			{
				do
				{
					node = (uint)next;
					next = *(int*)node;
				}
				while (next != 0);
			}
			*(int*)node = (int)pRegion;
		}
		else
		{
			*(int*)_this = (int)pRegion;
		}
		*(int*)pRegion = 0;
	}

	internal unsafe static sbyte* GetSectionName(CSection* _this)
	{
		return (sbyte*)((int)_this + 8);
	}

	internal unsafe static int GetSectionCount(CSection* _this)
	{
		return *(int*)((int)_this + 276);
	}

	/// <summary>
	/// All three beam-config predicates read the int at offset 60. InitBeamConfig sets it to 0, so
	/// a freshly initialized config reports neither mode and HasBeamConfigMode returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsBeamConfigModeOne(_BeamConfig* _this)
	{
		return (byte)((*(int*)((int)_this + 60) == 1) ? 1 : 0) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsBeamConfigModeTwo(_BeamConfig* _this)
	{
		return (byte)((*(int*)((int)_this + 60) == 2) ? 1 : 0) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasBeamConfigMode(_BeamConfig* _this)
	{
		return (byte)((*(int*)((int)_this + 60) != 0) ? 1 : 0) != 0;
	}

	internal unsafe static CBeam* GetBeamNext(CBeam* _this)
	{
		return (CBeam*)(*(int*)_this);
	}

	internal unsafe static sbyte* GetBeamName(CBeam* _this)
	{
		return (sbyte*)((int)_this + 768);
	}

	internal unsafe static CProgram* GetBeamProgram(CBeam* _this)
	{
		return (CProgram*)(*(int*)((int)_this + 384));
	}

	internal unsafe static sbyte* GetBeamTitle(CBeam* _this)
	{
		return (sbyte*)((int)_this + 124);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsBeamTypeOne(CBeam* _this)
	{
		return (byte)((*(int*)((int)_this + 748) == 1) ? 1 : 0) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsBeamTypeTwo(CBeam* _this)
	{
		return (byte)((*(int*)((int)_this + 748) == 2) ? 1 : 0) != 0;
	}

	internal unsafe static void SetBeamProgram(CBeam* _this, CProgram* pProgram)
	{
		*(int*)((int)_this + 384) = (int)pProgram;
	}

	internal unsafe static void SetBeamStartTime(CBeam* _this, int mtTrigger)
	{
		*(int*)((int)_this + 88) = mtTrigger;
	}

	internal unsafe static void SetBeamEndTime(CBeam* _this, int mtTrigger)
	{
		*(int*)((int)_this + 92) = mtTrigger;
	}

	internal unsafe static IDirectMusicPort* GetBeamPort(CBeam* _this)
	{
		return (IDirectMusicPort*)(*(int*)((int)_this + 404));
	}

	internal unsafe static CBeam* GetBeamListHead(CBeamList* _this)
	{
		return (CBeam*)(*(int*)_this);
	}

	/// <summary>
	/// Uses the same tail walk as AppendSegment, so each append costs time proportional to the list
	/// length.
	/// </summary>
	internal unsafe static void AppendBeam(CBeamList* _this, CBeam* pBeam)
	{
		uint head = (uint)(*(int*)_this);
		if (head != 0)
		{
			uint node = head;
			int next = *(int*)node;
			if (next != 0)
			{
				do
				{
					node = (uint)next;
					next = *(int*)node;
				}
				while (next != 0);
			}
			*(int*)node = (int)pBeam;
		}
		else
		{
			*(int*)_this = (int)pBeam;
		}
		*(int*)pBeam = 0;
	}

	/// <summary>
	/// Unlinks and returns the head, or null for an empty list. The popped beam's own next word
	/// keeps its old value.
	/// </summary>
	internal unsafe static CBeam* PopBeam(CBeamList* _this)
	{
		CMyNode* head = (CMyNode*)(*(int*)_this);
		if (head != null)
		{
			*(int*)_this = *(int*)head;
		}
		return (CBeam*)(void*)head;
	}

	/// <summary>
	/// Returns the address of the beam list embedded at offset 1176, not a pointer read from it.
	/// </summary>
	internal unsafe static CBeamList* GetProgramBeams(CProgram* _this)
	{
		return (CBeamList*)((int)_this + 1176);
	}

	internal unsafe static int GetProgramStart(CProgram* _this)
	{
		return *(int*)((int)_this + 1144);
	}

	internal unsafe static CSection* GetProgramSection(CProgram* _this)
	{
		return (CSection*)(*(int*)((int)_this + 1132));
	}

	internal unsafe static void SetProgramTime(CProgram* _this, int mtTime)
	{
		*(int*)((int)_this + 1140) = mtTime;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsProgramEditing(CProgram* _this)
	{
		return *(byte*)((int)_this + 1122) != 0;
	}

	internal unsafe static int GetProgramVolume(CProgram* _this)
	{
		return *(int*)((int)_this + 2680);
	}

	internal unsafe static CAudio* GetProgramAudio(CProgram* _this)
	{
		return (CAudio*)(*(int*)((int)_this + 1612));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSequenceMode(CProgram* _this)
	{
		return *(byte*)((int)_this + 2688) != 0;
	}

	internal unsafe static int GetBeamUnits(CGlobal* _this)
	{
		return *(int*)((int)_this + 3092);
	}

	internal unsafe static CAtlException* SetAtlExceptionHr(CAtlException* _this, int hr)
	{
		*(int*)_this = hr;
		return _this;
	}

	internal unsafe static int DeleteAtlCriticalSection(CComCriticalSection* _this)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)(void*)_this);
		return 0;
	}

	[SpecialName]
	internal unsafe static CComBSTR* AssignBstr(CComBSTR* _this, CComBSTR* src)
	{
		char* copy;
		uint sourceBstr = (uint)(*(int*)src);
		if ((byte)((sourceBstr == 0) ? 1 : 0) != 0)
		{
			copy = null;
		}
		else
		{
			copy = SysAllocStringByteLen((sbyte*)(*(int*)src), SysStringByteLen((char*)sourceBstr));
		}
		*(int*)_this = (int)copy;
		if ((byte)((*(int*)src == 0) ? 1 : 0) == 0 && copy == null)
		{
			ThrowAtlException(-2147024882);
		}
		return _this;
	}

	internal unsafe static char* CopyBstr(CComBSTR* _this)
	{
		uint bstr = (uint)(*(int*)_this);
		if ((byte)((bstr == 0) ? 1 : 0) != 0)
		{
			return null;
		}
		return SysAllocStringByteLen((sbyte*)(*(int*)_this), SysStringByteLen((char*)bstr));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsBstrEmpty(CComBSTR* _this)
	{
		return (byte)((*(int*)_this == 0) ? 1 : 0) != 0;
	}

	[SpecialName]
	internal unsafe static CComVariant* AssignVariant(CComVariant* _this, CComVariant* varSrc)
	{
		*(short*)_this = 0;
		int hr = VariantCopy((tagVARIANT*)_this, (tagVARIANT*)varSrc);
		if (hr < 0)
		{
			*(short*)_this = 10;
			*(int*)((int)_this + 8) = hr;
			ThrowAtlException(hr);
		}
		return _this;
	}

	/// <summary>
	/// Returns the VariantCopy result and leaves failure handling to the caller.
	/// </summary>
	internal unsafe static int CopyVariant(CComVariant* _this, tagVARIANT* pSrc)
	{
		return VariantCopy((tagVARIANT*)_this, pSrc);
	}

	/// <summary>
	/// Handles failure like AssignVariant but does not clear the type word before copying.
	/// </summary>
	internal unsafe static void AssignVariantCopy(CComVariant* _this, tagVARIANT* pSrc)
	{
		int hr = VariantCopy((tagVARIANT*)_this, pSrc);
		if (hr < 0)
		{
			*(short*)_this = 10;
			*(int*)((int)_this + 8) = hr;
			ThrowAtlException(hr);
		}
	}

	[SpecialName]
	internal unsafe static CHandle* MoveHandle(CHandle* _this, CHandle* h)
	{
		void* handle = (void*)(*(int*)h);
		*(int*)h = 0;
		*(int*)_this = (int)handle;
		return _this;
	}

	/// <summary>
	/// Overwrites the stored value without reading the previous one.
	/// </summary>
	internal unsafe static void SetHandle(CHandle* _this, void* h)
	{
		*(int*)_this = (int)h;
	}

	/// <summary>
	/// Returns the stored handle and zeroes the slot, so the wrapper no longer holds it.
	/// </summary>
	internal unsafe static void* DetachHandle(CHandle* _this)
	{
		int handle = *(int*)_this;
		*(int*)_this = 0;
		return (void*)handle;
	}

	internal unsafe static CAtlReleaseManagedClassFactories* ReleaseFactoryList(CAtlReleaseManagedClassFactories* _this)
	{
		return _this;
	}

	internal unsafe static void RegisterExitCleanup()
	{
		_atexit_m((delegate*<void>)(&ReleaseClassFactoriesAtExit));
	}

	[SpecialName]
	internal unsafe static CRegKey* MoveRegKey(CRegKey* _this, CRegKey* key)
	{
		HKEY__* hKey = (HKEY__*)(*(int*)key);
		*(int*)key = 0;
		*(int*)_this = (int)hKey;
		return _this;
	}

	/// <summary>
	/// Returns the stored key and zeroes the slot, so the wrapper no longer holds it.
	/// </summary>
	internal unsafe static HKEY__* DetachRegKey(CRegKey* _this)
	{
		int hKey = *(int*)_this;
		*(int*)_this = 0;
		return (HKEY__*)hKey;
	}

	internal unsafe static void AttachRegKey(CRegKey* _this, HKEY__* hKey)
	{
		*(int*)_this = (int)hKey;
	}

	internal unsafe static _BeamConfig* InitBeamConfig(_BeamConfig* _this)
	{
		*(int*)_this = 1;
		*(int*)((int)_this + 4) = 1;
		*(int*)((int)_this + 44) = 4;
		*(sbyte*)((int)_this + 56) = 0;
		*(int*)((int)_this + 28) = 1;
		*(int*)((int)_this + 24) = 4;
		*(int*)((int)_this + 36) = 1;
		*(int*)((int)_this + 32) = 4;
		*(int*)((int)_this + 40) = 0;
		*(sbyte*)((int)_this + 8) = 0;
		*(int*)((int)_this + 48) = 44;
		*(int*)((int)_this + 52) = 66;
		*(int*)((int)_this + 12) = 16;
		*(sbyte*)((int)_this + 16) = 0;
		*(int*)((int)_this + 20) = 0;
		*(sbyte*)((int)_this + 340) = 0;
		*(sbyte*)((int)_this + 57) = 0;
		*(int*)((int)_this + 64) = 0;
		*(int*)((int)_this + 60) = 0;
		*(int*)((int)_this + 68) = 0;
		*(int*)((int)_this + 72) = 0;
		*(int*)((int)_this + 76) = 0;
		*(sbyte*)((int)_this + 58) = 0;
		*(sbyte*)((int)_this + 604) = 0;
		*(int*)((int)_this + 608) = 0;
		*(int*)((int)_this + 612) = 0;
		return _this;
	}

	internal unsafe static CRegionList* InitRegionList(CRegionList* _this)
	{
		*(int*)_this = 0;
		return _this;
	}

	internal unsafe static CBeam* CloneBeam(CBeam* _this)
	{
		CBeam* clone;
		CBeam* memory = (CBeam*)@new(1304u);
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				clone = ConstructBeam(memory);
				constructed = true;
			}
			else
			{
				clone = null;
				constructed = true;
			}
		}
		catch
		{
			if (!constructed)
			{
				delete(memory);
			}
			throw;
		}
		if (clone != null)
		{
			CopyBeam(clone, _this);
		}
		return clone;
	}

	internal unsafe static void ClearBeam(CBeam* _this)
	{
		ResetBeamState(_this);
		*(sbyte*)((int)_this + 57) = 0;
		ClearBeamData(_this);
		while (true)
		{
			CMyNode* region = (CMyNode*)(*(int*)((int)_this + 36));
			if (region == null)
			{
				break;
			}
			*(int*)((int)_this + 36) = *(int*)region;
			DeleteSegments((CSegmentList*)((int)region + 8));
			SegmentCount = SegmentCount - 1;
			delete(region);
		}
		*(int*)((int)_this + 40) = 0;
		*(int*)((int)_this + 44) = 0;
	}

	internal unsafe static void SetBeamsProgram(CBeamList* _this, CProgram* pProgram)
	{
		CBeam* beam = (CBeam*)(*(int*)_this);
		if (beam != null)
		{
			do
			{
				*(int*)((int)beam + 384) = (int)pProgram;
				beam = (CBeam*)(*(int*)beam);
			}
			while (beam != null);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CopyBeamList(CBeamList* _this, CBeamList* pSource)
	{
		ClearBeamList(_this);
		for (CBeam* beam = (CBeam*)(*(int*)pSource); beam != null; beam = (CBeam*)(*(int*)beam))
		{
			CBeam* clone = CloneBeam(beam);
			if (clone == null)
			{
				return false;
			}
			uint head = (uint)(*(int*)_this);
			uint node;
			if (head != 0)
			{
				node = head;
				int next = *(int*)node;
				if (next != 0)
				{
					do
					{
						node = (uint)next;
						next = *(int*)node;
					}
					while (next != 0);
				}
				*(int*)node = (int)clone;
			}
			else
			{
				*(int*)_this = (int)clone;
			}
			*(int*)clone = 0;
		}
		return true;
	}

	internal unsafe static void CountBeamSegments(CBeam* _this, CFileLoader* pLoader)
	{
		CRegion* region = (CRegion*)(*(int*)((int)_this + 36));
		if (region != null)
		{
			do
			{
				CSegment* segment = (CSegment*)(*(int*)((int)region + 8));
				if (segment != null)
				{
					do
					{
						*(int*)((int)pLoader + 16) = *(int*)((int)pLoader + 16) + 1;
						segment = (CSegment*)(*(int*)segment);
					}
					while (segment != null);
				}
				region = (CRegion*)(*(int*)region);
			}
			while (region != null);
		}
	}

	internal unsafe static void LoadBeamRegions(CBeam* _this, CFileLoader* pLoader)
	{
		CRegion* region = (CRegion*)(*(int*)((int)_this + 36));
		if (region != null)
		{
			do
			{
				LoadRegion(region, pLoader);
				region = (CRegion*)(*(int*)region);
			}
			while (region != null);
		}
	}
}
