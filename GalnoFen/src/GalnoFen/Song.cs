using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using FenreTix;

namespace GalnoFen
{
    public class Song : IComparable<Song>
    {
        int m_State;
        public const int SONG_UNLOADED = 0;
        public const int SONG_LOADING = 1;
        public const int SONG_LOADED = 2;
        public const int SONG_UNLOADING = 3;

		public bool m_bCustomLayout;
		public bool m_bUserProgram;
		public string m_strFilePath;
		public string m_strFriendlyName;
		public string m_strArtist;
		public string m_strAlbum;
		public string m_strGUID;
		public string[] m_strGenres;

		public int[] m_UserVolumes = new int[HBMainWin.MAX_BEAMS];

        public bool HasMuteToggle
        {
            get
            {
                return m_bHasMuteToggle;
            }
            set
            {
                m_bHasMuteToggle = value;
            }
        }
        bool m_bHasMuteToggle;

        public bool MuteOn
        {
            get
            {
                return m_bMuteOn;
            }
            set
            {
                m_bMuteOn = value;
            }
        }
        bool m_bMuteOn;

        public bool IsEncrypted
        {
            get
            {
                return m_bIsEncrypted;
            }
        }
        bool m_bIsEncrypted;
        string m_strUnencryptedPath;

		public int m_nUserSongVolume;
		public float m_fTempo;
		public int m_nVolume;
		public int[] m_BeamMap = new int[HBMainWin.MAX_BEAMS];

		public Song()
		{
			HBMainWin.ResetBeamMap(m_BeamMap);
			HBMainWin.ResetVolumes(m_UserVolumes);
		}

		public bool HasCustomLayout()
		{
			return m_bCustomLayout;
		}

		public override string ToString()
		{
			return this.m_strFriendlyName;
		}

		#region IComparable<Song> Members

		public int CompareTo(Song other)
		{
			return String.Compare(this.m_strFriendlyName, other.m_strFriendlyName);
		}

		#endregion

        public delegate void OpenSongDelegate(Song s);

        FenreTix.MProgram m_Program;
        public FenreTix.MProgram Program
        {
            get
            {
                return m_Program;
            }
        }

        public int State
        {
            get
            {
                return m_State;
            }
        }

        public void LoadProgram()
        {
            if (m_State == SONG_UNLOADED)
            {
                m_State = SONG_LOADING;

                // first let's see if there is an unencrypted version of the folder
                m_strUnencryptedPath = PublishDlg.UnpackSong(m_strFilePath);
                if (m_strUnencryptedPath == null)
                    m_bIsEncrypted = false;
                else
                    m_bIsEncrypted = true;

                m_Program = new MProgram();
                if (m_Program != null)
                {
                    m_Program.InitAudio(HBMainWin.s_Latency, HBMainWin.s_Period);
                    if (m_bIsEncrypted)
                    {
                        string strLocation = m_strUnencryptedPath + @"\" + Path.GetFileName(m_strFilePath);
                        m_Program.Load(strLocation, Path.GetFileName(strLocation));
                    }
                    else
                        m_Program.Load(m_strFilePath, Path.GetFileName(m_strFilePath));

                    m_State = SONG_LOADED;

                    this.m_bHasMuteToggle = m_Program.HasMuteToggle();
                    this.m_bMuteOn = false;
                }
            }
        }

        public static void LoadSongThread(Object obj)
        {
            try
            {
				Song s = (Song)obj;

                for (int i = 0; s.State == Song.SONG_UNLOADING && i < 50; i++)
                {
                    Thread.Sleep(10);
                }
                s.LoadProgram();

                OpenSongDelegate dlg = new OpenSongDelegate(HBMainWin.s_MainWin.OnSongOpened);
                HBMainWin.s_MainWin.Invoke(dlg, new object[] { s });
            }
            catch
            {
                try
                {
                    HBMainWin.s_MainWin.DisplaySongTitle();
                    HBMainWin.s_MainWin.EnablePlaylistAccess(true);
                    HBMainWin.s_MainWin.SetWaitCursor(false);
                }
                catch { }
            }
        }

        public void LoadSong(ThreadPriority priority)
        {
            if (m_State == SONG_UNLOADED)
            {
                HBMainWin.s_MainWin.SetWaitCursor(true);

                try
                {
                    LoadProgram();

                    HBMainWin.s_MainWin.OnSongOpened(this);
                }
                catch
                {
                    try
                    {
                        HBMainWin.s_MainWin.DisplaySongTitle();
                        HBMainWin.s_MainWin.EnablePlaylistAccess(true);
                        HBMainWin.s_MainWin.SetWaitCursor(false);
                    }
                    catch { }
                }
            }
        }

        public void UnloadProgram()
        {
            switch (m_State)
            {
                case SONG_LOADED:
                    m_Program.Deactivate(true);
                    m_Program.Uninstall();

                    m_Program.Dispose();
                    m_Program = null;

                    m_State = SONG_UNLOADED;

                    this.m_bHasMuteToggle = false;
                    this.m_bMuteOn = false;

                    if (m_strUnencryptedPath != null)
                    {
                        Directory.Delete(m_strUnencryptedPath, true);
                        m_strUnencryptedPath = null;
                        m_bIsEncrypted = false;
                    }
                    break;

                default:
                    break;
            }
        }

        public void ActivateProgram(bool blnActivateVideo)
        {
            if (this.State == Song.SONG_LOADED)
            {
                int nOrigSwapped = m_Program.AreBeamsSwapped();
                m_Program.SetSwappedBeams(0);
                m_Program.Install();
                m_Program.Activate(blnActivateVideo);
                m_Program.SetSwappedBeams(nOrigSwapped);
            }
        }

        public void DeactivateProgram(bool blnDeactivateVideo)
        {
            if (this.State == Song.SONG_LOADED)
            {
                m_Program.Deactivate(blnDeactivateVideo);
                m_Program.Uninstall();
            }
        }
    }
}
