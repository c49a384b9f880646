using System;
using System.Runtime.InteropServices;

namespace FenreTix
{
    public partial class MProgram
    {
        public MProgram() { throw new NotImplementedException(); } // issue 4

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing) { throw new NotImplementedException(); } // issue 4

        public void SetMasterVolume(int nVolume) { throw new NotImplementedException(); } // issue 4

        public string GetRunningBeamName(int nUnit, int nBeam) { throw new NotImplementedException(); } // issue 4

        public string GetBeamDescription(int nUnit, int nBeam) { throw new NotImplementedException(); } // issue 4

        public string GetCurrentSectionTime() { throw new NotImplementedException(); } // issue 4

        [return: MarshalAs(UnmanagedType.U1)]
        public bool HasComposerNotes() { throw new NotImplementedException(); } // issue 4

        public void StopPerformance() { throw new NotImplementedException(); } // issue 4

        public void StartRecording() { throw new NotImplementedException(); } // issue 6

        public void SetVideoOwner(uint hWnd, int nWidth, int nHeight) { throw new NotImplementedException(); } // issue 7

        public void ResizeVideo(int nWidth, int nHeight) { throw new NotImplementedException(); } // issue 7

        public uint RemoveFreestyleMedia() { throw new NotImplementedException(); } // issue 7
    }
}
