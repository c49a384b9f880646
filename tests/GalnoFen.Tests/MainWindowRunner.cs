using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace GalnoFen.Tests
{
    /// <summary>
    /// Runs the main window as Program.Main does, with the player's settings set where the program
    /// reads them (its registry key) and restored afterwards.
    /// </summary>
    static class MainWindowRunner
    {
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "GalnoFenTest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Runs the main window on a library folder and calls step once the window has built its
        /// library; the folder is deleted afterwards.
        /// </summary>
        public static void Run(string folder, Action<HBMainWin> step, params (string Name, object Value)[] settings)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey(HBMainWin.BEAMZ_SUBKEY);
            var all = new[] { ("Folder", (object)folder) }.Concat(settings).ToList();
            var old = all.Select(s => key.GetValue(s.Item1)).ToList();
            foreach (var s in all)
                key.SetValue(s.Item1, s.Item2);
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
                    try { step(win); }
                    catch (Exception ex) { error = ex; }
                    win.Close();
                };
                timer.Start();
                try { Application.Run(win); }
                catch (Exception e) { error = e; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            bool ended = ui.Join(TimeSpan.FromSeconds(60));
            for (int i = 0; i < all.Count; i++)
                if (old[i] == null) key.DeleteValue(all[i].Item1, false); else key.SetValue(all[i].Item1, old[i]);
            Directory.Delete(folder, true);
            Assert.True(ended, "the main window did not close");
            Assert.Null(error);
        }

        /// <summary>
        /// Answers the dialogs that open while action runs, as a user would, and returns their
        /// type names.
        /// </summary>
        public static List<string> AnswerDialogs(Form owner, Func<Form, DialogResult> answer, Action action)
        {
            var seen = new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != owner && f.Visible && f.Modal).ToList())
                {
                    seen.Add(f.GetType().Name);
                    f.DialogResult = answer(f);
                }
            };
            timer.Start();
            action();
            timer.Stop();
            return seen;
        }

        /// <summary>
        /// A control of the window by its field name.
        /// </summary>
        public static T Find<T>(Control win, string name) where T : Control
        {
            return (T)win.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(win);
        }
    }
}
