/*
 * Wraps one native program block, exposing its fields at fixed byte offsets and forwarding
 * loading, playback, recording, tempo and video operations to native routines in Module1. Strings
 * passed in are copied to ANSI unmanaged buffers, which are freed right after the native call.
 * Strings passed out are read as null-terminated byte strings from inside the block. m_prog is
 * public so MGlobal.SetActiveProgram can hand the block to the global object, and HasMuteToggle
 * depends on that global object existing. Beam swapping is guarded by a lock embedded at offset
 * 3220 and changes nothing until EnableSwapping has turned it on.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenreTix
{
    public partial class MProgram : IDisposable
    {
        /// <summary>
        /// Read by MGlobal.SetActiveProgram; every member here dereferences it without a null
        /// check.
        /// </summary>
        public unsafe CProgram* m_prog;
        
        string m_strCollectionEnumPatchName;
        uint m_dwCollectionEnumPatch;
        
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Load(string sFullName, string sRelName)
        {
            // The ANSI copies must outlive LoadProgram, so they are freed only after it returns.
            IntPtr fullName = Marshal.StringToHGlobalAnsi(sFullName);
            IntPtr relName = Marshal.StringToHGlobalAnsi(sRelName);
            bool result = Module1.LoadProgram(m_prog, (sbyte*)(void*)fullName, (sbyte*)(void*)relName);
            Marshal.FreeHGlobal(fullName);
            Marshal.FreeHGlobal(relName);
            return result;
        }

        public unsafe void InitAudio(uint nLatency, uint nPeriod)
        {
            Module1.CreateAudioEngine(m_prog, nLatency, nPeriod);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Install() { return Module1.InstallProgram(m_prog); }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Uninstall() { return Module1.UninstallProgram(m_prog); }

        /// <summary>
        /// Reads a null-terminated 8-bit string stored inline in the block at 1624.
        /// </summary>
        public unsafe string GetName()
        { return new string((sbyte*) ((int) m_prog + 1624L)); }

        /// <summary>
        /// GetBeam receives 0 as its last argument; a null result yields an empty string rather
        /// than null.
        /// </summary>
        public unsafe string GetBeamName(int nUnit, int nBeam)
        {
            CBeam* cBeam = Module1.GetBeam(m_prog, (uint) nUnit, (uint) nBeam, 0U);
            if (cBeam != null) return new string((sbyte*) ((int) cBeam + 768L));
            return string.Empty;
        }

        /// <summary>
        /// Returns 0 when there is no beam, so the caller gets the same value as for a stored ID of
        /// 0.
        /// </summary>
        public unsafe uint GetBeamID(int nUnit, int nBeam)
        {
            CBeam* cBeam = Module1.GetBeam(m_prog, (uint) nUnit, (uint) nBeam, 0U);
            if (cBeam != null) return (uint) *(int*) ((int) cBeam + 396L);
            return 0U;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Editing() { return *(byte*) ((int) m_prog + 1122L) != 0; }

        public unsafe void SetEditing([MarshalAs(UnmanagedType.U1)] bool bEditing) { *(bool*) ((int) m_prog + 1122L) = bEditing; }

        /// <summary>
        /// The value at 2680 is separate from the master volume at 2684, which this class only
        /// reads.
        /// </summary>
        public unsafe void SetVolume(int nVolume) {
          *(int*) ((int) m_prog + 2680L) = nVolume;
        }

        public unsafe void EnableJukeboxMode([MarshalAs(UnmanagedType.U1)] bool bEnable) {
          *(bool*) ((int) m_prog + 1161L) = bEnable;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool JukeboxModeEnabled() { return *(byte*) ((int) m_prog + 1161L) != 0; }

        /// <summary>
        /// This class only reads the byte at 1162; nothing here clears it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool JukeboxSongOver() { return *(byte*) ((int) m_prog + 1162L) != 0; }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsPlaying() { return Module1.IsProgramPlaying(m_prog); }

        public unsafe int GetMasterVolume() { return *(int*) ((int) m_prog + 2684L);
        }

        public unsafe int GetVolume()
        { return *(int*) ((int) m_prog + 2680L); }

        public unsafe void SetBeamVolume(int nUnit, int nBeam, int nVolume) {
          Module1.SetBeamVolume(m_prog, nUnit, nBeam, nVolume);
        }

        public unsafe int GetBeamVolume(int nUnit, int nBeam) { return Module1.GetBeamVolume(m_prog, nUnit, nBeam);
        }

        /// <summary>
        /// Reads the float at 2664, which is a different field from the nominal tempo at 2672.
        /// </summary>
        public unsafe float GetTempo() {
          float tempo = *(float*) ((int) m_prog + 2664L);
          return tempo;
        }

        public unsafe void SetMasterTempo(float fTempo) { Module1.SetMasterTempo(m_prog, fTempo); }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool UseTempo() { return *(byte*) ((int) m_prog + 2676L) != 0; }

        public unsafe float GetNominalTempoBPM() { return Module1.GetNominalTempoBPM(m_prog); }

        /// <summary>
        /// Clamps the tempo to 20..999 before storing it and passing it to PlayTempo; for example,
        /// 1200 becomes 999 and 5 becomes 20. The stored value is therefore non-zero, so
        /// NominalTempoEnabled reports true afterwards.
        /// </summary>
        public unsafe void SetNominalTempoBPM(float fTempoBPM) {
          float tempo = fTempoBPM;
          CProgram* cProgramPtr = m_prog;
          if ((double) fTempoBPM < 20.0)
            tempo = 20f;
          else if ((double) fTempoBPM > 999.0) tempo = 999f;
          *(float*) ((int) cProgramPtr + 2672L) = tempo;
          Module1.PlayTempo(cProgramPtr, tempo);
        }

        /// <summary>
        /// A zero in the field at 2672 means the nominal tempo is disabled.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool NominalTempoEnabled() { return (double) *(float*) ((int) m_prog + 2672L) != 0.0; }

        public unsafe float GetTempoBPM() { return Module1.GetTempoBPM(m_prog); }

        public unsafe void SetTempoBPM(float fTempoBPM) { Module1.SetTempoBPM(m_prog, fTempoBPM); }

        public unsafe void PlayTempo(float fTempoBPM) { Module1.PlayTempo(m_prog, fTempoBPM); }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsBeamPlaying(int nUnit, int nBeam) { return Module1.IsBeamPlaying(m_prog, (uint) nUnit, (uint) nBeam);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool BeamPlaying(int nUnit, int nBeam) { return Module1.BeamPlaying(m_prog, (uint) nUnit, (uint) nBeam);
        }

        /// <summary>
        /// The answer comes from the native IsBeamTriggered routine.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsBeamBlocked(int nUnit, int nBeam) { return Module1.IsBeamTriggered(m_prog, (uint) nUnit, (uint) nBeam);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool BeamOn(int nSource, int nUnit, int nBeam) { return Module1.BeamOn(m_prog, nSource, nUnit, nBeam);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool BeamOff(int nSource, int nUnit, int nBeam) { return Module1.BeamOff(m_prog, nSource, nUnit, nBeam);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MuteBeamOn(int nSource) { return Module1.MuteBeamOn(m_prog, nSource); }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool MuteBeamOff(int nSource) { return Module1.MuteBeamOff(m_prog, nSource); }

        /// <summary>
        /// A zero beam address returns false without calling native code.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool BeamBeamOn(uint ptrBeam, int nSource) { if (ptrBeam == 0U) return false; return Module1.BeamBeamOn(ptrBeam, nSource); }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool BeamBeamOff(uint ptrBeam, int nSource) { if (ptrBeam == 0U) return false; return Module1.BeamBeamOff(ptrBeam, nSource); }

        /// <summary>
        /// Reads the current swap value at 16 without taking the lock that SetSwappedBeams uses.
        /// </summary>
        public unsafe int AreBeamsSwapped() { return *(int*) ((int) m_prog + 16L); }

        public unsafe void SetSwappedBeams(int nSwapped)
        {
          CProgram* cProgramPtr = m_prog;
          _RTL_CRITICAL_SECTION* criticalSection = (_RTL_CRITICAL_SECTION*) ((int) cProgramPtr + 3220L);
          Module1.EnterCriticalSection(criticalSection);
          // Does nothing unless the swap-enable byte at 24, set by EnableSwapping, is non-zero. In
          // that case it keeps the old value at 20, raises the change byte at 25 only when the
          // value differs, and stores the new value at 16. Going from 0 to 1 sets 20 to 0 and 25
          // to 1; setting 1 again leaves 25 as it was.
          if (*(byte*) ((int) cProgramPtr + 24L) != 0) {
            int previousSwapped = *(int*) ((int) cProgramPtr + 16L);
            *(int*) ((int) cProgramPtr + 20L) = previousSwapped;
            if (previousSwapped != nSwapped) *(sbyte*) ((int) cProgramPtr + 25L) = 1;
            *(int*) ((int) cProgramPtr + 16L) = nSwapped;
          }
          Module1.LeaveCriticalSection(criticalSection);
        }

        public unsafe void SwapBeams([MarshalAs(UnmanagedType.U1)] bool bSwapUp) { Module1.RotateUnits(m_prog, bSwapUp); }

        /// <summary>
        /// Uses the same lock as SetSwappedBeams, so the enable byte never changes halfway through
        /// a swap update.
        /// </summary>
        public unsafe void EnableSwapping([MarshalAs(UnmanagedType.U1)] bool bEnable)
        {
          CProgram* cProgramPtr = m_prog;
          _RTL_CRITICAL_SECTION* criticalSection = (_RTL_CRITICAL_SECTION*) ((int) cProgramPtr + 3220L);
          Module1.EnterCriticalSection(criticalSection);
          *(bool*) ((int) cProgramPtr + 24L) = bEnable;
          Module1.LeaveCriticalSection(criticalSection);
        }

        public unsafe void Activate([MarshalAs(UnmanagedType.U1)] bool blnActivateVideo) {
          Module1.ActivateProgram(m_prog, blnActivateVideo);
        }

        public unsafe void Deactivate([MarshalAs(UnmanagedType.U1)] bool blnDeactivateVideo) {
          Module1.DeactivateProgram(m_prog, blnDeactivateVideo);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsActive() { return *(byte*) ((int) m_prog + 1121L) != 0; }

        public unsafe void ActivateVideo() { Module1.ActivateVideo(m_prog); }

        public unsafe void DeactivateVideo() { Module1.DeactivateVideo(m_prog); }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool VideoEncrypted() { return *(byte*) ((int) m_prog + 4412L) != 0; }

        public unsafe void SetVideoEncrypted([MarshalAs(UnmanagedType.U1)] bool bEncrypted) { *(bool*) ((int) m_prog + 4412L) = bEncrypted; }

        public unsafe uint GetRecordState() { return (uint) *(int*) ((int) m_prog + 4424L); }

        public unsafe void StopRecording() { Module1.StopRecording(m_prog); }

        public unsafe void DoRecord() { Module1.DoRecord(m_prog); }

        /// <summary>
        /// The path copy is freed right after the native call returns.
        /// </summary>
        public unsafe void StartAutoSavePlayback(string strPath) {
          IntPtr path = Marshal.StringToHGlobalAnsi(strPath);
          Module1.StartAutoSavePlayback(m_prog, (sbyte*)(void*)path);
          Marshal.FreeHGlobal(path);
        }

        /// <summary>
        /// Uses the same native entry as StartAutoSavePlayback, but passes a null path.
        /// </summary>
        public unsafe void StartPlayback() { Module1.StartAutoSavePlayback(m_prog, null); }

        public unsafe void StopPlayback() { Module1.StopPlayback(m_prog); }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool HaveRecordFile() { return *(sbyte*) ((int) m_prog + 4476L) != 0; }

        /// <summary>
        /// The buffer at 4476 counts as empty when its first byte is zero, which is the same test
        /// HaveRecordFile uses.
        /// </summary>
        public unsafe string GetRecordFileName()
        {
            if (*(sbyte*) ((int) m_prog + 4476L) != 0) return new string((sbyte*)((int)m_prog + 4476L));
            return string.Empty;
        }

        public unsafe int PauseSong([MarshalAs(UnmanagedType.U1)] bool bStop) { return Module1.PauseSong(m_prog, bStop);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ContinueSong(int nPosition) { return Module1.ContinueSong(m_prog, nPosition);
        }

        public unsafe void StopSong() { Module1.StopSong(m_prog, 0); }

        public unsafe int GetPreferredVideoWidth() { return *(int*) ((int) m_prog + 4404L);
        }

        public unsafe int GetPreferredVideoHeight() { return *(int*) ((int) m_prog + 4408L);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool HasVideo() { return *(sbyte*) ((int) m_prog + 3861L) != 0; }

        public unsafe void RefreshVideo() { Module1.RefreshVideo(m_prog); }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool VideoPlaying() { return Module1.VideoPlaying(m_prog); }

        public unsafe void TriggerAdvance() { Module1.PulseSpecialBeam(m_prog); }

        public unsafe string GetDirName() { 
          return new string((sbyte*) ((int) m_prog + 2404L));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsFreestyle() { return *(byte*) ((int) m_prog + 3252L) != 0; }

        /// <summary>
        /// Tests the 4-byte field at 3792 for non-zero, not a single byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool HasFreestyleVideo() { return *(int*) ((int) m_prog + 3792L) != 0; }

        /// <summary>
        /// Uses the global object's beams-per-unit value at 3096 as an index into an int array at
        /// 1216, so an MGlobal must have been constructed first; a value of 9 reads offset 1216 +
        /// 36 = 1252.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool HasMuteToggle() { return *(int*) (*(int*) ((int) Module1.s_GlobalObj + 3096L) * 4L + (int) m_prog + 1216L) != 0; }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ImportFreestyleMedia(string pMediaPath, string pBaseName)
        {
            // Both strings are copied and freed the same way as in Load.
            IntPtr hglobal1 = Marshal.StringToHGlobalAnsi(pMediaPath);
            IntPtr hglobal2 = Marshal.StringToHGlobalAnsi(pBaseName);
            bool imported = Module1.ImportFreestyleMedia(m_prog, (sbyte*)(void*)hglobal1, (sbyte*)(void*)hglobal2);
            Marshal.FreeHGlobal(hglobal1);
            Marshal.FreeHGlobal(hglobal2);
            return imported;
        }		

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool LoadFreestyleMedia() { return Module1.LoadFreestyleMedia(m_prog); }

        /// <summary>
        /// Unlike the inline names, the notes are reached through a pointer stored at 3248, and the
        /// string is read from the memory it points to.
        /// </summary>
        public unsafe string GetComposerNotes()
        { return new string((sbyte*) *(int*) ((int) m_prog + 3248L)); }

        public void Dispose() {
          Dispose(true);
          GC.SuppressFinalize(this);
        }
    }
}
