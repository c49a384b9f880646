/*
 * Starts the main window on a library folder. It checks that the window lists the folder's songs,
 * and which dialogs follow when the folder holds none. The song files here are written by hand,
 * each a single Program element.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The main window keeps static state (the engine's MGlobal, the library folder): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalnoFen.Tests
{
    public class MainWindowStartTests
    {
        [Fact]
        public void MainWindowListsTheSongsOfTheLibraryFolder()
        {
            string folder = MainWindowRunner.NewFolder();
            foreach (string name in new[] { "Test Song One", "Test Song Two" })
            {
                // Each song lives in a subfolder named after it, holding a file with that name and
                // the .hb extension.
                Directory.CreateDirectory(Path.Combine(folder, name));
                File.WriteAllText(Path.Combine(folder, name, name + ".hb"),
                    "<Program Name=\"" + name + "\" GUID=\"" + Guid.NewGuid().ToString("B") + "\" NominalBPM=\"120\"/>");
            }
            string[] listed = null;
            MainWindowRunner.Run(folder, win => listed = win.m_AllSongzPlaylist.Select(s => s.ToString()).ToArray());
            Assert.Equal(new[] { "Test Song One", "Test Song Two" }, listed);
        }

        [Fact]
        public void EmptyLibraryFolderLeadsToTheMissingLibraryDialogThenOptions()
        {
            var seen = new System.Collections.Generic.List<string>();
            MainWindowRunner.Run(MainWindowRunner.NewFolder(), win =>
                // OK to the missing-library dialog, then Cancel in Options.
                seen = MainWindowRunner.AnswerDialogs(win, f => f is MissingLibraryDlg ? DialogResult.OK : DialogResult.Cancel,
                    () => MainWindowRunner.Find<Button>(win, "buttonSongs").PerformClick()));
            // The missing-library dialog must come first, and OK on it is what leads to Options.
            Assert.Equal(new[] { "MissingLibraryDlg", "Options" }, seen);
        }
    }
}
