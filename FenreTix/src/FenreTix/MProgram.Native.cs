using System;
using System.Runtime.InteropServices;

namespace FenreTix
{
    /// <summary>
    /// The part of MProgram that makes and frees the native program and the members the player
    /// calls beside those in MProgram.cs.
    /// </summary>
    public partial class MProgram
    {
        /// <summary>
        /// Makes the native program in the engine's arena, with its lock at 3220, swapping enabled
        /// and a tempo range of one half.
        /// </summary>
        public unsafe MProgram()
        {
          CProgram* cProgramPtr = (CProgram*) Module1.@new(4736U);
          Module1.InitializeCriticalSection((_RTL_CRITICAL_SECTION*) ((int) cProgramPtr + 3220L));
          *(bool*) ((int) cProgramPtr + 24L) = true;
          *(float*) ((int) cProgramPtr + 2668L) = 0.5f;
          m_prog = cProgramPtr;
        }

        ~MProgram() { Dispose(false); }

        /// <summary>
        /// Uninstalls the program and frees what it owns: its video and freestyle media, audio
        /// engine, beams, sections, collections, notes, an open recording and the program itself.
        /// </summary>
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
          CProgram* cProgramPtr = m_prog;
          if (cProgramPtr == null) return;
          m_prog = null;
          Module1.UninstallProgram(cProgramPtr);
          Module1.DeactivateVideo(cProgramPtr);
          Module1.RemoveFreestyleMedia(cProgramPtr);
          CAudio* audio = Module1.GetProgramAudio(cProgramPtr);
          if (audio != null) Module1.ReleaseAudioRef(audio);
          CBeam* beam;
          while ((beam = Module1.PopBeam(Module1.GetProgramBeams(cProgramPtr))) != null) {
            Module1.ClearBeam(beam);
            Module1.delete(beam);
          }
          Module1.FreeSectionList(Module1.GetSectionList(cProgramPtr));
          Module1.ClearCollections(Module1.GetCollectionList(cProgramPtr));
          Module1.SetNotes(cProgramPtr, null);
          Module1.CloseWaveFile(cProgramPtr);
          Module1.DeleteCriticalSection((_RTL_CRITICAL_SECTION*) ((int) cProgramPtr + 3220L));
          Module1.delete(cProgramPtr);
        }

        /// <summary>
        /// Writes the master volume read back by GetMasterVolume and hands it to the performance.
        /// </summary>
        public unsafe void SetMasterVolume(int nVolume)
        {
          *(int*) ((int) m_prog + 2684L) = nVolume;
          DirectMusicPerformance performance = Module1.ProgramPerformance(m_prog);
          if (performance != null) performance.MasterVolume = nVolume;
        }

        /// <summary>
        /// The name of the beam at the position that runs now, else of the first beam there; empty
        /// when no beam answers to it.
        /// </summary>
        public unsafe string GetRunningBeamName(int nUnit, int nBeam)
        {
          CBeam* cBeam = Module1.GetBeam(m_prog, (uint) nUnit, (uint) nBeam, 0U);
          for (uint index = 0U; ; ++index) {
            CBeam* candidate = Module1.GetBeam(m_prog, (uint) nUnit, (uint) nBeam, index);
            if (candidate == null) break;
            if (Module1.IsBeamActive(candidate)) { cBeam = candidate; break; }
          }
          if (cBeam != null) return new string(Module1.GetBeamName(cBeam));
          return string.Empty;
        }

        public unsafe string GetBeamDescription(int nUnit, int nBeam)
        {
          CBeam* cBeam = Module1.GetBeam(m_prog, (uint) nUnit, (uint) nBeam, 0U);
          if (cBeam != null) return new string(Module1.GetBeamTitle(cBeam));
          return string.Empty;
        }

        /// <summary>
        /// "m:ss / m:ss": how far the current section has played, and its length, at the tempo the
        /// song plays; empty while no section runs.
        /// </summary>
        public unsafe string GetCurrentSectionTime()
        {
          CSection* section = Module1.GetProgramSection(m_prog);
          DirectMusicPerformance performance = Module1.ProgramPerformance(m_prog);
          if (*(byte*) ((int) m_prog + 1160L) == 0 || section == null || performance == null) return string.Empty;
          double secondsPerTick = 60.0 / (performance.Tempo * DirectMusicPerformance.PPQ);
          int elapsed = Math.Max(0, Module1.MusicTime(m_prog) - *(int*) ((int) m_prog + 1144L));
          return FormatTime(elapsed * secondsPerTick) + " / " + FormatTime(Module1.GetSectionLength(section) * secondsPerTick);
        }

        static string FormatTime(double seconds)
        {
          int whole = (int) seconds;
          return (whole / 60).ToString() + ":" + (whole % 60).ToString("00");
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool HasComposerNotes()
        {
          sbyte* notes = Module1.GetNotes(m_prog);
          return notes != null && *notes != 0;
        }

        /// <summary>
        /// Stops the song and every beam now.
        /// </summary>
        public unsafe void StopPerformance() { Module1.StopSong(m_prog, 0); }

        /// <summary>
        /// Starts recording what the song plays to a new record file.
        /// </summary>
        public unsafe void StartRecording() { Module1.StartRecording(m_prog); }

        /// <summary>
        /// Shows the song's video in a window of the player at the window's size.
        /// </summary>
        public unsafe void SetVideoOwner(uint hWnd, int nWidth, int nHeight)
        {
          DirectShowVideo video = Module1.ProgramVideo(m_prog);
          if (video == null) return;
          video.Owner = hWnd;
          video.SetWindowPosition(0, 0, nWidth, nHeight);
        }

        public unsafe void ResizeVideo(int nWidth, int nHeight)
        {
          Module1.ProgramVideo(m_prog)?.SetWindowPosition(0, 0, nWidth, nHeight);
        }

        public unsafe uint RemoveFreestyleMedia() { return Module1.RemoveFreestyleMedia(m_prog); }
    }
}
