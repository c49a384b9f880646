/*
 * Holds a song's metadata and its lazily loaded back-end program, guarded by a four-value state
 * field. Each change of state is claimed with Interlocked, so only one caller can move the song
 * from unloaded to loading, or from loaded to unloading. LoadSong starts a worker thread that
 * waits briefly for an unload in progress, loads the program and then calls the main window's
 * OnSongOpened on its own thread. Activation and deactivation act only when the song is loaded.
 */
using System;
using System.Threading;

namespace ElleTix
{
	public class Song : IComparable<Song>
	{
		public const int SONG_UNLOADED = 0;
		public const int SONG_LOADING = 1;
		public const int SONG_LOADED = 2;
		public const int SONG_UNLOADING = 3;
		/// <summary>
		/// Always holds one of the four SONG_ constants and is read through State.
		/// </summary>
		private int m_State;
		public bool m_bCustomLayout;
		public bool m_bUserProgram;
		public string m_strFilePath;
		public string m_strFriendlyName;
		public string m_strGenre;
		public string m_strArtist;
		public string m_strAlbum;
		public string m_strGUID;
		public float m_fTempo;
		public int m_nVolume;
		public int[] m_UserVolumes;
		/// <summary>
		/// Both arrays have TOTAL_BEAMS entries, reset in the constructor and possibly overwritten
		/// by a preset when the library is built.
		/// </summary>
		public int[] m_BeamMap;
		private HB_BackEnd.MProgram m_Program;
		public delegate void OpenSongDelegate( Song s );

		public Song()
		{
			m_UserVolumes = new int[HBMainWin.TOTAL_BEAMS];
			m_BeamMap = new int[HBMainWin.TOTAL_BEAMS];
			HBMainWin.ResetBeamMap(m_BeamMap);
			HBMainWin.ResetVolumes(m_UserVolumes);
		}
		
		public bool HasCustomLayout()
		{
			return m_bCustomLayout;
		}
		
		public override string ToString()
		{
			return m_strFriendlyName;
		}
		
		public int CompareTo(Song other)
		{
			return string.Compare(this.m_strFriendlyName,other.m_strFriendlyName);
		}
		
		public HB_BackEnd.MProgram Program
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
				// A compare-exchange of 0 with 0 never changes the value, so it works as an atomic
				// read.
				return Interlocked.CompareExchange(ref m_State, 0, 0);
			}
		}

		public void LoadProgram()
		{
			// Only the caller that moves the state from UNLOADED to LOADING goes on; in any other
			// state this does nothing.
			if (Interlocked.CompareExchange(ref m_State, SONG_LOADING, SONG_UNLOADED) == SONG_UNLOADED)
			{
				m_Program = new HB_BackEnd.MProgram();
				if (m_Program!=null)
				{
					try
					{
						m_Program.InitAudio(HBMainWin.s_Latency, HBMainWin.s_Period);
						m_Program.Load(m_strFilePath,System.IO.Path.GetFileName(m_strFilePath));
					}
					catch
					{
						// On failure the program is disposed, the state returns to UNLOADED and
						// the exception is rethrown to the caller.
						try
						{
							m_Program.Dispose();
						}
						finally
						{
							m_Program = null;
							Interlocked.Exchange(ref m_State, SONG_UNLOADED);
						}
						throw;
					}
					// The song is marked loaded only after InitAudio and Load both succeed.
					Interlocked.Exchange(ref m_State, SONG_LOADED);
				}
			}
		}

		public static void LoadSongThread(object obj)
		{
			try
			{
				Song s = (Song)obj;
				
				bool bContinue=true;
				int k=0;
				// Polls every 10 ms for up to 50 tries, then proceeds anyway; LoadProgram does
				// nothing if the state is still not UNLOADED.
				do //wait for song to unload - try for 500ms
				{
					if (s.State != Song.SONG_UNLOADING) break;
					Thread.Sleep(10);
					k++;
					bContinue = (k<50);
				}while (bContinue);

				s.LoadProgram();
				// Invoke blocks until OnSongOpened has run on the window's thread, and it is
				// called whether or not LoadProgram loaded anything.
				HBMainWin.s_MainWin.Invoke(new ElleTix.Song.OpenSongDelegate(HBMainWin.s_MainWin.OnSongOpened), new object[] {s});
			}
			catch
			{
				try
				{
					// On failure the UI is put back: the title is shown, the playlist is enabled
					// and the wait cursor is cleared. Errors here are ignored.
					HBMainWin.s_MainWin.DisplaySongTitle();
					HBMainWin.s_MainWin.EnablePlaylistAccess(true);
					HBMainWin.s_MainWin.SetWaitCursor(false);
				}
				catch{}
			}
		}

		public void LoadSong(ThreadPriority priority)
		{
			switch(this.State)
			{
				case Song.SONG_UNLOADED:
				case Song.SONG_UNLOADING:
					// A new thread is started only when the song is unloaded or unloading; loading
					// and loaded songs are left alone.
					Thread LoadingThread = new Thread(new ParameterizedThreadStart(Song.LoadSongThread));
					LoadingThread.Priority = priority;
					LoadingThread.Start(this);  
					// Yields the rest of this time slice so the new thread can start.
					Thread.Sleep(0);
					break;
				default:
					break;
			}
		}

		public void UnloadProgram()
		{
			// Only a LOADED song moves to UNLOADING; every other state is left untouched and
			// nothing happens.
			int m_OldState = Interlocked.CompareExchange(ref m_State, SONG_UNLOADING, SONG_LOADED); 
			switch(m_OldState)
			{
				case SONG_UNLOADED:
				case SONG_LOADING:
				case SONG_UNLOADING:
					break;
				
				case SONG_LOADED:
					// Teardown runs in the order deactivate, uninstall, dispose, and the state
					// becomes UNLOADED only after it finishes.
					m_Program.Deactivate(true);
					m_Program.Uninstall();
					m_Program.Dispose();
					m_Program = null;
					Interlocked.Exchange(ref m_State, SONG_UNLOADED);
					break;
				
				default:
					break;
			}
		}

		public void ActivateProgram(bool blnActivateVideo)
		{
			if (this.State==Song.SONG_LOADED)
			{
				// The swapped-beam setting is turned off during install and activation, then
				// restored afterwards.
				bool bSwappedBeams = m_Program.AreBeamsSwapped();
				m_Program.SetSwappedBeams(false);
				m_Program.Install();
				m_Program.Activate(blnActivateVideo);
				m_Program.SetSwappedBeams(bSwappedBeams);
			}
		}

		public void DeactivateProgram(bool blnDeactivateVideo)
		{
			if (this.State==Song.SONG_LOADED)
			{
				m_Program.Deactivate(blnDeactivateVideo);
				m_Program.Uninstall();
			}
		}
	}

}
