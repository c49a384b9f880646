using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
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
            string folder = NewFolder();
            foreach (string name in new[] { "Test Song One", "Test Song Two" })
            {
                Directory.CreateDirectory(Path.Combine(folder, name));
                File.WriteAllText(Path.Combine(folder, name, name + ".hb"),
                    "<Program Name=\"" + name + "\" GUID=\"" + Guid.NewGuid().ToString("B") + "\" NominalBPM=\"120\"/>");
            }
            List<string> listed = null;
            RunMainWindow(folder, win =>
            {
                listed = win.m_AllSongzPlaylist.Select(s => s.ToString()).ToList();
                win.Close();
            });
            Assert.Equal(new[] { "Test Song One", "Test Song Two" }, listed);
        }

        [Fact]
        public void EmptyLibraryFolderLeadsToTheMissingLibraryDialogThenOptions()
        {
            var seen = new List<string>();
            RunMainWindow(NewFolder(), win =>
            {
                // Answer the dialogs as a user would: OK to the missing-library dialog, then Cancel in Options.
                var answer = new System.Windows.Forms.Timer { Interval = 100 };
                answer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != win && f.Visible).ToList())
                    {
                        seen.Add(f.GetType().Name);
                        f.DialogResult = f is MissingLibraryDlg ? DialogResult.OK : DialogResult.Cancel;
                    }
                };
                answer.Start();
                ((Button)win.Controls.Find("buttonSongs", true)[0]).PerformClick();
                answer.Stop();
                win.Close();
            });
            Assert.Equal(new[] { "MissingLibraryDlg", "Options" }, seen);
        }

        static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "GalnoFenTest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        // Runs the main window as Program.Main does, with the library folder set where the program
        // reads it, and calls step once the window has built its library.
        static void RunMainWindow(string folder, Action<HBMainWin> step)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey(HBMainWin.BEAMZ_SUBKEY);
            object oldFolder = key.GetValue("Folder");
            key.SetValue("Folder", folder);
            Exception error = null;
            var ui = new Thread(() =>
            {
                Application.ThreadException += (s, e) => error = e.Exception;
                var win = new HBMainWin();
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    if (win.m_SongLibrary == null) return;
                    timer.Stop();
                    step(win);
                };
                timer.Start();
                try { Application.Run(win); }
                catch (Exception e) { error = e; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            bool ended = ui.Join(TimeSpan.FromSeconds(60));
            if (oldFolder == null) key.DeleteValue("Folder", false); else key.SetValue("Folder", oldFolder);
            Directory.Delete(folder, true);
            Assert.True(ended, "the main window did not close");
            Assert.Null(error);
        }
    }
}
