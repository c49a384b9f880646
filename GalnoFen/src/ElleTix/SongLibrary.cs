/*
 * Builds the song list by scanning a folder for song XML files whose Program root gives the name,
 * GUID, genre, album, artist and user-program flag. It also collects distinct genres, albums and
 * artists, and applies a preset file stored beside each song when the preset's GUID matches. If
 * the folder cannot be read, the user is asked for another folder, which is saved and then
 * scanned. FindSong resolves references from playlists, by GUID first and then by name.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;

using System.Collections.Generic;

namespace ElleTix
{


	public class SongLibrary : List<Song>
	{
		/// <summary>
		/// Each list holds distinct, non-empty values and is sorted at the end of a successful
		/// scan.
		/// </summary>
		private List<string> m_Genres = new List<string>();
		private List<string> m_Albums = new List<string>();
		private List<string> m_Artists = new List<string>();
		
		public SongLibrary()
		{
		}
		
		public void AddGenre( string strGenre )
		{
			// Empty values and exact duplicates, compared case-sensitively, are ignored.
			if (strGenre==string.Empty) return;

			if (m_Genres.Contains(strGenre)) return;
			m_Genres.Add(strGenre);
		}

		public void AddAlbum( string strAlbum )
		{
			if (strAlbum==string.Empty) return;

			if (m_Albums.Contains(strAlbum)) return;
			m_Albums.Add(strAlbum);
		}

		public void AddArtist( string strArtist )
		{
			if (strArtist==string.Empty) return;

			if (m_Artists.Contains(strArtist)) return;
			m_Artists.Add(strArtist);
		}

		/// <summary>
		/// Each getter returns a new array, so changing it does not affect the library.
		/// </summary>
		public string[] GetGenres()
		{
			return m_Genres.ToArray();
		}

		public string[] GetAlbums()
		{
			return m_Albums.ToArray();
		}

		public string[] GetArtists()
		{
			return m_Artists.ToArray();
		}

		public Song FindSong( string strGUID, string strName )
		{
			// The name search runs only when the GUID is empty or matches nothing; for example, an
			// empty GUID with name "X" skips straight to the name loop.
			if (strGUID != string.Empty)
			{
				int s=Count;
				for (int k=0; k<s; k++)
				{
					Song s1 = base[k];
					if (s1.m_strGUID==strGUID) return s1; 
				}
			}

			if (strName != string.Empty)
			{
				int s=Count;
				for (int k=0; k<s; k++)
				{
					Song s1 = base[k];
					if (s1.ToString()==strName) return s1; //This is what gets stored in playlists
					if (s1.m_strFriendlyName==strName) return s1;
				}
			}

			return null;
		}

		public bool CreateSongLibrary( string strSearchFolder, string strFileExt )
		{
			// All four lists are cleared first, so a failed scan leaves them empty or partly
			// filled.
			Clear();

			m_Genres.Clear();
			m_Albums.Clear();
			m_Artists.Clear();
			try
			{
				// A failure to list the folder goes to the outer catch; failures on a single file
				// are caught below, and that song is skipped silently.
				string[] strFilePaths=Directory.GetFiles(strSearchFolder, "*" + strFileExt, SearchOption.AllDirectories);
				foreach (string strFilePath in strFilePaths)
				{
					try
					{
						//load xml docs
						XmlDocument xd = new XmlDocument();
						xd.XmlResolver = null;
						xd.Load(strFilePath);

						//get song programs
						XmlElement xe1 = (XmlElement)xd.SelectSingleNode("Program");
						if (xe1!=null)
						{

							string strFriendlyName=xe1.GetAttribute("Name");
							// Files without a Name attribute are not added.
							if(strFriendlyName!=string.Empty)
							{
								Song s=new Song();
								s.m_strFilePath=strFilePath;
								s.m_strFriendlyName=strFriendlyName;
								s.m_strGUID=xe1.GetAttribute("GUID");
								s.m_strGenre=xe1.GetAttribute("Genre");
								s.m_strAlbum=xe1.GetAttribute("Album");
								s.m_strArtist=xe1.GetAttribute("Artist");
								try
								{
									// 0 gives false and any other integer gives true; a missing or
									// non-numeric value makes Convert throw, which also gives
									// false.
									if (Convert.ToInt32(xe1.GetAttribute("UserProgram"))==0) 
										s.m_bUserProgram=false; 
									else 
										s.m_bUserProgram=true;
								}
								catch
								{
									s.m_bUserProgram=false;
								}
								AddGenre(s.m_strGenre);
								AddAlbum(s.m_strAlbum);
								AddArtist(s.m_strArtist);
								// The preset is applied before the song is added, so the song
								// enters the list with its custom values.
								CheckPreset(strFilePath, s);
								Add(s);
							}
						}
					}
					catch{}
				}
			}
			catch
			{
				// Choosing OK saves the folder and repeats the whole scan there, so a folder that
				// fails again prompts again; Cancel returns false.
				FolderBrowserDialog browserDialog = new FolderBrowserDialog();
				browserDialog.SelectedPath = strSearchFolder;
				browserDialog.Description = "Jalvaro cannot locate your songs.  Please specify the folder where Jalvaro songs are stored.";
				
				//have user specifiy a default folder that contains programs for editing
				if (browserDialog.ShowDialog()==DialogResult.OK)
				{
					HBMainWin.s_strHBFolder=browserDialog.SelectedPath;
					HBMainWin.SaveRegistrySettings();
					return CreateSongLibrary(browserDialog.SelectedPath,strFileExt);
				}
				else
					return false;
			}
			
			// Reached only after a successful scan; songs sort by Song.CompareTo, which compares
			// friendly names.
			Sort();
			m_Genres.Sort();
			m_Albums.Sort();
			m_Artists.Sort();
			return true;
		}
		
		private void CheckPreset( string strFile, Song s )
		{
			// Replace swaps every occurrence of the song extension in the path, not only the one
			// at the end.
			string presetFile = strFile.Replace(HBMainWin.FILEEXT_SONG,HBMainWin.FILEEXT_PRESET);
			if (System.IO.File.Exists(presetFile))
			{
				try
				{
					//load xml docs
					XmlDocument xd = new XmlDocument();
					xd.XmlResolver = null;
					xd.Load(presetFile);

					XmlElement xe = (XmlElement)xd.SelectSingleNode("Preset");
					if (xe!=null)
					{
						//see if preset has custom layout for this song
						XmlElement xe1 = (XmlElement)xe.SelectSingleNode("Song");
						// The preset applies only if its Song element's GUID equals this song's
						// GUID.
						if (xe1!=null && s.m_strGUID==xe1.GetAttribute("GUID"))
						{
							s.m_bCustomLayout = true;
							XmlElement xe5 = (XmlElement)xe.SelectSingleNode("Master");
							if (xe5!=null)
							{
								s.m_fTempo = Convert.ToSingle(xe5.GetAttribute("Tempo"));
								// Tempo is clamped to the range -1 to 1; for example, 1.5 becomes
								// 1.0.
								if (s.m_fTempo < -1.0F)
									s.m_fTempo = -1.0F;
								else if (s.m_fTempo > 1.0F)
									s.m_fTempo = 1.0F;
			
								s.m_nVolume = Convert.ToInt32(xe5.GetAttribute("Volume"));
							}

							for (int i=0; i<HBMainWin.TOTAL_BEAMS; i++)
							{
								XmlElement xe2 = (XmlElement)xe.SelectSingleNode("BeamMap" + i.ToString());
								if (xe2!=null)
								{
									s.m_BeamMap[i]=Convert.ToInt32(xe2.GetAttribute("Map"));
									// Valid targets are 0 to TOTAL_BEAMS-1, so a value equal to
									// TOTAL_BEAMS is out of range; out-of-range entries fall back
									// to mapping the beam to itself.
									if (s.m_BeamMap[i] < 0 || s.m_BeamMap[i] >= HBMainWin.TOTAL_BEAMS)	//yes, >=
										s.m_BeamMap[i]=i;
								}
								
								XmlElement xe3 = (XmlElement)xe.SelectSingleNode("Volume" + i.ToString());
								if (xe3!=null)
								{
									s.m_UserVolumes[i] = Convert.ToInt32(xe3.GetAttribute("Vol"));
									// Each per-beam volume is clamped between MINVOLUME and
									// MAXVOLUME.
									if (s.m_UserVolumes[i] > HBMainWin.MAXVOLUME)
										s.m_UserVolumes[i] = HBMainWin.MAXVOLUME;
									else if (s.m_UserVolumes[i] < HBMainWin.MINVOLUME)
										s.m_UserVolumes[i] = HBMainWin.MINVOLUME;
								}
							}
						}
					}
				}
				catch 
				{
					// Values read before the error, including the custom-layout flag, stay set on
					// the song.
					MessageBox.Show("Unable to load preset:\n" + presetFile,"Error Loading Song Presets", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}
	}

}
