/*
 * Drives the main window's dialogs the way a user would and checks what they leave on disk, in the
 * registry and in the reloaded library. Each test builds a fresh library folder, opens the window
 * through MainWindowRunner.Run, and opens a dialog inside AnswerDialogs. AnswerDialogs hands the
 * open form to a callback that works its controls and returns the dialog result. Protected mouse
 * handlers, private fields and private click handlers are reached by reflection. Results are
 * copied into locals inside the run, and the asserts only follow once the window has closed.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace GalnoFen.Tests
{
    /// <summary>
    /// Custom Layout, Manage Playlists and Options as the main window opens them.
    /// </summary>
    public class DialogTests
    {
        /// <summary>
        /// Calls the protected OnMouseDown, OnMouseMove or OnMouseUp of the control directly with a
        /// single left-button click at (x, 5) in the control's own coordinates, so no real mouse
        /// input is needed.
        /// </summary>
        static void Mouse(Control c, string what, int x = 5)
        {
            typeof(Control).GetMethod("OnMouse" + what, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0) });
        }

        /// <summary>
        /// The Manage Playlists menu item is a private field of the main window, so it is read by
        /// reflection and clicked.
        /// </summary>
        static void OpenPlaylistManager(HBMainWin win)
        {
            ((ToolStripMenuItem)typeof(HBMainWin).GetField("menuPlaylistManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(win)).PerformClick();
        }

        static void Library(string library)
        {
            // Alpha gets two beams, Drums and Bass, and Beta gets none, so the layout tests have a
            // beam to move and the playlist tests have a second song at index 1.
            TestSong.Write(library, "Alpha", "Name=\"Alpha\" GUID=\"{A}\"", "<Beams>" + TestSong.Beam("Drums", 0, 0, 2) + TestSong.Beam("Bass", 0, 1, 2) + "</Beams>");
            TestSong.Write(library, "Beta", "Name=\"Beta\" GUID=\"{B}\"", "");
        }

        [Fact]
        public void PresetSavedInCustomLayoutIsReadBackByTheLibraryAndApplied()
        {
            string library = MainWindowRunner.NewFolder();
            Library(library);
            bool saved = false, custom = false;
            string[] lasers = null;
            MainWindowRunner.Run(library, win =>
            {
                MainWindowRunner.Find<Button>(win, "buttonSongs").PerformClick();
                // Songs must be shown before Alpha, the first entry of the all-songs list, is
                // selected, because the Custom Layout and Publish dialogs act on the active song.
                win.OnSongListItem_Click(null, win.m_AllSongzPlaylist[0], 0);
                // Drag Bass from the default layout onto the first custom slot, then Save.
                MainWindowRunner.AnswerDialogs(win, f =>
                {
                    var from = MainWindowRunner.Find<GrabButton>(f, "gbDefault12");
                    Mouse(from, "Down");
                    Mouse(from, "Move");
                    // The release event carries only the source button's local point (5, 5), so
                    // the screen cursor is moved over gbCustom11 before the release to say where
                    // the drop lands.
                    Cursor.Position = MainWindowRunner.Find<GrabButton>(f, "gbCustom11").PointToScreen(new Point(5, 5));
                    Mouse(from, "Up");
                    return DialogResult.OK;
                }, () => MainWindowRunner.Find<Button>(win, "buttonCustomLayout").PerformClick());
                // The preset file must already exist once the dialog returns OK, before anything
                // reloads.
                saved = File.Exists(Path.Combine(library, "Alpha", "Alpha.hpr"));
                // The library is read again so that HasCustomLayout reflects the preset read back
                // from disk, not the state held in memory.
                win.ReloadLibraries();
                custom = win.m_AllSongzPlaylist[0].HasCustomLayout();
                // Selecting Alpha again applies the reloaded layout to the lasers on the main
                // window, which are then read in TabIndex order.
                win.OnSongListItem_Click(null, win.m_AllSongzPlaylist[0], 0);
                lasers = win.Controls.OfType<LaserBeam>().Where(l => l.Visible).OrderBy(l => l.TabIndex).Select(l => l.BeamName).ToArray();
            }, ("LastSongGUID", ""), ("LastSongName", ""), ("LastPlaylist", ""), ("LastPlaylistIndex", -1));
            Assert.True(saved);
            Assert.True(custom);
            // Bass stays in its default place and also fills the custom slot it was dropped on,
            // while the other visible slots are empty.
            Assert.Equal(new[] { "Bass", "Bass", "", "" }, lasers);
        }

        [Fact]
        public void CustomLayoutVolumeStopsAtTheSliderEndAndResetCanBeUndone()
        {
            string library = MainWindowRunner.NewFolder();
            Library(library);
            // The starting values differ from the expected (-2000, 0, 0), so a step that never
            // records its volume fails the assert.
            int dragged = 0, reset = 1, undone = 1;
            MainWindowRunner.Run(library, win =>
            {
                MainWindowRunner.Find<Button>(win, "buttonSongs").PerformClick();
                win.OnSongListItem_Click(null, win.m_AllSongzPlaylist[0], 0);
                MainWindowRunner.AnswerDialogs(win, f =>
                {
                    // The master volume knob dragged far past its left end and a beam's knob
                    // moved, Reset, the master knob dragged again, then Undo back to the reset
                    // state.
                    var slider = MainWindowRunner.Find<HBSlider>(f, "sliderVolume");
                    Drag(slider, -1000);
                    dragged = win.m_ActiveSong.Program.GetVolume();
                    Drag(MainWindowRunner.Find<HBSlider>(f, "hbSlider11"), -20);
                    MainWindowRunner.Find<Button>(f, "buttonReset").PerformClick();
                    reset = win.m_ActiveSong.Program.GetVolume();
                    Drag(slider, -20);
                    MainWindowRunner.Find<Button>(f, "buttonUndo").PerformClick();
                    undone = win.m_ActiveSong.Program.GetVolume();
                    return DialogResult.Cancel;
                }, () => MainWindowRunner.Find<Button>(win, "buttonCustomLayout").PerformClick());
            });
            // -2000 is where the master knob stops after being dragged 1000 pixels left. Reset
            // brings the volume back to 0, and Undo after the later drag returns to that reset
            // value of 0, not to -2000.
            Assert.Equal((-2000, 0, 0), (dragged, reset, undone));
        }

        static void Drag(HBSlider slider, int dx)
        {
            // The slider is repainted before its private nKnobX field is read, so the press uses
            // the knob's current drawn position.
            slider.Refresh();
            // The press lands two pixels right of the knob's recorded x. Move and release are both
            // offset by dx, so a negative dx drags the knob left.
            int x = (int)typeof(HBSlider).GetField("nKnobX", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(slider) + 2;
            Mouse(slider, "Down", x);
            Mouse(slider, "Move", x + dx);
            Mouse(slider, "Up", x + dx);
        }

        [Fact]
        public void PresetWhoseGuidIsAnotherSongsIsIgnored()
        {
            string library = MainWindowRunner.NewFolder();
            Library(library);
            // The preset sits in Alpha's folder and names Alpha, but its GUID is Beta's, so
            // neither song may count it as a custom layout.
            File.WriteAllText(Path.Combine(library, "Alpha", "Alpha.hpr"), "<Preset><Song Name=\"Alpha\" GUID=\"{B}\"/><BeamMap0 Map=\"1\"/></Preset>");
            bool[] custom = null;
            MainWindowRunner.Run(library, win => custom = win.m_AllSongzPlaylist.Select(s => s.HasCustomLayout()).ToArray());
            Assert.Equal(new[] { false, false }, custom);
        }

        [Fact]
        public void PlaylistMadeInManagePlaylistsIsListedAfterTheLibraryIsReadAgain()
        {
            string library = MainWindowRunner.NewFolder();
            Library(library);
            bool written = false;
            string[] playlists = null;
            MainWindowRunner.Run(library, win =>
            {
                // Add Beta to the new playlist, then OK.
                MainWindowRunner.AnswerDialogs(win, f =>
                {
                    // Items[1] is Beta, the second song written by Library.
                    MainWindowRunner.Find<ListView>(f, "listViewSongList").Items[1].Selected = true;
                    MainWindowRunner.Find<Button>(f, "buttonAddSong").PerformClick();
                    MainWindowRunner.Find<Button>(f, "buttonOK").PerformClick();
                    return DialogResult.OK;
                }, () => OpenPlaylistManager(win));
                // With no playlists in the library, the new playlist is saved as Playlist1.hbp in
                // the library folder.
                written = File.Exists(Path.Combine(library, "Playlist1.hbp"));
                win.ReloadLibraries();
                // Each playlist is flattened to "Name: song, song" so that both the name and its
                // songs are compared in one string.
                playlists = win.m_PlaylistLibrary.Select(p => p.Name + ": " + string.Join(", ", p)).ToArray();
            });
            Assert.True(written);
            Assert.Equal(new[] { "Playlist1: Beta" }, playlists);
        }

        [Fact]
        public void PlaylistEditedInManagePlaylistsStaysAsItWasWhenCancelled()
        {
            string library = MainWindowRunner.NewFolder();
            Library(library);
            // Presets="1" gives Mix's single entry, Alpha, its preset flag. That flag must also
            // survive the cancelled edit.
            File.WriteAllText(Path.Combine(library, "Mix.hbp"), "<Playlist Name=\"Mix\" Presets=\"1\"><Song Name=\"Alpha\" GUID=\"{A}\"/></Playlist>");
            string[] playlists = null;
            MainWindowRunner.Run(library, win =>
            {
                // Add Beta to Mix, open the playlist list (which keeps the edit), then Cancel.
                MainWindowRunner.AnswerDialogs(win, f =>
                {
                    MainWindowRunner.Find<ListView>(f, "listViewSongList").Items[1].Selected = true;
                    MainWindowRunner.Find<Button>(f, "buttonAddSong").PerformClick();
                    // OnDropDown is protected, so the playlist combo's drop-down is raised by
                    // reflection.
                    typeof(ComboBox).GetMethod("OnDropDown", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(MainWindowRunner.Find<ComboBox>(f, "comboPlaylists"), new object[] { System.EventArgs.Empty });
                    MainWindowRunner.Find<Button>(f, "buttonCancel").PerformClick();
                    return DialogResult.Cancel;
                }, () => OpenPlaylistManager(win));
                // Presets is included in each string so the check covers both the song list and
                // the flags, compared against the file's original "1".
                playlists = win.m_PlaylistLibrary.Select(p => p.Name + ": " + string.Join(", ", p) + " " + p.Presets).ToArray();
            });
            Assert.Equal(new[] { "Mix: Alpha 1" }, playlists);
        }

        [Fact]
        public void PublishListsOnlyTheMediaThatItsPackageTakes()
        {
            string library = MainWindowRunner.NewFolder();
            Library(library);
            // A take kept in a subfolder of the song is not copied into the package.
            Directory.CreateDirectory(Path.Combine(library, "Alpha", "Takes"));
            // The subfolder take is a real wave file, so only its location keeps it out of the
            // list.
            TestSong.Wav(Path.Combine(library, "Alpha", "Takes", "take.wav"), 0.1);
            string[] listed = null;
            MainWindowRunner.Run(library, win =>
            {
                MainWindowRunner.Find<Button>(win, "buttonSongs").PerformClick();
                win.OnSongListItem_Click(null, win.m_AllSongzPlaylist[0], 0);
                MainWindowRunner.AnswerDialogs(win, f =>
                {
                    listed = MainWindowRunner.Find<ListView>(f, "listViewEncryption").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                    return DialogResult.Cancel;
                }, () => typeof(HBMainWin).GetMethod("publishSongToolStripMenuItem_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(win, new object[] { null, System.EventArgs.Empty }));
            });
            // Only the song's own loop.wav is listed; take.wav in Takes is left out.
            Assert.Equal(new[] { "loop.wav" }, listed);
        }

        [Fact]
        public void PlaylistEntryWhoseSongIsGoneIsDroppedWithItsPresetFlag()
        {
            string library = MainWindowRunner.NewFolder();
            Library(library);
            // Alpha's entry asks for its preset; the flag stays with it when Gone is dropped.
            File.WriteAllText(Path.Combine(library, "Mix.hbp"), "<Playlist Name=\"Mix\" Presets=\"01\"><Song Name=\"Gone\" GUID=\"{G}\"/><Song Name=\"Alpha\" GUID=\"{A}\"/></Playlist>");
            string[] songs = null;
            bool preset = false;
            MainWindowRunner.Run(library, win =>
            {
                songs = win.m_PlaylistLibrary[0].Select(s => s.ToString()).ToArray();
                // After Gone is dropped, Alpha moves to index 0, and its flag must move with it,
                // so UseSongPreset(0) reads Alpha's 1 rather than Gone's 0.
                preset = win.m_PlaylistLibrary[0].UseSongPreset(0);
            });
            Assert.Equal(new[] { "Alpha" }, songs);
            Assert.True(preset);
        }

        [Fact]
        public void OptionChangedInOptionsIsReadBackAtTheNextStart()
        {
            // The option is stored under the current user's key, so its old value is saved first
            // and restored in the finally block.
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey(HBMainWin.BEAMZ_SUBKEY);
            object old = key.GetValue("LoadLastSong");
            // Starting from 1 (load last song) makes a No read back at the second start a real
            // change.
            key.SetValue("LoadLastSong", 1);
            // The starting values are the opposite of the expected ones, so if the second run
            // never reads them the asserts fail.
            bool loadLast = true, shownNo = false;
            try
            {
                // "Load last song at startup: No", then OK.
                MainWindowRunner.Run(MainWindowRunner.NewFolder(), win => MainWindowRunner.AnswerDialogs(win, f =>
                {
                    MainWindowRunner.Find<RadioButton>(f, "radioLoadNo").Checked = true;
                    MainWindowRunner.Find<Button>(f, "buttonOK").PerformClick();
                    return DialogResult.OK;
                }, win.OpenOptionsDlg));
                // A second window start must load the saved option into the static flag and show
                // No checked in the dialog.
                MainWindowRunner.Run(MainWindowRunner.NewFolder(), win =>
                {
                    loadLast = HBMainWin.s_bLoadLastSong;
                    MainWindowRunner.AnswerDialogs(win, f =>
                    {
                        shownNo = MainWindowRunner.Find<RadioButton>(f, "radioLoadNo").Checked;
                        return DialogResult.Cancel;
                    }, win.OpenOptionsDlg);
                });
            }
            finally
            {
                // If the value did not exist before, it is deleted, with false so that a missing
                // value raises no error. Otherwise the old value is written back.
                if (old == null) key.DeleteValue("LoadLastSong", false); else key.SetValue("LoadLastSong", old);
            }
            Assert.False(loadLast);
            Assert.True(shownNo);
        }
    }
}
