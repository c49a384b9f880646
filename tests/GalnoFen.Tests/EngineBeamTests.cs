/*
 * Drives one MProgram playing a small band song through the beam calls the player uses: beams
 * turned on and off, the swap and rhythm beams, the mute toggle, tempo, and positions outside the
 * layout. Each test builds the song with PlayBand, makes it the active program of a fresh MGlobal,
 * and disposes it at the end. The sleeps give the engine time to start or stop a sound before its
 * state is checked.
 */
using System.Threading;
using FenreTix;
using Xunit;

namespace GalnoFen.Tests
{
    public class EngineBeamTests
    {
        /// <summary>
        /// Two input sources. The two-source test shows that a beam keeps sounding while either
        /// source still holds it.
        /// </summary>
        const int Mouse = 1, Key = 2;

        static MProgram PlayBand(MGlobal global)
        {
            // The second and third arguments are the unit and position a beam sits at, as
            // GetBeamName(1, 2) returning "Bass" shows. Swap is at position 4 and Rhythm at
            // position 5.
            string beams = TestSong.Beam("Drums", 0, 0, 2) + TestSong.Beam("Bass", 1, 2, 2) +
                TestSong.Beam("Swap", 0, 4, 7) + TestSong.Beam("Rhythm", 0, 5, 1, type: 1) + TestSong.Beam("Vocals", 1, 6, 1);
            // At 120 BPM, section A shows "0:04" on the section clock.
            string hb = TestSong.Write(TestSong.NewFolder(), "Band", "Name=\"Band\" NominalBPM=\"120\"",
                "<Sections><Section Name=\"A\" Length=\"6144\"/></Sections><Beams>" + beams + "</Beams>");
            MProgram program = TestSong.Play(hb);
            // The song is made active here so that the MGlobal-level ChangeBeam in the first test
            // acts on it.
            global.SetActiveProgram(program, 1);
            return program;
        }

        [Fact]
        public void ABeamTurnedOnPlaysAndTurnedOffStops()
        {
            var global = new MGlobal();
            MProgram program = PlayBand(global);
            global.ChangeBeam(Mouse, 0, 0, true);
            Assert.True(program.BeamPlaying(0, 0));
            Thread.Sleep(700);
            Assert.True(program.IsBeamPlaying(0, 0));
            global.ChangeBeam(Mouse, 0, 0, false);
            Thread.Sleep(300);
            Assert.False(program.BeamPlaying(0, 0));
            program.Dispose();
        }

        [Fact]
        public void SwapBeamRotatesTheUnitsAndRhythmBeamToggles()
        {
            var global = new MGlobal();
            MProgram program = PlayBand(global);
            // One click (on, then off) of the swap beam at position 4 leaves the units swapped.
            // SetSwappedBeams(0) then undoes the swap so the rhythm check starts unswapped.
            program.BeamOn(Mouse, 0, 4);
            program.BeamOff(Mouse, 0, 4);
            Assert.Equal(1, program.AreBeamsSwapped());
            program.SetSwappedBeams(0);
            // The rhythm beam toggles. A first click starts it and it keeps playing after release.
            // A second click stops it, unlike the Drums beam, which stops when it is released.
            program.BeamOn(Mouse, 0, 5);
            program.BeamOff(Mouse, 0, 5);
            Thread.Sleep(1500);
            Assert.True(program.BeamPlaying(0, 5));
            program.BeamOn(Mouse, 0, 5);
            program.BeamOff(Mouse, 0, 5);
            Thread.Sleep(100);
            Assert.False(program.BeamPlaying(0, 5));
            program.Dispose();
        }

        [Fact]
        public void MuteBeamTogglesOnEachClick()
        {
            var global = new MGlobal();
            MProgram program = PlayBand(global);
            // MuteBeamOn returns the new state: true after the first click, false after the
            // second.
            Assert.True(program.HasMuteToggle());
            Assert.True(program.MuteBeamOn(Mouse));
            program.MuteBeamOff(Mouse);
            Assert.False(program.MuteBeamOn(Mouse));
            program.MuteBeamOff(Mouse);
            program.Dispose();
        }

        [Fact]
        public void SwapBeamsRotatesWhichUnitABeamIsReadAt()
        {
            var global = new MGlobal();
            MProgram program = PlayBand(global);
            Assert.Equal("Bass", program.GetBeamName(1, 2));
            // After SwapBeams(true), Bass moves from unit 1 to unit 0 and Drums moves from unit 0
            // to unit 2, which rotates the three units.
            program.SwapBeams(true);
            Assert.Equal("Bass", program.GetBeamName(0, 2));
            Assert.Equal("Drums", program.GetBeamName(2, 0));
            program.Dispose();
        }

        [Fact]
        public void TempoChangeRetimesTheClock()
        {
            var global = new MGlobal();
            MProgram program = PlayBand(global);
            Assert.Equal("0:00 / 0:04", program.GetCurrentSectionTime());
            // SetMasterTempo takes a relative value: 1 gives 180 BPM. The same 4-second section
            // then lasts 4 × 120 / 180 ≈ 2.7 s, which the clock shows as 0:02. Setting the nominal
            // 120 BPM reads back as a tempo of 0.
            program.SetMasterTempo(1f);
            Assert.Equal(180f, program.GetTempoBPM(), 3);
            Assert.Equal("0:00 / 0:02", program.GetCurrentSectionTime());
            program.SetTempoBPM(120f);
            Assert.Equal(0f, program.GetTempo(), 3);
            program.Dispose();
        }

        [Fact]
        public void ABeamHeldByTwoSourcesStopsOnlyWhenBothRelease()
        {
            var global = new MGlobal();
            MProgram program = PlayBand(global);
            // BeamOn returns true only for the first source to take a beam. BeamOff returns true
            // only for the last source to let it go.
            Assert.True(program.BeamOn(Mouse, 0, 0));
            Assert.False(program.BeamOn(Key, 0, 0));
            Assert.False(program.BeamOff(Mouse, 0, 0));
            Thread.Sleep(100);
            Assert.True(program.BeamPlaying(0, 0));
            Assert.True(program.BeamOff(Key, 0, 0));
            Thread.Sleep(300);
            Assert.False(program.BeamPlaying(0, 0));
            program.Dispose();
        }

        [Fact]
        public void BeamPositionsOutsideTheLayoutAreRefused()
        {
            var global = new MGlobal();
            MProgram program = PlayBand(global);
            // Position 7, unit 3 and unit −1 lie outside the layout, so each call returns false.
            Assert.False(program.BeamOn(Mouse, 0, 7));
            Assert.False(program.BeamOn(Mouse, 3, 0));
            Assert.False(program.BeamOff(Mouse, -1, 0));
            program.Dispose();
        }
    }
}
