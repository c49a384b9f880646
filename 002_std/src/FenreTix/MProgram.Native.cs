using System;
using System.Runtime.InteropServices;

namespace FenreTix
{
    public partial class MProgram
    {
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing) { throw new NotImplementedException(); } // issue 4
    }
}
