/*
 * Value type whose AssignValue routine has an empty body, so both pointed-to values stay
 * unchanged.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;

namespace std
{
    [DebugInfoInPDB, NativeCppClass, MiscellaneousBits(64)]
    internal struct NativeAssignHelper
    {
        [SpecialName]
        public unsafe static void AssignValue(NativeAssignHelper* first, NativeAssignHelper* second)
        {
        }
    }
}
