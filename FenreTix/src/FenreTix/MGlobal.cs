/*
 * Wraps one native global block that the engine shares across threads: the constructor allocates
 * and seeds it, the methods read and write its fields at fixed byte offsets, and ReleaseNative
 * tears it down through Dispose. Fields that other threads can change, such as the button latches,
 * the program pointer and the beam map, are accessed between EnterCriticalSection and
 * LeaveCriticalSection on the embedded lock. Plain configuration flags are written directly. Every
 * method dereferences m_Glob, so the constructor must run first; it also publishes the block
 * through Module1.s_GlobalObj, which MProgram.HasMuteToggle reads. SetActiveProgram and
 * SetActivated together decide whether the key stroker at offset 2752 is enabled.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenreTix
{
    public class MGlobal : IDisposable
    {
        /// <summary>
        /// Native block owned by this object; it is set to null by ReleaseNative, which makes a
        /// second release skip everything.
        /// </summary>
        unsafe CGlobal* m_Glob;
        int m_nTempo;
        /// <summary>
        /// These native arrays are freed together with the block in ReleaseNative.
        /// </summary>
        unsafe int* m_nPatch;
        unsafe int* m_nVolume;
        unsafe int* m_nPan;
        
        /// <summary>
        /// Makes the native global object in the engine's arena: its lock at 8, the beam-unit
        /// layout and count, the identity beam map and a key stroker that stays disabled until a
        /// program is set. It becomes the engine's one global object.
        /// </summary>
        public unsafe MGlobal()
        {
          // 3112 bytes covers every offset this class touches; the highest is the 4-byte field at
          // 3108, which ends at 3112.
          CGlobal* cGlobalPtr = (CGlobal*) Module1.@new(3112U);
          // The lock has to exist before any other member tries to enter it.
          Module1.InitializeCriticalSection((_RTL_CRITICAL_SECTION*) ((int) cGlobalPtr + 8L));
          Module1.GetHardwareConfiguration(cGlobalPtr);
          Module1.CheckDevices(cGlobalPtr);
          // Seeds the 20 int entries at 2672 with 0..19, so entry i maps to itself until
          // SetBeamMap replaces the table.
          int index = 0;
          do {
            *(int*) ((int) cGlobalPtr + 2672L + index * 4L) = index;
            ++index;
          }
          while (index < 20);
          m_Glob = cGlobalPtr;
          // Publishing the pointer lets MProgram.HasMuteToggle read beams-per-unit without an
          // MGlobal reference; constructing another MGlobal overwrites it.
          Module1.s_GlobalObj = cGlobalPtr;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsWin7() { return IsWindowsVersion(6, 1); }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsVista() { return IsWindowsVersion(6, 0); }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsXP() { return IsWindowsVersion(5, 1) || IsWindowsVersion(5, 2); }

        /// <summary>
        /// Matches only on the NT platform with an exact major.minor pair; for example, 6.1
        /// satisfies IsWin7, while 6.2 satisfies none of the three checks.
        /// </summary>
        static bool IsWindowsVersion(int nMajor, int nMinor)
        {
          OperatingSystem os = Environment.OSVersion;
          return os.Platform == PlatformID.Win32NT && os.Version.Major == nMajor && os.Version.Minor == nMinor;
        }

        /// <summary>
        /// Frees in dependency order: the per-device records first, then the lock, then the block
        /// itself, and finally the three arrays.
        /// </summary>
        unsafe void ReleaseNative() {
          if (m_Glob != null) {
            CGlobal* cGlobalPtr = m_Glob;
            uint index = 0U;
            // The device count at 2656 is compared as unsigned, so a count of zero skips the loop;
            // records are 840 bytes apart starting at 32, so a count of 3 visits offsets 32, 872
            // and 1712.
            if (0U < (uint) *(int*) ((int) cGlobalPtr + 2656L)) {
              CGlobal* cGlobalPtr1 = (CGlobal*) ((int) cGlobalPtr + 32);
              do {
                Module1.DestroyUsbCode((CUsbCode*) cGlobalPtr1);
                ++index;
                cGlobalPtr1 = (CGlobal*) ((int) cGlobalPtr1 + 840);
              }
              while (index < (uint) *(int*) ((int) cGlobalPtr + 2656L));
            }
            // Zeroes the first int of the block before the lock is deleted and the memory
            // released.
            if (*(int*) cGlobalPtr != 0) *(int*) cGlobalPtr = 0;
            Module1.DeleteCriticalSection((_RTL_CRITICAL_SECTION*) ((int) cGlobalPtr + 8L));
            Module1.delete(cGlobalPtr);
            m_Glob = null;
            Module1.DeleteArray(m_nPatch);
            Module1.DeleteArray(m_nVolume);
            Module1.DeleteArray(m_nPan);
          }
        }

        /// <summary>
        /// Only resets the key stroker; the native block stays allocated until Dispose.
        /// </summary>
        public unsafe void Close()
        {
            Module1.ResetKeyStroker((CKeyStroker*)((int)m_Glob + 2752L));
        }


        /// <summary>
        /// Read without the lock, unlike BeamFlooded and BeamError.
        /// </summary>
        public unsafe int BeamUnits() { return *(int*) ((int) m_Glob + 3092L);
        }

        public unsafe int BeamsPerUnit() { return *(int*) ((int) m_Glob + 3096L);
        }

        /// <summary>
        /// Copies the value while holding the lock so a concurrent writer is never seen mid-update,
        /// then returns the int reinterpreted as unsigned.
        /// </summary>
        public unsafe uint BeamFlooded() {
          CGlobal* cGlobalPtr = m_Glob;
          CGlobal* cGlobalPtr1 = (CGlobal*) ((int) cGlobalPtr + 8L);
          Module1.EnterCriticalSection((_RTL_CRITICAL_SECTION*) cGlobalPtr1);
          int value = *(int*) ((int) cGlobalPtr + 3104L);
          Module1.LeaveCriticalSection((_RTL_CRITICAL_SECTION*) cGlobalPtr1);
          return (uint) value;
        }

        public unsafe uint BeamError() {
          CGlobal* cGlobalPtr = m_Glob;
          CGlobal* cGlobalPtr1 = (CGlobal*) ((int) cGlobalPtr + 8L);
          Module1.EnterCriticalSection((_RTL_CRITICAL_SECTION*) cGlobalPtr1);
          int value = *(int*) ((int) cGlobalPtr + 3108L);
          Module1.LeaveCriticalSection((_RTL_CRITICAL_SECTION*) cGlobalPtr1);
          return (uint) value;
        }

        public unsafe void ChangeBeam(int nSource, int nUnit, int nBeam, [MarshalAs(UnmanagedType.U1)] bool fOn)
        {
            Module1.SetBeamEnabled(m_Glob, nSource, nUnit, nBeam, fOn);
        }

        /// <summary>
        /// One-byte flags like this one are written without taking the lock.
        /// </summary>
        public unsafe void AllowSwapNHold([MarshalAs(UnmanagedType.U1)] bool bAllow) { *(bool*) ((int) m_Glob + 3082L) = bAllow; }

        public unsafe double GetWaveFileLengthSeconds(string filePath) {
          return Module1.GetDuration(m_Glob, filePath);
        }

        public unsafe void SetUnitSwap([MarshalAs(UnmanagedType.U1)] bool bSwap) {
          Module1.SetSwap(m_Glob, bSwap);
        }

        public unsafe void Activate([MarshalAs(UnmanagedType.U1)] bool bActivate) { *(bool*) ((int) m_Glob + 2665L) = bActivate; }

        public unsafe void SetMuteLED([MarshalAs(UnmanagedType.U1)] bool bLEDOn) { *(bool*) ((int) m_Glob + 2666L) = bLEDOn; }

        /// <summary>
        /// A null mProg stores a null program pointer, which sends control to the else branch below
        /// and disables the key stroker.
        /// </summary>
        public unsafe void SetActiveProgram(MProgram mProg, int nProgram)
        {
          CProgram* cProgramPtr1;
          if (mProg != null)
            cProgramPtr1 = mProg.m_prog;
          else
            cProgramPtr1 = null;
          CGlobal* cGlobalPtr = m_Glob;
          CGlobal* cGlobalPtr1 = (CGlobal*) ((int) cGlobalPtr + 8L);
          Module1.EnterCriticalSection((_RTL_CRITICAL_SECTION*) cGlobalPtr1);
          *(uint*)((int) cGlobalPtr + 4L) = (uint)cProgramPtr1;
          *(int*) ((int) cGlobalPtr + 2660L) = nProgram;
          Module1.LeaveCriticalSection((_RTL_CRITICAL_SECTION*) cGlobalPtr1);
          // The key stroker is enabled only when a program is set and the byte at 3080 written by
          // SetActivated is clear; SetActivated applies the same rule, so whichever of the two
          // runs last decides.
          if (*(int*) ((int) cGlobalPtr + 4L) != 0 && *(byte*) ((int) cGlobalPtr + 3080L) == 0) { *(sbyte*) ((int) cGlobalPtr + 2752L) = 1; }
          else {
            CGlobal* cGlobalPtr2 = (CGlobal*) ((int) cGlobalPtr + 2752L);
            Module1.ResetKeyStroker((CKeyStroker*)cGlobalPtr2);
            *(sbyte*)cGlobalPtr2 = 0;
          }
        }

        /// <summary>
        /// Changes only the number and leaves the program pointer at 4 as it is.
        /// </summary>
        public unsafe void SetProgramNumber(int nProgram) {
          CGlobal* cGlobalPtr = m_Glob;
          CGlobal* cGlobalPtr1 = (CGlobal*) ((int) cGlobalPtr + 8L);
          Module1.EnterCriticalSection((_RTL_CRITICAL_SECTION*) cGlobalPtr1);
          *(int*) ((int) cGlobalPtr + 2660L) = nProgram;
          Module1.LeaveCriticalSection((_RTL_CRITICAL_SECTION*) cGlobalPtr1);
        }

        public unsafe int CheckDevices() { return Module1.CheckDevices(m_Glob); }

        public unsafe uint GetHardwareConfiguration() { return Module1.GetHardwareConfiguration(m_Glob); }

        public unsafe void SetLEDDisplay(int nLEDMode) { *(int*) ((int) m_Glob + 2636L) = nLEDMode; }

        /// <summary>
        /// Reads and clears the counter under the lock, so each accumulated increment is returned
        /// once; a second call with no new input returns 0.
        /// </summary>
        public unsafe int ReadProgramIncrement() {
          CGlobal* cGlobalPtr = m_Glob;
          CGlobal* cGlobalPtr1 = (CGlobal*) ((int) cGlobalPtr + 8L);
          Module1.EnterCriticalSection((_RTL_CRITICAL_SECTION*) cGlobalPtr1);
          int increment = *(int*) ((int) cGlobalPtr + 2644L);
          *(int*) ((int) cGlobalPtr + 2644L) = 0;
          Module1.LeaveCriticalSection((_RTL_CRITICAL_SECTION*) cGlobalPtr1);
          return increment;
        }

        /// <summary>
        /// Uses the same read-and-clear latch as ReadProgramIncrement, on the byte at 2648, so each
        /// press is reported once.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ReadRecordButton() {
          CGlobal* cGlobalPtr = m_Glob;
          CGlobal* cGlobalPtr1 = (CGlobal*) ((int) cGlobalPtr + 8L);
          Module1.EnterCriticalSection((_RTL_CRITICAL_SECTION*) cGlobalPtr1);
          bool pressed = *(byte*) ((int) cGlobalPtr + 2648L) != 0;
          *(sbyte*) ((int) cGlobalPtr + 2648L) = 0;
          Module1.LeaveCriticalSection((_RTL_CRITICAL_SECTION*) cGlobalPtr1);
          return pressed;
        }

        /// <summary>
        /// Same one-shot latch, on the byte at 2649.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ReadMuteButton() {
          CGlobal* cGlobalPtr = m_Glob;
          CGlobal* cGlobalPtr1 = (CGlobal*) ((int) cGlobalPtr + 8L);
          Module1.EnterCriticalSection((_RTL_CRITICAL_SECTION*) cGlobalPtr1);
          bool pressed = *(byte*) ((int) cGlobalPtr + 2649L) != 0;
          *(sbyte*) ((int) cGlobalPtr + 2649L) = 0;
          Module1.LeaveCriticalSection((_RTL_CRITICAL_SECTION*) cGlobalPtr1);
          return pressed;
        }

        /// <summary>
        /// Same one-shot latch, on the byte at 2667, which sits next to the Activate and SetMuteLED
        /// bytes at 2665 and 2666.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool TouchedControls() {
          CGlobal* cGlobalPtr = m_Glob;
          CGlobal* cGlobalPtr1 = (CGlobal*) ((int) cGlobalPtr + 8L);
          Module1.EnterCriticalSection((_RTL_CRITICAL_SECTION*) cGlobalPtr1);
          bool touched = *(byte*) ((int) cGlobalPtr + 2667L) != 0;
          *(sbyte*) ((int) cGlobalPtr + 2667L) = 0;
          Module1.LeaveCriticalSection((_RTL_CRITICAL_SECTION*) cGlobalPtr1);
          return touched;
        }

        /// <summary>
        /// The six disable flags fill bytes 3084 to 3089, but not in method order: volume is 3085,
        /// record 3086, swap 3087, rhythm 3088 and vocal mute 3089.
        /// </summary>
        public unsafe void DisablePlaylist([MarshalAs(UnmanagedType.U1)] bool bDisable) { *(bool*) ((int) m_Glob + 3084L) = bDisable; }

        public unsafe void DisableRhythm([MarshalAs(UnmanagedType.U1)] bool bDisable) { *(bool*) ((int) m_Glob + 3088L) = bDisable; }

        public unsafe void DisableRecord([MarshalAs(UnmanagedType.U1)] bool bDisable) { *(bool*) ((int) m_Glob + 3086L) = bDisable; }

        public unsafe void DisableSwap([MarshalAs(UnmanagedType.U1)] bool bDisable) { *(bool*) ((int) m_Glob + 3087L) = bDisable; }

        public unsafe void DisableVolume([MarshalAs(UnmanagedType.U1)] bool bDisable) { *(bool*) ((int) m_Glob + 3085L) = bDisable; }

        public unsafe void DisableVocalMute([MarshalAs(UnmanagedType.U1)] bool bDisable) { *(bool*) ((int) m_Glob + 3089L) = bDisable; }
        
        /// <summary>
        /// map needs at least 20 entries, otherwise Marshal.Copy throws before the lock is taken.
        /// The values are staged in an 80-byte unmanaged buffer and then copied into the table at
        /// 2672 while the lock is held, so readers never see a half-written map.
        /// </summary>
        public unsafe void SetBeamMap(int[] map) {
          int index = 0;
          IntPtr ptr = Marshal.AllocHGlobal(80);
          Marshal.Copy(map, 0, ptr, 20);
          int* mapPtr = (int*) (void*) ptr;
          CGlobal* cGlobalPtr1 = m_Glob;
          CGlobal* cGlobalPtr2 = (CGlobal*) ((int) cGlobalPtr1 + 8L);
          Module1.EnterCriticalSection((_RTL_CRITICAL_SECTION*) cGlobalPtr2);
          do {
            *(int*) ((int) cGlobalPtr1 + 2672L + index * 4L) = mapPtr[index];
            ++index;
          }
          while (index < 20);
          Module1.LeaveCriticalSection((_RTL_CRITICAL_SECTION*) cGlobalPtr2);
          Marshal.FreeHGlobal(ptr);
        }

        /// <summary>
        /// The table holds 3 units by 9 beams of 12-byte entries starting at 2756, with the code in
        /// the first int of each entry; for unit 1, beam 2 it reads offset 2756 + (1*9+2)*12 =
        /// 2888. The unsigned casts also reject negative indexes, and any out-of-range pair returns
        /// 0.
        /// </summary>
        public unsafe int GetBeamKeystroke(int nUnit, int nBeam) {
          uint code;
          if ((uint) nUnit < 3U && (uint) nBeam < 9U)
            code = (uint) *(int*) ((nUnit * 9 + nBeam) * 12 + (int) m_Glob + 2756L);
          else
            code = 0U;
          return (int)code;
        }

        /// <summary>
        /// Uses the same bounds and layout as GetBeamKeystroke, and silently ignores an
        /// out-of-range pair.
        /// </summary>
        public unsafe void SetBeamKeystroke(int nUnit, int nBeam, int nCode) { if ((uint) nUnit >= 3U || (uint) nBeam >= 9U) return; *(int*) ((nUnit * 9 + nBeam) * 12 + (int) m_Glob + 2756L) = nCode; }

        /// <summary>
        /// The indexes are passed unchecked as unsigned values, so a negative index arrives as a
        /// large number.
        /// </summary>
        public unsafe void SendKeystroke(int nUnit, int nBeam, [MarshalAs(UnmanagedType.U1)] bool bDown)
        {
            Module1.SendBeamKeystroke((CKeyStroker*)((int)m_Glob + 2752L), (uint) nUnit, (uint) nBeam, bDown);
        }

        /// <summary>
        /// Stores the flag, then applies the same rule as SetActiveProgram: with a program set and
        /// the flag false the stroker is enabled; otherwise it is reset and its first byte is
        /// cleared.
        /// </summary>
        public unsafe void SetActivated([MarshalAs(UnmanagedType.U1)] bool bActive) {
          CGlobal* cGlobalPtr = m_Glob;
          *(bool*) ((int) cGlobalPtr + 3080L) = bActive;
          if (*(int*) ((int) cGlobalPtr + 4L) != 0 && !bActive) { *(sbyte*) ((int) cGlobalPtr + 2752L) = 1; }
          else {
            CGlobal* cGlobalPtr1 = (CGlobal*) ((int) cGlobalPtr + 2752L);
            Module1.ResetKeyStroker((CKeyStroker*)cGlobalPtr1);
            *(sbyte*) cGlobalPtr1 = 0;
          }
        }

        public unsafe void SetFactoryEdit([MarshalAs(UnmanagedType.U1)] bool bFactory) { *(bool*) ((int) m_Glob + 3081L) = bFactory; }

        /// <summary>
        /// Releases the native memory on either path; a second call does nothing.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing) {
          ReleaseNative();
        }

        /// <summary>
        /// Finalization is suppressed because ReleaseNative has already run on this path.
        /// </summary>
        public void Dispose() {
          Dispose(true);
          GC.SuppressFinalize(this);
        }
    }
}
