/*
 * Checks the engine's recording and freestyle-media calls on songs written by TestSong. The
 * recording test calls DoRecord every 50 ms for about a second, then reads the header of the WAV
 * it leaves. The freestyle test imports, loads and removes media in a fresh library folder.
 */
using System.IO;
using System.Threading;
using FenreTix;
using Xunit;

namespace GalnoFen.Tests
{
    public class EngineMediaTests
    {
        [Fact]
        public void RecordingFedForASecondLeavesAWavOfThatLength()
        {
            var global = new MGlobal();
            MProgram program = TestSong.Play(TestSong.Write(TestSong.NewFolder(), "Rec", "Name=\"Rec\"", ""));
            // The record state is 1 before recording and after stopping, and 2 while recording.
            Assert.Equal(1u, program.GetRecordState());
            var fed = System.Diagnostics.Stopwatch.StartNew();
            program.StartRecording();
            Assert.Equal(2u, program.GetRecordState());
            for (int tick = 0; tick < 20; tick++)
            {
                Thread.Sleep(50);
                program.DoRecord();
            }
            program.StopRecording();
            fed.Stop();
            Assert.Equal(1u, program.GetRecordState());
            string file = program.GetRecordFileName();
            // The stopwatch spans the whole feed, so the file may be up to a quarter second
            // shorter than the time fed but not longer.
            Assert.InRange(global.GetWaveFileLengthSeconds(file), fed.Elapsed.TotalSeconds - 0.25, fed.Elapsed.TotalSeconds);
            byte[] wav = File.ReadAllBytes(file);
            // In a RIFF WAV header, bytes 4, 22 and 24 hold the chunk size (file length minus 8),
            // the channel count and the sample rate. Here that is stereo at 44100 Hz.
            Assert.Equal(wav.Length - 8, System.BitConverter.ToInt32(wav, 4));
            Assert.Equal(44100, System.BitConverter.ToInt32(wav, 24));
            Assert.Equal(2, System.BitConverter.ToInt16(wav, 22));
            program.Dispose();
        }

        [Fact]
        public void FreestyleMediaIsImportedAndRemovedAndAMissingOrNonMediaFileRefused()
        {
            var global = new MGlobal();
            string library = TestSong.NewFolder();
            MProgram program = TestSong.Play(TestSong.Write(library, "Free", "Name=\"Free\" Freestyle=\"1\"", ""));
            Assert.True(program.IsFreestyle());
            // Nothing has been imported yet, so loading fails.
            Assert.False(program.LoadFreestyleMedia());
            string clip = Path.Combine(library, "clip.avi");
            File.WriteAllText(clip, "video");
            Assert.False(program.ImportFreestyleMedia(clip + ".missing", "clip"));
            string notMedia = Path.Combine(library, "notes.wav");
            File.WriteAllText(notMedia, "not media");
            Assert.False(program.ImportFreestyleMedia(notMedia, "notes"));
            // A WAV in the song's folder is accepted, while notes.wav, a text file with a .wav
            // name, was refused above.
            Assert.True(program.ImportFreestyleMedia(Path.Combine(library, "Free", "loop.wav"), "loop"));
            Assert.True(program.ImportFreestyleMedia(clip, "clip"));
            Assert.True(program.HasFreestyleVideo());
            Assert.True(program.LoadFreestyleMedia());
            // RemoveFreestyleMedia returns 0 here and leaves no video and nothing to load.
            Assert.Equal(0u, program.RemoveFreestyleMedia());
            Assert.False(program.HasFreestyleVideo());
            Assert.False(program.LoadFreestyleMedia());
            program.Dispose();
        }
    }
}
