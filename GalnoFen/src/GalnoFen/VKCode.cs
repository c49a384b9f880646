namespace GalnoFen
{
	/// <summary>
	/// Summary description for VKCode.
	/// </summary>
	public class VKCode
	{
		public VKCode(uint dwCode, string strVK)
		{
			// Code is the key value, while the display string is what the object shows in lists
			// through ToString.
			Code = dwCode;
			m_strVK = strVK;
		}

		public override string ToString()
		{
			return m_strVK;

		}
		public uint Code;
		private string m_strVK;
	}
}
