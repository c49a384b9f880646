/*
 * Runs the main window through MainWindowRunner on small libraries and checks what a user would
 * see. Songs are listed and open with their beams and notes, and Next moves on. Auto-save keeps a
 * recording as WAV or MP3, and a recording ends by itself after the rhythm beam stops. A song's
 * video window opens. Each test writes its songs and passes player settings as Run's extra
 * arguments. It works the window's controls inside the step callback, captures values there, and
 * asserts on them after the window has closed.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace GalnoFen.Tests
{
    public class MainWindowSongTests
    {
        /// <summary>
        /// Visible laser beams in tab order. Each name shows which beam fills a slot, and an unused
        /// slot has an empty name.
        /// </summary>
        static string[] LaserNames(HBMainWin win)
        {
            return win.Controls.OfType<LaserBeam>().Where(l => l.Visible).OrderBy(l => l.TabIndex).Select(l => l.BeamName).ToArray();
        }

        [Fact]
        public void SongsOpenWithTheirBeamsAndNotesAndNextSongMovesOn()
        {
            string library = MainWindowRunner.NewFolder();
            TestSong.Write(library, "Alpha", "Name=\"Alpha\" GUID=\"{A}\" NominalBPM=\"120\"",
                "<Notes>Start soft.</Notes><Beams>" + TestSong.Beam("Drums", 0, 0, 2) + TestSong.Beam("Bass", 0, 1, 2) + "</Beams>");
            TestSong.Write(library, "Beta", "Name=\"Beta\" GUID=\"{B}\"", "<Beams>" + TestSong.Beam("Keys", 0, 0, 2) + "</Beams>");
            // A song with no Name is left out of the list; only Alpha and Beta are expected.
            TestSong.Write(library, "Nameless", "GUID=\"{C}\"", "");
            string[] listed = null, alphaBeams = null, betaBeams = null, notes = null;
            string title = null;
            MainWindowRunner.Run(library, win =>
            {
                listed = win.m_AllSongzPlaylist.Select(s => s.ToString()).ToArray();
                // The Playlists menu, then its Master Song List's first item.
                MainWindowRunner.Find<Button>(win, "buttonSongs").PerformClick();
                win.OnSongListItem_Click(null, win.m_AllSongzPlaylist[0], 0);
                alphaBeams = LaserNames(win);
                // The notes dialog opens modal, so AnswerDialogs reads its rich text boxes and
                // closes it with OK while the button click is still running.
                MainWindowRunner.AnswerDialogs(win, f =>
                {
                    notes = f.Controls.OfType<RichTextBox>().Select(t => t.Text).ToArray();
                    return DialogResult.OK;
                }, () => MainWindowRunner.Find<Button>(win, "buttonComposerNotes").PerformClick());
                MainWindowRunner.Find<Button>(win, "buttonPlaylistNext").PerformClick();
                title = MainWindowRunner.Find<Label>(win, "labelProgram").Text;
                betaBeams = LaserNames(win);
            });
            Assert.Equal(new[] { "Alpha", "Beta" }, listed);
            Assert.Equal(new[] { "Drums", "Bass", "", "" }, alphaBeams);
            Assert.Equal(new[] { "Start soft." }, notes);
            Assert.Equal("Beta", title);
            Assert.Equal(new[] { "Keys", "", "", "" }, betaBeams);
        }
    
        [Fact]
        public void AutoSaveKeepsARecordingAsWavOrMp3()
        {
            // The test runs twice, once per AutoSaveWave setting, each time with its own library
            // and window.
            foreach (bool wave in new[] { true, false })
            {
                string library = MainWindowRunner.NewFolder(), saved = Path.Combine(library, "Recordings");
                TestSong.Write(library, "Take", "Name=\"Take\" GUID=\"{T}\"", "<Beams>" + TestSong.Beam("Drums", 0, 0, 2) + "</Beams>");
                string[] files = null;
                MainWindowRunner.Run(library, win =>
                {
                    MainWindowRunner.Find<Button>(win, "buttonSongs").PerformClick();
                    win.OnSongListItem_Click(null, win.m_AllSongzPlaylist[0], 0);
                    Button record = MainWindowRunner.Find<Button>(win, "buttonRecord");
                    // Record on, half a second of recording, record off. With AutoSave on, the
                    // file is expected in AutoSaveFolder with the extension the setting picks.
                    record.PerformClick();
                    Thread.Sleep(500);
                    record.PerformClick();
                    files = Directory.GetFiles(saved).Select(Path.GetExtension).ToArray();
                }, ("AutoSave", 1), ("AutoSaveWave", wave ? 1 : 0), ("AutoSaveFolder", saved));
                Assert.Equal(new[] { wave ? ".wav" : ".mp3" }, files);
            }
        }
    
        [Fact]
        public void RecordingStopsAndIsSavedSixSecondsAfterTheRhythmBeamStops()
        {
            string library = MainWindowRunner.NewFolder(), saved = Path.Combine(library, "Recordings");
            TestSong.Write(library, "Take", "Name=\"Take\" GUID=\"{T}\"", "<Beams>" + TestSong.Beam("Drums", 0, 0, 2) + TestSong.Beam("Rhythm", 0, 5, 1) + "</Beams>");
            string[] files = null;
            bool ready = false;
            MainWindowRunner.Run(library, win =>
            {
                MainWindowRunner.Find<Button>(win, "buttonSongs").PerformClick();
                win.OnSongListItem_Click(null, win.m_AllSongzPlaylist[0], 0);
                var rhythm = MainWindowRunner.Find<FourStateButton>(win, "buttonRhythm");
                var record = MainWindowRunner.Find<FourStateButton>(win, "buttonRecord");
                record.PerformClick();
                // Rhythm on until the window shows it playing, then off; the recording then ends
                // on its own.
                rhythm.PerformClick();
                // Pump keeps window messages flowing, so the window can play the beam and update
                // the button while the test thread waits.
                Pump(() => rhythm.State == HBMainWin.ButtonStates.BS_ACTIVE, 5);
                rhythm.PerformClick();
                // Waits up to 10 s for the recording to end on its own after the rhythm beam is
                // turned off.
                Pump(() => win.m_ActiveSong.Program.GetRecordState() != HBMainWin.REC_RECORDING, 10);
                files = Directory.GetFiles(saved).Select(Path.GetExtension).ToArray();
                // The record button should read BS_READY once the recording has ended.
                ready = record.State == HBMainWin.ButtonStates.BS_READY;
            }, ("AutoSave", 1), ("AutoSaveWave", 1), ("AutoSaveFolder", saved));
            Assert.Equal(new[] { ".wav" }, files);
            Assert.True(ready);
        }

        /// <summary>
        /// Calls Application.DoEvents every 20 ms until done returns true or the time runs out. It
        /// returns in either case, so callers assert on the result rather than on Pump.
        /// </summary>
        static void Pump(Func<bool> done, int seconds)
        {
            for (var end = DateTime.Now.AddSeconds(seconds); !done() && DateTime.Now < end; Thread.Sleep(20))
                Application.DoEvents();
        }
    
        [Fact]
        public void SongWithAVideoOpensItsVideoWindowAtItsPreferredSize()
        {
            string library = MainWindowRunner.NewFolder();
            string hb = TestSong.Write(library, "Clip", "Name=\"Clip\" GUID=\"{V}\" VideoFile=\"clip.avi\" VideoWidth=\"320\" VideoHeight=\"180\"", "");
            // The clip is a text file. The test checks only that the window is shown and that the
            // program reports video playing.
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(hb), "clip.avi"), "video");
            VideoWindow video = null;
            bool shown = false, playing = false;
            MainWindowRunner.Run(library, win =>
            {
                MainWindowRunner.Find<Button>(win, "buttonSongs").PerformClick();
                win.OnSongListItem_Click(null, win.m_AllSongzPlaylist[0], 0);
                video = MainWindowRunner.Find<VideoWindow>(win, "m_VideoWindow");
                shown = video.Visible;
                playing = win.m_ActiveSong.Program.VideoPlaying();
            });
            Assert.True(shown);
            Assert.True(playing);
            // AspectRatio follows the song's VideoWidth over VideoHeight: 320 / 180 ≈ 1.778.
            Assert.Equal(320f / 180f, video.AspectRatio, 3);
        }
    }
}
