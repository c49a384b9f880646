// Stand-in for the TinyXML 2.3 internals that the engine's compiled-in TinyXML accessors call.
// Layouts as the accessors use them: TiXmlString {buffer, allocated, length}; TiXmlNode with its
// type at 16, first child at 20, value string at 28 and next sibling at 44; TiXmlAttribute with
// its name at 16, value at 28, previous at 40 and next at 44. Songs themselves are read with
// System.Xml (LoadProgram), so nothing builds these trees yet.
using System;

internal static unsafe partial class Module1
{
    static uint AnsiLength(sbyte* s)
    {
        uint n = 0;
        while (s[n] != 0)
            n++;
        return n;
    }

    /// <summary>
    /// TiXmlString assignment: the text is copied into a buffer of its own; null empties it.
    /// </summary>
    internal static void AssignXmlString(TiXmlString* s, sbyte* value)
    {
        ClearXmlString(s);
        if (value == null)
            return;
        uint length = AnsiLength(value);
        sbyte* buffer = (sbyte*)@new(length + 1);
        Buffer.MemoryCopy(value, buffer, length + 1, length + 1);
        *(uint*)s = (uint)buffer;
        *(uint*)((byte*)s + 4) = length + 1;
        *(uint*)((byte*)s + 8) = length;
    }

    /// <summary>
    /// TiXmlString append: the buffer grows to twice the needed size when it is too small.
    /// </summary>
    internal static void AppendXmlString(TiXmlString* s, sbyte* suffix)
    {
        uint length = GetStringLength(s), added = AnsiLength(suffix);
        if (length + added + 1 > *(uint*)((byte*)s + 4))
        {
            uint size = GetAllocationSize(s, length + added + 1);
            sbyte* grown = (sbyte*)@new(size);
            if (length != 0)
                Buffer.MemoryCopy((void*)*(uint*)s, grown, size, length);
            delete(*(uint*)s);
            *(uint*)s = (uint)grown;
            *(uint*)((byte*)s + 4) = size;
        }
        sbyte* buffer = (sbyte*)*(uint*)s;
        Buffer.MemoryCopy(suffix, buffer + length, added + 1, added + 1);
        *(uint*)((byte*)s + 8) = length + added;
    }

    static bool NodeValueIs(TiXmlNode* node, sbyte* value)
    {
        sbyte* text = (sbyte*)*(uint*)((byte*)node + 28);
        sbyte empty = 0;
        if (text == null)
            text = &empty;
        while (*text == *value)
        {
            if (*text == 0)
                return true;
            text++;
            value++;
        }
        return false;
    }

    /// <summary>
    /// TiXmlNode::FirstChild(value): the first child whose value matches exactly.
    /// </summary>
    internal static TiXmlNode* FirstChild(TiXmlNode* node, sbyte* value)
    {
        for (TiXmlNode* child = GetFirstChild(node); child != null; child = GetNextSibling(child))
            if (NodeValueIs(child, value))
                return child;
        return null;
    }

    /// <summary>
    /// TiXmlNode::NextSibling(value): the next sibling whose value matches exactly.
    /// </summary>
    internal static TiXmlNode* NextSibling(TiXmlNode* node, sbyte* value)
    {
        for (TiXmlNode* sibling = GetNextSibling(node); sibling != null; sibling = GetNextSibling(sibling))
            if (NodeValueIs(sibling, value))
                return sibling;
        return null;
    }

    internal static TiXmlElement* FirstChildElement(TiXmlNode* node)
    {
        for (TiXmlNode* child = GetFirstChild(node); child != null; child = GetNextSibling(child))
            if (ToElement(child) != null)
                return (TiXmlElement*)child;
        return null;
    }

    internal static TiXmlElement* FirstChildElement(TiXmlNode* node, sbyte* value)
    {
        for (TiXmlNode* child = FirstChild(node, value); child != null; child = NextSibling(child, value))
            if (ToElement(child) != null)
                return (TiXmlElement*)child;
        return null;
    }

    internal static TiXmlElement* NextSiblingElement(TiXmlNode* node, sbyte* value)
    {
        for (TiXmlNode* sibling = NextSibling(node, value); sibling != null; sibling = NextSibling(sibling, value))
            if (ToElement(sibling) != null)
                return (TiXmlElement*)sibling;
        return null;
    }

    /// <summary>
    /// TiXmlAttributeSet clear: the set is the sentinel of a circular list; every attribute in it
    /// is unlinked and freed with its name and value.
    /// </summary>
    internal static void ClearAttributeSet(TiXmlAttribute* set)
    {
        TiXmlAttribute* attribute = (TiXmlAttribute*)*(uint*)((byte*)set + 44);
        while (attribute != null && attribute != set)
        {
            TiXmlAttribute* next = (TiXmlAttribute*)*(uint*)((byte*)attribute + 44);
            ClearXmlString((TiXmlString*)((byte*)attribute + 16));
            ClearXmlString((TiXmlString*)((byte*)attribute + 28));
            delete(attribute);
            attribute = next;
        }
        *(uint*)((byte*)set + 40) = (uint)set;
        *(uint*)((byte*)set + 44) = (uint)set;
    }

    /// <summary>
    /// TiXmlBase::GetEntity: decodes the entity at p (a character reference or one of the five
    /// XML entities) into *value and returns the position after it; anything else is copied as a
    /// plain ampersand.
    /// </summary>
    internal static sbyte* GetEntity(sbyte* p, sbyte* value)
    {
        if (p[1] == '#')
        {
            bool hex = p[2] == 'x' || p[2] == 'X';
            sbyte* q = p + (hex ? 3 : 2);
            uint code = 0;
            bool digits = false;
            for (; *q != ';' && *q != 0; q++, digits = true)
            {
                int c = tolower(*q);
                int digit = c >= '0' && c <= '9' ? c - '0' : hex && c >= 'a' && c <= 'f' ? c - 'a' + 10 : -1;
                if (digit < 0)
                    break;
                code = code * (hex ? 16u : 10u) + (uint)digit;
            }
            if (digits && *q == ';')
            {
                *value = (sbyte)code;
                return q + 1;
            }
        }
        string[] names = { "&amp;", "&lt;", "&gt;", "&quot;", "&apos;" };
        const string chars = "&<>\"'";
        for (int i = 0; i < names.Length; i++)
        {
            int n = 0;
            while (n < names[i].Length && p[n] == names[i][n])
                n++;
            if (n == names[i].Length)
            {
                *value = (sbyte)chars[i];
                return p + n;
            }
        }
        *value = *p;
        return p + 1;
    }
}
