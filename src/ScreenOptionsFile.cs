using System.IO;

namespace PocketAlarm
{
	/// <summary>
	/// The screen options, kept in options.opt beside the program.
	/// </summary>
	public class ScreenOptionsFile
	{
		// Digital clock, or the classic analog one; digital until a choice is saved.
		public bool m_bDigitalClock = true;

		private string m_strPath = MainForm.m_strExecutableFolder + "options.opt";

		public ScreenOptionsFile()
		{
			if (!File.Exists(m_strPath))
				return;

			FileStream f = new FileStream(m_strPath, FileMode.Open, FileAccess.Read);
			BinaryReader r = new BinaryReader(f);
			m_bDigitalClock = r.ReadBoolean();
			r.Close();
			f.Close();
		}

		public void Save()
		{
			FileStream f = new FileStream(m_strPath, FileMode.Create);
			BinaryWriter w = new BinaryWriter(f);
			w.Write(m_bDigitalClock);
			w.Flush();
			w.Close();
			f.Close();
		}
	}
}
