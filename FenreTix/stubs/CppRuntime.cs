// Stand-in for the C++/CLI start-up runtime (<CrtImplementationDetails>), the ATL error raiser
// and the MSVC standard library helpers that the engine's module code calls. A pure C# assembly
// has no native initialisers, so start-up only keeps its state; exit lists run what was
// registered with _atexit_m.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
    internal static uint __native_dllmain_reason = uint.MaxValue, __native_vcclrit_reason = uint.MaxValue;
    internal static __enative_startup_state __native_startup_state;
    internal static bool IsShuttingDown, IsExitPending, NeedsCexit, InitFlag, PendingFlag;
    internal static int ExitRequested, ExitGuard, ActiveModuleCount, InitDepth;
    internal static void* StoredValueHandle;
    internal static Startup.Progress.State LoadProgressState, UnloadProgressState, SaveProgressState, FlushProgressState;
    internal static delegate*<void>* ExitListBegin, ExitListEnd, __onexitbegin_app_domain, __onexitend_app_domain;
    internal static uint ExitListSize, __exit_list_size_app_domain;

    static readonly List<IntPtr> s_atExit = new List<IntPtr>();

    internal static int _atexit_m(delegate*<void> function)
    {
        lock (s_atExit)
            s_atExit.Add((IntPtr)function);
        return 0;
    }

    static void RunExitList()
    {
        IntPtr[] functions;
        lock (s_atExit)
        {
            functions = s_atExit.ToArray();
            s_atExit.Clear();
        }
        for (int i = functions.Length - 1; i >= 0; i--)
            ((delegate*<void>)functions[i])();
    }

    internal static void _app_exit_callback()
    {
        RunExitList();
    }

    internal static void _exit_callback()
    {
        RunExitList();
    }

    internal static void _cexit()
    {
        RunExitList();
    }

    /// <summary>
    /// Pointer encoding guards native exit lists against overwrites; managed code keeps them as
    /// they are.
    /// </summary>
    internal static void* _encode_pointer(void* p)
    {
        return p;
    }

    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        AppDomain.CurrentDomain.DomainUnload += handler;
        AppDomain.CurrentDomain.ProcessExit += handler;
    }

    /// <summary>
    /// The module has no native initialisers to run in a pure C# assembly.
    /// </summary>
    internal static void RunDefaultDomainInitializers()
    {
        __native_startup_state = __enative_startup_state.__initialized;
    }

    internal static void RunLastDomainCleanup()
    {
        RunExitList();
        __native_startup_state = __enative_startup_state.__uninitialized;
    }

    internal static void InitializeLanguageSupport(Startup.LanguageSupport* languageSupport)
    {
        LoadProgressState = Startup.Progress.State.Started;
        RunDefaultDomainInitializers();
        LoadProgressState = Startup.Progress.State.Finished;
    }

    internal static bool IsLoading()
    {
        return LoadProgressState == Startup.Progress.State.Started;
    }

    internal static bool IsUnloading()
    {
        return UnloadProgressState == Startup.Progress.State.Started;
    }

    internal static void ThrowModuleLoadException(string message, Exception inner)
    {
        throw new TypeLoadException(message, inner);
    }

    internal static void ThrowNestedModuleLoadException(Exception inner, Exception nested)
    {
        throw new TypeLoadException(nested.Message, new AggregateException(inner, nested));
    }

    internal static void AllocStoredValueHandle(object value)
    {
        StoredValueHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    internal static object GetStoredObject()
    {
        return StoredValueHandle == null ? null : GCHandle.FromIntPtr((IntPtr)StoredValueHandle).Target;
    }

    internal static void FreeStoredObject()
    {
        if (StoredValueHandle != null)
            GCHandle.FromIntPtr((IntPtr)StoredValueHandle).Free();
        StoredValueHandle = null;
    }

    internal static void ReleaseClassFactoriesAtExit()
    {
        // No COM class factories are registered by a managed module.
    }

    // ---- ATL ----
    internal static void ThrowAtlException(int hr)
    {
        Marshal.ThrowExceptionForHR(hr);
        throw new COMException("ATL error", hr);
    }

    // ---- MSVC standard library ----
    internal static void _invalid_parameter_noinfo()
    {
        throw new ArgumentException("invalid parameter passed to a C runtime function");
    }

    /// <summary>
    /// vector::_Xlen: the requested length is too long.
    /// </summary>
    internal static void ThrowVectorTooLong()
    {
        throw new InvalidOperationException("vector<T> too long");
    }

    /// <summary>
    /// allocator&lt;unsigned int&gt;::allocate.
    /// </summary>
    internal static uint* AllocateUInts(std.NativeAssignHelper* allocator, uint count)
    {
        if (count > 0x3FFFFFFFu)
            ThrowVectorTooLong();
        return (uint*)@new(count * 4);
    }

    /// <summary>
    /// list::_Buynode for the sentinel: a node (next, prev, value) linked to itself.
    /// </summary>
    internal static int BuyListHead(std.NodeList* list)
    {
        int* node = (int*)@new(20);
        node[0] = (int)node;
        node[1] = (int)node;
        return (int)node;
    }

    /// <summary>
    /// list::_Tidy: frees every node and the sentinel.
    /// </summary>
    internal static void TidyList(std.NodeList* list)
    {
        int* head = (int*)*(uint*)((byte*)list + 4);
        if (head != null)
        {
            int* node = (int*)(uint)head[0];
            while (node != head)
            {
                int* next = (int*)(uint)node[0];
                delete(node);
                node = next;
            }
            delete(head);
        }
        *(int*)((byte*)list + 4) = 0;
        *(int*)((byte*)list + 8) = 0;
    }

    /// <summary>
    /// gcroot assignment: the target's GC handle takes the source's object.
    /// </summary>
    internal static void AssignHandle(std.AssignableHandle* target, std.AssignableHandle* source)
    {
        GCHandle from = GCHandle.FromIntPtr((IntPtr)(*(int*)source));
        GCHandle to = GCHandle.FromIntPtr((IntPtr)(*(int*)target));
        to.Target = from.Target;
    }

    /// <summary>
    /// std::string::c_str: the text is inline in the 16-byte buffer until it outgrows it.
    /// </summary>
    internal static sbyte* GetNarrowStringData(NarrowString* s)
    {
        byte* p = (byte*)s;
        return *(uint*)(p + 24) < 16 ? (sbyte*)(p + 4) : (sbyte*)*(uint*)(p + 4);
    }
}
