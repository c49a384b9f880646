/*
 * Value type whose CopyValue routine has an empty body, so calling it leaves both pointed-to
 * values untouched.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;

namespace std
{
    [DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
    internal struct NativeCopyHelper
    {
        [SpecialName]
        public unsafe static void CopyValue(NativeCopyHelper* first, NativeCopyHelper* second)
        {
        }
    }
}
