/*
 * Gives each native engine class, each TinyXML class, the fixed character buffers and the
 * standard-library template types a C# value type with no fields. Pointers to them are therefore
 * typed, and sizeof yields the byte count that StructLayout sets. The types hold no state and call
 * nothing; other code reaches their contents only through a pointer plus a byte offset. A type
 * declared without a Size is an empty struct, which C# gives a size of one byte, so it serves only
 * as a pointer target or a type marker.
 */
using System.Runtime.InteropServices;

// The engine's native classes. Every access goes through byte offsets on a 32-bit layout
// (4-byte pointer slots), so each type is an opaque block of the size its allocations and
// highest offsets show. The objects live in the low arena (stubs/Arena.cs).
[StructLayout(LayoutKind.Sequential, Size = 4736)] public struct CProgram { }
[StructLayout(LayoutKind.Sequential, Size = 3112)] internal struct CGlobal { }
[StructLayout(LayoutKind.Sequential, Size = 1304)] internal struct CBeam { }
[StructLayout(LayoutKind.Sequential, Size = 812)] internal struct CRegion { }
[StructLayout(LayoutKind.Sequential, Size = 2776)] internal struct CSegment { }
[StructLayout(LayoutKind.Sequential, Size = 1152)] internal struct CSegmentTool { }
[StructLayout(LayoutKind.Sequential, Size = 1056)] internal struct CMix { }
[StructLayout(LayoutKind.Sequential, Size = 280)] internal struct CSection { }
[StructLayout(LayoutKind.Sequential, Size = 1416)] internal struct CCollection { }
[StructLayout(LayoutKind.Sequential, Size = 536)] internal struct CAudio { }
[StructLayout(LayoutKind.Sequential, Size = 328)] internal struct CKeyStroker { }
[StructLayout(LayoutKind.Sequential, Size = 840)] internal struct CUsbCode { }
[StructLayout(LayoutKind.Sequential, Size = 56)] internal struct CFileLoader { }
[StructLayout(LayoutKind.Sequential, Size = 936)] internal struct CFileItem { }
[StructLayout(LayoutKind.Sequential, Size = 284)] internal struct CDLSStream { }
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct WaveAnal { }
[StructLayout(LayoutKind.Sequential, Size = 348)] internal struct CMidiFileParser { }
[StructLayout(LayoutKind.Sequential, Size = 616)] internal struct _BeamConfig { }
/// <summary>
/// Eight bytes, room for two of the 4-byte slots.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CMyNode { }
/// <summary>
/// These list types each take exactly one 4-byte slot.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CMyList { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CBeamList { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CRegionList { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CSegmentList { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CSectionList { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CCollectionList { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CSegState { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CPerfTimer { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct _MidiMsgInfo { }

// TinyXML 2.3 layouts, compiled into the engine.
[StructLayout(LayoutKind.Sequential, Size = 48)] internal struct TiXmlNode { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct TiXmlString { }
[StructLayout(LayoutKind.Sequential, Size = 48)] internal struct TiXmlAttribute { }
[StructLayout(LayoutKind.Sequential, Size = 48)] internal struct TiXmlAttributeSet { }
[StructLayout(LayoutKind.Sequential, Size = 76)] internal struct TiXmlDocument { }
[StructLayout(LayoutKind.Sequential, Size = 48)] internal struct TiXmlElement { }
[StructLayout(LayoutKind.Sequential, Size = 48)] internal struct TiXmlText { }
/// <summary>
/// StringToBuffer has no Size, so its sizeof is one byte; the 4-byte size applies to TiXmlBase
/// alone.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct TiXmlBase { internal struct StringToBuffer { } }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct TiXmlHandle { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct TiXmlCursor { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct TiXmlParsingData { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct TiXmlOutStream { }

// The engine's fixed character buffers.
internal static class Native
{
    [StructLayout(LayoutKind.Sequential, Size = 260)] internal struct CharBuffer { }
    /// <summary>
    /// 520 bytes is 260 UTF-16 characters, twice the byte length of CharBuffer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 520)] internal struct WideBuffer { }
    [StructLayout(LayoutKind.Sequential, Size = 40)] internal struct NameBuffer { }
}

// MSVC standard library templates as the engine instantiates them.
internal struct _Iterator_base { }
/// <summary>
/// logic_error and NarrowString have no Size and take one byte in C#. GetNarrowStringData reads a
/// NarrowString only through its pointer, taking the length word at offset 24 and the inline text
/// or its address at offset 4.
/// </summary>
internal struct logic_error { }
internal struct NarrowString { }
namespace std
{
    /// <summary>
    /// Twelve bytes; TidyList reads the sentinel node's address from offset 4 and clears offsets 4
    /// and 8 when it frees the list.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct NodeList
    {
        internal struct NodeIterator { }
        internal struct ConstNodeIterator { }
    }
    /// <summary>
    /// Twenty bytes matches the node BuyListHead allocates, whose first two 4-byte slots hold the
    /// next and previous node addresses.
    /// </summary>
    internal struct ListAllocator { [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct _Node { } }
    internal struct NodeAllocator { }
    internal struct LinkAllocator { }
    internal struct PairAllocator { }
    internal struct NodeBase { }
    internal struct NodeHead { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CopyAllocator { }
    /// <summary>
    /// Both iterator types are 8 bytes, two 4-byte slots.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct VectorIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ConstVectorIterator { }
    internal struct VectorAllocatorBase { }
    internal struct _Container_base { }
    internal struct ProxyHandle { }
    /// <summary>
    /// The tag types below carry no data and serve only as type markers.
    /// </summary>
    internal struct random_access_iterator_tag { }
    internal struct _Scalar_ptr_iterator_tag { }
    internal struct _Range_checked_iterator_tag { }
    internal struct _Undefined_move_tag { }
    internal struct _Unchanged_checked_iterator_base_type_tag { }
}
