/*
 * Checks how the engine plays a song's sections, ends a song in jukebox mode, keeps a one-shot
 * beam sounding, and refuses malformed song files. Each song is written to a fresh folder with
 * TestSong and played or loaded through MProgram.
 */
using System.IO;
using System.Threading;
using FenreTix;
using Xunit;

namespace GalnoFen.Tests
{
    public class EngineSongTests
    {
        [Fact]
        public void MeasuresArePlayedInTheSectionsTheirOffsetsPlaceThem()
        {
            var global = new MGlobal();
            // At 120 BPM, section A (6144) lasts 0:04 and section B (3072) lasts 0:02, so length
            // maps to time in proportion.
            string hb = TestSong.Write(TestSong.NewFolder(), "Sections", "Name=\"Sections\" NominalBPM=\"120\"",
                "<Sections><Section Name=\"A\" Length=\"6144\"/><Section Name=\"B\" Length=\"3072\"/></Sections>");
            MProgram program = TestSong.Play(hb);
            Assert.True(program.IsPlaying());
            Assert.EndsWith("/ 0:04", program.GetCurrentSectionTime());
            program.PauseSong(true);
            Assert.False(program.IsPlaying());
            // ContinueSong(2) picks section B from its start. ContinueSong(1) picks section A,
            // where the clock then shows 0:02 of 0:04.
            Assert.True(program.ContinueSong(2));
            Assert.Equal("0:00 / 0:02", program.GetCurrentSectionTime());
            program.PauseSong(true);
            program.ContinueSong(1);
            Assert.Equal("0:02 / 0:04", program.GetCurrentSectionTime());
            Assert.Equal(1, program.PauseSong(true));
            program.Dispose();
        }

        [Fact]
        public void InJukeboxModeTheSongIsOverAtTheEndOfItsLastSection()
        {
            var global = new MGlobal();
            // At 240 BPM, a 3072 section lasts about one second (two seconds at 120, halved), so
            // 1.6 s of sleep passes its end.
            string hb = TestSong.Write(TestSong.NewFolder(), "Short", "Name=\"Short\" NominalBPM=\"240\"",
                "<Sections><Section Name=\"A\" Length=\"3072\"/></Sections>");
            MProgram program = TestSong.Play(hb);
            program.EnableJukeboxMode(true);
            Assert.False(program.JukeboxSongOver());
            Thread.Sleep(1600);
            Assert.True(program.JukeboxSongOver());
            Assert.False(program.IsPlaying());
            program.Dispose();
        }

        [Fact]
        public void SegmentWithEndTimeOnePlaysAsLongAsItsWav()
        {
            var global = new MGlobal();
            string hb = TestSong.Write(TestSong.NewFolder(), "Once", "Name=\"Once\" NominalBPM=\"120\"",
                "<Beams>" + TestSong.Beam("Hit", 0, 0, 0) + "</Beams>");
            // The Hit beam keeps sounding after release. It is still playing at 0.9 s and has
            // stopped by 2.1 s.
            MProgram program = TestSong.Play(hb);
            Assert.True(program.BeamOn(1, 0, 0));
            program.BeamOff(1, 0, 0);
            Thread.Sleep(900);
            Assert.True(program.IsBeamPlaying(0, 0));
            Thread.Sleep(1200);
            Assert.False(program.BeamPlaying(0, 0));
            program.Dispose();
        }

        [Fact]
        public void SongsWithoutANameOrWithABeamOutsideTheUnitsAreRefused()
        {
            var global = new MGlobal();
            string library = TestSong.NewFolder();
            // One file has a GUID but no Name. The other has a beam at unit 3, past the units 0–2
            // a layout takes. Load returns false for both.
            string unnamed = TestSong.Write(library, "Unnamed", "GUID=\"x\"", "");
            string outside = TestSong.Write(library, "Outside", "Name=\"Outside\"", "<Beams>" + TestSong.Beam("Far", 3, 0, 2) + "</Beams>");
            Assert.False(new MProgram().Load(unnamed, "Unnamed.hb"));
            Assert.False(new MProgram().Load(outside, "Outside.hb"));
        }
    }
}
