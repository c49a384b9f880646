using System;
using System.IO;
using System.Text;
using FenreTix;

namespace GalnoFen.Tests
{
    /// <summary>
    /// Writes song folders (a .hb file and silent WAVs) as a user's library holds them, and opens
    /// them as Song.LoadProgram and Song.ActivateProgram do.
    /// </summary>
    static class TestSong
    {
        // One folder for the songs of a test run; the last run's is removed when the next starts.
        static readonly string s_root = Path.Combine(Path.GetTempPath(), "galnofen-test-songs");

        static TestSong()
        {
            if (Directory.Exists(s_root))
                Directory.Delete(s_root, true);
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(s_root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static void Wav(string path, double seconds)
        {
            int bytes = (int)(seconds * 22050) * 2;
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + bytes); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(22050); w.Write(44100); w.Write((short)2); w.Write((short)16);
                w.Write(Encoding.ASCII.GetBytes("data")); w.Write(bytes); w.Write(new byte[bytes]);
            }
        }

        /// <summary>
        /// A song folder under the library: name.hb with the given Program attributes and content,
        /// and loop.wav (one second).
        /// </summary>
        public static string Write(string library, string name, string attributes, string content)
        {
            string folder = Path.Combine(library, name);
            Directory.CreateDirectory(folder);
            Wav(Path.Combine(folder, "loop.wav"), 1.0);
            string hb = Path.Combine(folder, name + ".hb");
            File.WriteAllText(hb, "<?xml version=\"1.0\"?>\n<Program " + attributes + ">" + content + "</Program>");
            return hb;
        }

        public static string Beam(string name, int unit, int position, int mode, string segment = "File=\"loop.wav\" EndTime=\"1\"", int type = 0)
        {
            return "<Beam Name=\"" + name + "\" Description=\"" + name + " sound\" Unit=\"" + unit + "\" Position=\"" + position +
                "\" Mode=\"" + mode + "\" Type=\"" + type + "\"><Regions><Region Name=\"A\"><Segments><Segment " + segment +
                "/></Segments></Region></Regions></Beam>";
        }

        public static MProgram Open(string hb)
        {
            var program = new MProgram();
            program.InitAudio(10, 3);
            program.Load(hb, Path.GetFileName(hb));
            return program;
        }

        public static MProgram Play(string hb)
        {
            MProgram program = Open(hb);
            program.SetSwappedBeams(0);
            program.Install();
            program.Activate(false);
            return program;
        }
    }
}
