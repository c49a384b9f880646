/*
 * Builds the song catalogue by scanning a folder tree for song XML files. It creates a Song for
 * each Program root with a non-empty Name and collects distinct genres, albums and artists for
 * lookup lists. For each song it reads a sibling preset file, found by swapping the song extension
 * for the preset extension, and applies it only when the file's Song GUID matches, clamping tempo,
 * beam maps and volumes. FindSong is the lookup playlists use to resolve saved entries. When the
 * folder is missing or cannot be listed, a dialog either closes the main window or opens its
 * options dialog.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Collections.Generic;

namespace GalnoFen
{
    //// helper class to hold song library
    public class SongLibrary : List<Song>
    {
        /// <summary>
        /// Linear, case-insensitive search, so every Add* call scans its whole list.
        /// </summary>
        public static bool ContainsCaseInvariant(List<string> strList, string strS)
        {
            foreach (string s in strList)
            {
                if (String.Compare(s, strS, true) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Splits on commas, drops empty pieces, then trims. Example: " Rock, ,Jazz" gives " Rock",
        /// " ", "Jazz", trimmed to "Rock", "", "Jazz". A blank piece survives as an empty string,
        /// which AddGenre then ignores.
        /// </summary>
        public static string[] SplitGenres(string strRawGenres)
        {
            string[] strGenres = strRawGenres.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (strGenres != null)
            {
                for (int i = 0; i < strGenres.Length; i++)
                {
                    strGenres[i] = strGenres[i].Trim();
                }
            }

            return strGenres;
        }

        /// <summary>
        /// Each list holds distinct values compared without case, keeping the first spelling seen;
        /// CreateSongLibrary clears them before a scan and sorts them after it.
        /// </summary>
        List<string> m_Genres = new List<string>();
        List<string> m_Albums = new List<string>();
        List<string> m_Artists = new List<string>();
        /// <summary>
        /// Null and empty values are ignored, and so is a value that differs from a listed one only
        /// by case; e.g. "rock" after "Rock" is not added.
        /// </summary>
        public void AddGenre(string strGenre)
        {
            if (strGenre == null)
                return;
            if (strGenre == string.Empty)
                return;
            // check if the genre is already listed
            if (!ContainsCaseInvariant(m_Genres, strGenre))
            {
                m_Genres.Add(strGenre);
            }
        }
        /// <summary>
        /// Follows the same rules as AddGenre, applied to albums.
        /// </summary>
        public void AddAlbum(string strAlbum)
        {
            if (strAlbum == null)
                return;
            if (strAlbum == string.Empty)
                return;
            // check if the album is already listed
            if (!ContainsCaseInvariant(m_Albums, strAlbum))
            {
                m_Albums.Add(strAlbum);
            }
        }
        /// <summary>
        /// Follows the same rules as AddGenre, applied to artists.
        /// </summary>
        public void AddArtist(string strArtist)
        {
            if (strArtist == null)
                return;
            if (strArtist == string.Empty)
                return;
            // check if the artist is already listed
            if (!ContainsCaseInvariant(m_Artists, strArtist))
            {
                m_Artists.Add(strArtist);
            }
        }

        /// <summary>
        /// Returns a copy, so callers changing the array do not change the library.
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

        /// <summary>
        /// Runs the whole GUID pass before the name pass, so a GUID match anywhere beats an earlier
        /// name match. The name pass accepts either display text or friendly name. An empty GUID
        /// skips the first pass, and empty values for both return null.
        /// </summary>
        public Song FindSong(string strGUID, string strName)
        {
            if (strGUID != string.Empty)
            {
                for (int s = 0; s < Count; s++)
                {	//// check the guid
                    Song go = this[s];
                    if (go.m_strGUID == strGUID)
                        return go;
                }
            }
            if (strName != string.Empty)
            {
                for (int s = 0; s < Count; s++)
                {	//// check the title
                    Song go = this[s];
                    if (go.ToString() == strName)
                        return go;
                    if (go.m_strFriendlyName == strName)
                        return go;
                }
            }
            return null;
        }

        /// <summary>
        /// Clears all four collections before scanning, so a failed scan leaves an empty library.
        /// It returns true only when the folder was listed; otherwise it returns false after the
        /// dialog.
        /// </summary>
        public bool CreateSongLibrary(string strSearchFolder, string strFileExt)
        {
            Clear();
            m_Genres.Clear();
            m_Albums.Clear();
            m_Artists.Clear();

            // This is set only when the folder is missing or cannot be listed; an individual
            // unreadable song file is skipped by the inner catch and does not set it.
            bool bMissingFile = false;

            if (!string.IsNullOrEmpty(strSearchFolder) && Directory.Exists(strSearchFolder))
            {
                try
                {	//// search for all song xml files
                    string[] songFiles = Directory.GetFiles(strSearchFolder, "*" + strFileExt, SearchOption.AllDirectories);

                    foreach (string songFile in songFiles)
                    {
                        try
                        {
                            XmlDocument xmlDoc = new XmlDocument();
                            xmlDoc.XmlResolver = null;
                            xmlDoc.Load(songFile);
                            XmlElement programNode = (XmlElement)xmlDoc.SelectSingleNode("Program");
                            if (programNode != null)
                            {
                                string friendlyTitle = programNode.GetAttribute("Name");
                                string programGUID = programNode.GetAttribute("GUID");
                                // A Program root with a missing or empty Name produces no song.
                                if (friendlyTitle != string.Empty)
                                {
                                    Song s = new Song();
                                    s.m_strFilePath = songFile; s.m_strFriendlyName = friendlyTitle; s.m_strGUID = programNode.GetAttribute("GUID");
                                    s.m_strGenres = SplitGenres(programNode.GetAttribute("Genre"));
                                    s.m_strAlbum = programNode.GetAttribute("Album");
                                    s.m_strArtist = programNode.GetAttribute("Artist");
                                    try
                                    {
                                        // A missing or non-numeric attribute makes Convert throw,
                                        // giving false; any non-zero integer gives true.
                                        s.m_bUserProgram = (Convert.ToInt32(programNode.GetAttribute("UserProgram")) == 0 ? false : true);
                                    }
                                    catch
                                    {
                                        s.m_bUserProgram = false;
                                    }
                                    foreach (string strGenre in s.m_strGenres)
                                    {
                                        AddGenre(strGenre);
                                    }
                                    AddAlbum(s.m_strAlbum);
                                    AddArtist(s.m_strArtist);

                                    // CheckPreset catches its own errors, so the song is added
                                    // even when its preset fails to load.
                                    CheckPreset(songFile, s);

                                    Add(s);
                                }
                            }
                        }
                        catch
                        {
                            // ignore any failures
                        }
                    }
                }
                catch
                {	//// something failed
                    bMissingFile = true;
                }
            }
            else
            {
                bMissingFile = true;
            }
            if (bMissingFile)
            {	//// warning: missing songs or files
                // Cancel closes the main window; any other answer opens the options dialog. Both
                // return false.
                MissingLibraryDlg2 dlg = new MissingLibraryDlg2();
                if (dlg.ShowDialog() == DialogResult.Cancel)
                {
                    // time to exit
                    HBMainWin.s_MainWin.Close();
                    return false;
                }
                HBMainWin.s_MainWin.OpenOptionsDlg();
                return false;
            }
            else
            {
                //// sort items - list is already case insensitive
                Sort();
                //// sort the combo boxes
                m_Genres.Sort();
                // Sorting happens only after a complete scan, so the lookup lists are ordered for
                // display.
                m_Albums.Sort();
                m_Artists.Sort();
                return true;
            }
        }

        /// <summary>
        /// The preset path comes from Replace, which swaps every occurrence of the song extension
        /// in the full path, folder names included. A missing preset file leaves the song's
        /// defaults untouched.
        /// </summary>
        void CheckPreset(string strFile, Song s)
        {
            string strPreset = strFile.Replace(HBMainWin.FILEEXT_SONG, HBMainWin.FILEEXT_PRESET);

            if (File.Exists(strPreset))
            {
                try
                {
                    //////////////////////////////////////////////////////////////////////////
                    //// Note, a problem with the song presets hurts the function of the entire
                    //// library, so at the least we want a valid SongGUID and BeamMaps,
                    //// the code will handle any missing volume settings
                    //////////////////////////////////////////////////////////////////////////
                    //// try to load the preset file
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(strPreset);
                    XmlElement xmlPreset = (XmlElement)xmlDoc.SelectSingleNode("Preset");
                    if (xmlPreset != null)
                    {
                        XmlElement xmlSong = (XmlElement)xmlPreset.SelectSingleNode("Song");
                        // want to make sure this preset is meant for the use with this song layout
                        // require a valid song guid
                        if ((xmlSong != null) && (s.m_strGUID == xmlSong.GetAttribute("GUID")))
                        {
                            // okay this is a valid preset for this song
                            s.m_bCustomLayout = true;
                            XmlElement xmlMaster = (XmlElement)xmlPreset.SelectSingleNode("Master");
                            if (xmlMaster != null)
                            {
                                // Tempo is clamped to the range -1 to 1; e.g. 1.5 becomes 1. A
                                // missing Tempo attribute makes Convert throw into the catch
                                // below.
                                s.m_fTempo = Convert.ToSingle(xmlMaster.GetAttribute("Tempo"));
                                if (s.m_fTempo < -1f)
                                    s.m_fTempo = -1f;
                                else if (s.m_fTempo > 1f)
                                    s.m_fTempo = 1f;
                                // The master volume is taken as read, without range checks.
                                s.m_nUserSongVolume = Convert.ToInt32(xmlMaster.GetAttribute("Volume"));
                            }
                            // bring in the color/point maps
                            for (int i = 0; i < HBMainWin.s_MainWin.TOTAL_BEAMS; i++)
                            {
                                // Elements are named by index, BeamMap0, Volume0 and so on, up to
                                // TOTAL_BEAMS - 1; a missing element leaves that index at its
                                // default.
                                XmlElement xmlBeamMap = (XmlElement)xmlPreset.SelectSingleNode("BeamMap" + i);
                                if (xmlBeamMap != null)
                                {
                                    s.m_BeamMap[i] = Convert.ToInt32(xmlBeamMap.GetAttribute("Map"));
                                    // sanity check
                                    if ((s.m_BeamMap[i] < 0) || (s.m_BeamMap[i] >= HBMainWin.s_MainWin.TOTAL_BEAMS))
                                    {
                                        // A target outside 0 to TOTAL_BEAMS - 1 falls back to
                                        // mapping the beam to itself; e.g. BeamMap3 with Map -1
                                        // becomes 3.
                                        s.m_BeamMap[i] = i;
                                    }
                                }
                                XmlElement xmlVolume = (XmlElement)xmlPreset.SelectSingleNode("Volume" + i);
                                if (xmlVolume != null)
                                {
                                    // Each beam volume is clamped between MINVOLUME and MAXVOLUME.
                                    s.m_UserVolumes[i] = Convert.ToInt32(xmlVolume.GetAttribute("Vol"));
                                    // sanity check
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
                    // Values assigned before the failure, including the custom-layout flag, stay
                    // on the song; only the rest of the preset is skipped.
                    MessageBox.Show("Unable to load preset:\n" + strPreset, "Error Loading Song Presets", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
    }
}
