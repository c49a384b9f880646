/*
 * An ordered list of songs with a name, a dirty flag and a string of per-position preset flags.
 * Playlists sort by name. Changing a preset flag writes the whole playlist back to disk through
 * PlaylistLibrary.
 */
using System;
using System.Windows.Forms;

using System.Collections.Generic;

namespace ElleTix
{
	public class Playlist : List<Song>, IComparable<Playlist>
	{
		private string strName=string.Empty;
		/// <summary>
		/// Holds one character per song position, where '0' means do not use that song's preset; an
		/// empty string means every song uses its preset.
		/// </summary>
		private string strPresets=string.Empty;
		private bool bDirty;
		public string Name {get {return strName;} set {strName=value;}}
		public string Presets {get{return strPresets;} set{strPresets = value;}}
		public bool Dirty{get{return bDirty;}set{bDirty=value;}}
		
		public Playlist()
		{
		}
		
		public override string ToString()
		{
			return this.Name;
		}
		
		public int CompareTo(Playlist other)
		{
			return string.Compare(this.Name,other.Name);
		}
		
		public int GetIndexForSong(Song s)
		{
			if (s==null) return -1;
			
			int c=Count;
			for (int i=0; i<c; i++)
			{
				// Each entry is checked by GUID and then by display name, and the first entry that
				// matches either way is returned.
				if (s.m_strGUID==this[i].m_strGUID)
					return i;
				
				//fall back to using the friendly playlist name (this will happen on songs loaded from old playlists)
				if (s.ToString()==this[i].ToString())
					return i;
			}
			return -1;
		}
		
		public bool UseSongPreset( int index )
		{
			if (index<0) return false;
			// With no flags, every non-negative index uses its preset; an index past the end of
			// the string does not.
			if (strPresets==string.Empty) return true;
			if (index>=strPresets.Length) return false;
			if (strPresets[index]=='0') return false;
			return true;
		}

		public bool SaveViewPreset( bool bViewPreset, int index, string strFolder )
		{
			if (index<0) return false;
			// Flags can only be edited in place, so an empty string or an index past the end is
			// refused without writing.
			if (strPresets==string.Empty) return false;
			if (index>=strPresets.Length) return false;

			// For example, "101" with index 1 and true becomes "111".
			char[] tmp=strPresets.ToCharArray();
			tmp[index] = bViewPreset ? '1':'0';
			strPresets = new string(tmp);				
			//force playlist library to update this playlist
			PlaylistLibrary.CreatePlaylistFile(strFolder,this);

			return true;
		}
	}
}
