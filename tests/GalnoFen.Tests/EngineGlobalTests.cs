/*
 * Calls the engine's global object the way the main window does: it reads the beam-unit layout,
 * sets each disable and allow flag, and reads back the flood, error and device counts. It also
 * creates and disposes one global after another, well beyond what the engine's memory holds at
 * once. Finally it measures a hand-built wave file, a text file and a missing path.
 */
using System;
using System.IO;
using FenreTix;
using Xunit;

namespace GalnoFen.Tests
{
    public class EngineGlobalTests
    {
        [Fact]
        public void MainWindowSetupReportsTheBeamUnitLayout()
        {
            // As the main window's constructor and option loading use it.
            var global = new MGlobal();
            // The engine reports 3 beam units of 6 beams each.
            Assert.Equal(3, global.BeamUnits());
            Assert.Equal(6, global.BeamsPerUnit());
            Assert.False(global.IsXP());
            global.DisablePlaylist(true);
            global.DisableVolume(false);
            global.DisableRecord(true);
            global.DisableSwap(false);
            global.DisableRhythm(true);
            global.DisableVocalMute(false);
            global.AllowSwapNHold(true);
            global.SetActiveProgram(null, 0);
            // The beam map passed here is an all-zero array of 20 entries.
            global.SetBeamMap(new int[20]);
            Assert.Equal(0u, global.BeamFlooded());
            Assert.Equal(0u, global.BeamError());
            Assert.Equal(0, global.CheckDevices());
            global.Close();
        }

        [Fact]
        public void DisposedGlobalGivesItsMemoryBack()
        {
            // More globals than the engine's memory holds at once, each disposed before the next.
            for (int i = 0; i < 100000; i++)
                new MGlobal().Dispose();
        }

        [Fact]
        public void WaveFileLengthIsReadFromItsHeader()
        {
            var global = new MGlobal();
            string wav = Path.GetTempFileName();
            string notWav = Path.GetTempFileName();
            try
            {
                // 2.5 s of 22050 Hz 16-bit mono, with an extra chunk before the data.
                using (var w = new BinaryWriter(File.Create(wav)))
                {
                    // 22050 samples per second × 2 bytes × 2.5 s = 110250 data bytes, written as
                    // 5/2 to keep the arithmetic in integers.
                    int dataBytes = 22050 * 2 * 5 / 2;
                    // The size after the first header counts 4 bytes of form type, 24 for the
                    // format chunk (8 of header and 16 of body), 12 for the extra chunk (8 of
                    // header and 4 of body), 8 for the data header, and then the data.
                    w.Write(0x46464952); w.Write(4 + 24 + 12 + 8 + dataBytes); w.Write(0x45564157);
                    w.Write(0x20746d66); w.Write(16); w.Write((short)1); w.Write((short)1);
                    // The byte rate of 44100 is 22050 × 2, and the block align of 2 matches 16-bit
                    // mono.
                    w.Write(22050); w.Write(44100); w.Write((short)2); w.Write((short)16);
                    w.Write(0x5453494c); w.Write(4); w.Write(0);
                    w.Write(0x61746164); w.Write(dataBytes); w.Write(new byte[dataBytes]);
                }
                File.WriteAllText(notWav, "this is not a wave file");
                // The length comes from the header: 110250 data bytes / 44100 bytes per second =
                // 2.5, checked to 6 decimal places. The extra chunk must be skipped to reach the
                // data.
                Assert.Equal(2.5, global.GetWaveFileLengthSeconds(wav), 6);
                // A file that is not a wave file, and a path that does not exist, both give 0
                // instead of an exception.
                Assert.Equal(0.0, global.GetWaveFileLengthSeconds(notWav));
                Assert.Equal(0.0, global.GetWaveFileLengthSeconds(wav + ".missing"));
            }
            finally
            {
                File.Delete(wav);
                File.Delete(notWav);
            }
        }
    }
}
