/*
 * Holds playlists loaded from .hbp XML files and provides static helpers to build, write and
 * delete them. Each file has a Playlist root with Name and Presets attributes and one Song child
 * per entry, carrying Name and GUID. Loading resolves each Song entry against a SongLibrary, and
 * the result is sorted by name.
 */
using System.Xml;
using System.Windows.Forms;

using System.Collections.Generic;

namespace ElleTix
{
public class PlaylistLibrary : List<Playlist>
{
	
	/// <summary>
	/// The match is exact and case-sensitive; the first match is returned, or null if there is
	/// none.
	/// </summary>
	public Playlist FindName(string strPlaylistTitle)
	{
		foreach (Playlist pl in this)
		{
			if (pl.Name==strPlaylistTitle)
				return pl;
		}
		return null;
	}
	
	public static Playlist CreatePlaylist(string strPlaylistTitle, ListBox.ObjectCollection items)
	{
		Playlist pl = new Playlist();
		pl.Name = strPlaylistTitle;
		// Every item must be a Song, or the cast throws.
		foreach (Song s in items)
		{
			pl.Add(s);
		}

		return pl;
	}
	
	public static bool CreatePlaylistFile(string strFolderPath, Playlist pl)
	{
		if (strFolderPath==string.Empty) return false;
		if (pl==null) return false;

		try
		{
			//Create the new, empty data file.
			//
			XmlDocument newFile = new XmlDocument();
			XmlDeclaration xmldecl;
			xmldecl = newFile.CreateXmlDeclaration("1.0", null, "yes");
			// DocumentElement is null on a new document, so the declaration is simply appended as
			// the first node.
			XmlElement root = newFile.DocumentElement;
			newFile.InsertBefore(xmldecl, root);

			// Create a new element node.
			XmlElement elem = newFile.CreateElement("Playlist");
			elem.SetAttribute("Name",pl.Name);
			elem.SetAttribute("Presets",pl.Presets);
			newFile.AppendChild(elem);

			foreach (Song s in pl)
			{
				XmlElement elem2 = newFile.CreateElement("Song");
				elem2.SetAttribute("Name",s.m_strFriendlyName);
				elem2.SetAttribute("GUID",s.m_strGUID);
				elem.AppendChild(elem2);
			}
			
			// The file is named after the playlist and overwrites any existing file of that name;
			// any failure returns false.
			newFile.Save(strFolderPath + "\\" + pl.Name + ".hbp" );
			return true;
		}
		catch
		{
			return false;
		}
	}

	public static void DeletePlaylistFile(string strFolderPath, Playlist pl)
	{
		try
		{
			// Errors such as a missing file are ignored.
			System.IO.File.Delete(strFolderPath + "\\" + pl.Name + ".hbp");
		}
		catch{}
	}

	public bool CreatePlaylistLibrary(string strSearchFolder, string strFileExt, SongLibrary songLibrary)
	{
		Clear();

		// The search is recursive. An error here is not caught in this method and goes to the
		// caller.
		string[] filePaths = System.IO.Directory.GetFiles(strSearchFolder, "*" + strFileExt, System.IO.SearchOption.AllDirectories );
		foreach (string filename in filePaths)
		{
			// The "All Songs" file is skipped by its exact name.
			if (System.IO.Path.GetFileName(filename)=="All Songs.hbp") continue; //don't display "All Songs" playlist
			try
			{
				//load xml docs
				XmlDocument xd = new XmlDocument();
				// With no resolver, external DTDs and entities are not fetched.
				xd.XmlResolver = null;
				xd.Load(filename);
				XmlElement rootNode= (XmlElement)xd.SelectSingleNode("Playlist");
				if (rootNode!=null)
				{
					Playlist pl = new Playlist();
					pl.Name = rootNode.GetAttribute("Name");
					pl.Presets = rootNode.GetAttribute("Presets");
					
					// Get a collection of the song nodes.
					XmlNodeList nodes = rootNode.SelectNodes("Song");
					for (int i=0; i<nodes.Count; i++)
					{
						Song s;
						XmlElement element = nodes[i] as XmlElement;
						
						string strTemp=element.GetAttribute("GUID");
						string strName=element.GetAttribute("Name");
						// A song that cannot be resolved is left out after a message, and the
						// playlist is still added.
						s = songLibrary.FindSong(strTemp,strName);
						if (s!=null)
							pl.Add(s);
						else
							MessageBox.Show("Unable to locate song " + strName,"Error Loading Playlist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					Add(pl);
				}
			}
			catch
			{
				// A playlist is added only after its loop completes, so a failing file adds
				// nothing and is reported by its path.
				MessageBox.Show(filename,"Error Loading Playlist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		
		// Sorts by Playlist.CompareTo, which compares names. The method always returns true.
		Sort();
		return true;
	}
}
}
