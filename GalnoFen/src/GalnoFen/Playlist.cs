/*
 * Keeps named, ordered lists of Song objects, each with a string of per-song preset flags, and
 * stores each list as an XML file with the .hbp extension. Playlist answers per-index questions
 * about whether a song's own preset applies. Changing a flag rewrites that playlist's file at once
 * through PlaylistLibrary.CreatePlaylistFile. PlaylistLibrary.CreatePlaylistLibrary scans a folder
 * tree for playlist files and resolves each saved entry against a SongLibrary. It drops entries it
 * cannot resolve while keeping the remaining flags aligned with their songs, then sorts the
 * playlists by name.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Collections.Generic;

namespace GalnoFen
{
    //// helper class to hold playlist library
    public class Playlist : List<Song>, IComparable<Playlist>
    {
        /// <summary>
        /// The name is the display text, the sort key and the file name (Name + ".hbp"), so
        /// renaming a playlist changes which file it is saved to.
        /// </summary>
        string strName = string.Empty;
        /// <summary>
        /// One character per song index, where '0' turns off that song's preset; an empty string
        /// means no flags were ever recorded.
        /// </summary>
        string strPresets = string.Empty;
        private bool bDirty = false;

        public string Name { get { return strName; } set { strName = value; } }
        public string Presets { get { return strPresets; } set { strPresets = value; } }
        public bool Dirty { get { return bDirty; } set { bDirty = value; } }

        public override string ToString()
        {
            return Name;
        }
        #region IComparable<Playlist> Members

        /// <summary>
        /// Culture-sensitive, case-sensitive comparison of names; this is the order
        /// PlaylistLibrary.Sort produces.
        /// </summary>
        public int CompareTo(Playlist other)
        {
            return String.Compare(Name, other.Name);
        }

        #endregion

        /// <summary>
        /// Checks GUID and display text at each position in one pass, so an earlier display-text
        /// match wins over a later GUID match; e.g. a name match at index 2 and a GUID match at
        /// index 5 returns 2.
        /// </summary>
        public int GetIndexForSong(Song s)
        {
            if (s == null)
                return -1;
            for (int i = 0; i < Count; i++)
            {
                if (s.m_strGUID == this[i].m_strGUID)
                    return i;
                if (s.ToString() == this[i].ToString())
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// With no flags every non-negative index uses its preset; otherwise an index past the end
        /// or flagged '0' does not. Example with Presets "101": index 0 gives true, 1 gives false,
        /// 3 gives false.
        /// </summary>
        public bool UseSongPreset(int index)
        {
            if (index < 0)
                return false;
            if (strPresets == string.Empty)
                return true;
            if (index >= strPresets.Length)
                return false;
            if (strPresets[index] == '0')
                return false;
            return true;
        }

        /// <summary>
        /// Only an existing flag can be changed; with empty Presets or an index out of range it
        /// returns false and writes nothing. Once the flag is changed it returns true, whatever the
        /// file save returns.
        /// </summary>
        public bool SaveViewPreset(bool bViewPreset, int index, string strFolder)
        {
            if (index < 0)
                return false;
            if (strPresets == string.Empty)
                return false;
            if (index >= strPresets.Length)
                return false;

            // Strings are immutable, so the flags are copied to an array to change one position
            // and then rebuilt.
            char[] c = strPresets.ToCharArray();
            c[index] = (bViewPreset ? '1' : '0');
            strPresets = new string(c);
            PlaylistLibrary.CreatePlaylistFile(strFolder, this);

            return true;
        }
    }

    public class PlaylistLibrary : List<Playlist>
    {
        /// <summary>
        /// Exact, case-sensitive match on the name; the first match is returned, or null when none
        /// matches.
        /// </summary>
        public Playlist FindName(string strPlaylistTitle)
        {
            foreach (Playlist p in this)
            {
                if (p.Name == strPlaylistTitle)
                    return p;
            }
            return null;
        }

        /// <summary>
        /// Builds an unsaved playlist from the list box items in display order, casting each item
        /// to Song, so any other item type throws. Presets stays empty, so UseSongPreset is true
        /// for every song.
        /// </summary>
        public static Playlist CreatePlaylist(string strPlaylistTitle, ListBox.ObjectCollection items)
        {
            Playlist serverPl = new Playlist();
            serverPl.Name = strPlaylistTitle;
            foreach (Song s in items)
            {
                serverPl.Add(s);
            }
            return serverPl;
        }

        /// <summary>
        /// Writes a Playlist root carrying Name and Presets, with one Song child per song carrying
        /// friendly name and GUID, which are the attributes CreatePlaylistLibrary reads back. An
        /// existing file of the same name is overwritten, and any exception yields false.
        /// </summary>
        public static bool CreatePlaylistFile(string strFolderPath, Playlist pl)
        {
            if (strFolderPath == string.Empty)
                return false;
            if (pl == null)
                return false;
            try
            {	////	open the selected xml file
                XmlDocument myXmlDoc = new XmlDocument();
                // create the xml declaration
                XmlDeclaration myXmlDeclare = myXmlDoc.CreateXmlDeclaration("1.0", null, "yes");
                // On a new document this is null, so InsertBefore adds the declaration as the
                // first node, ahead of the root appended below.
                XmlElement myXmlRoot = myXmlDoc.DocumentElement;
                // insert the declaration before the root
                myXmlDoc.InsertBefore(myXmlDeclare, myXmlRoot);
                XmlElement playlist = myXmlDoc.CreateElement("Playlist");
                playlist.SetAttribute("Name", pl.Name);
                playlist.SetAttribute("Presets", pl.Presets);
                myXmlDoc.AppendChild(playlist);
                //// save the songs
                foreach (Song s in pl)
                {
                    XmlElement song = myXmlDoc.CreateElement("Song");
                    song.SetAttribute("Name", s.m_strFriendlyName);
                    song.SetAttribute("GUID", s.m_strGUID);
                    playlist.AppendChild(song);
                }

                // A name containing characters not allowed in a file name makes this throw, which
                // the catch turns into false.
                myXmlDoc.Save(Path.Combine(strFolderPath, pl.Name + ".hbp"));
                // record success
                return true;
            }
            catch
            {	// failed - return failure
                return false;
            }
        }

        /// <summary>
        /// A null playlist or any I/O error is swallowed, so the caller gets no sign that nothing
        /// was deleted.
        /// </summary>
        public static void DeletePlaylistFile(string strFolderPath, Playlist pl)
        {
            try
            {
                File.Delete(Path.Combine(strFolderPath, pl.Name + ".hbp"));
            }
            catch
            {
                // ignore any exceptions
            }
        }
        /// <summary>
        /// Clears the list first, so every call is a full reload. The only return is true, even
        /// when the folder is missing; unreadable files only raise a warning naming the file.
        /// </summary>
        public bool CreatePlaylistLibrary(string strSearchFolder, string strFileExt, SongLibrary songLibrary)
        {	//// clear any existing list
            Clear();
            if (Directory.Exists(strSearchFolder))
            {//// search for xml playlist files
                // The extension is used as a wildcard suffix and every subfolder is searched.
                string[] playlistFiles = Directory.GetFiles(strSearchFolder, "*" + strFileExt, SearchOption.AllDirectories);

                foreach (string playlistFile in playlistFiles)
                {
                    // skip the all songs list
                    if (Path.GetFileName(playlistFile) == "All Songs.hbp")
                        continue;

                    try
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        // With no resolver, loading does not fetch external resources such as
                        // DTDs.
                        xmlDoc.XmlResolver = null;
                        xmlDoc.Load(playlistFile);
                        // A file whose root is not a Playlist element is skipped without a
                        // warning.
                        XmlElement playlistNode = (XmlElement)xmlDoc.SelectSingleNode("Playlist");
                        if (playlistNode != null)
                        {
                            Playlist pls = new Playlist();
                            pls.Name = playlistNode.GetAttribute("Name");
                            pls.Presets = playlistNode.GetAttribute("Presets");
                            string strKeptPresets = string.Empty;
                            XmlNodeList songNodes = playlistNode.SelectNodes("Song");
                            for (int s = 0; s < songNodes.Count; s++)
                            {
                                Song song = null;
                                XmlElement songNode = songNodes[s] as XmlElement;
                                string strGUID = songNode.GetAttribute("GUID");
                                string strName = songNode.GetAttribute("Name");
                                song = songLibrary.FindSong(strGUID, strName);
                                if (song != null)
                                {
                                    pls.Add(song);
                                    // Keeps flags aligned with the songs that were actually added.
                                    // Example: Presets "110" with three entries whose second
                                    // cannot be resolved gives "1" then "0", so the kept string is
                                    // "10". A short non-empty flag string is padded with '0', and
                                    // an empty one stays empty.
                                    if (s < pls.Presets.Length)
                                        strKeptPresets += pls.Presets[s];
                                    else if (pls.Presets != string.Empty)
                                        strKeptPresets += '0';
                                }
                            }
                            // Flags beyond the number of saved entries are carried over unchanged
                            // after the kept ones.
                            if (pls.Presets.Length > songNodes.Count)
                                strKeptPresets += pls.Presets.Substring(songNodes.Count);
                            pls.Presets = strKeptPresets;
                            Add(pls);
                        }
                    }
                    catch
                    {
                        MessageBox.Show(playlistFile, "Error Loading Playlist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            else
            {
                MessageBox.Show("Invalid path: " + strSearchFolder, "Playlist Initialization Error");
            }

            // Sorts with Playlist.CompareTo, that is, by name.
            Sort();

            return true;
        }
    }
}
