using Microsoft.Win32;

namespace PocketAlarm
{
	/// <summary>
	/// The registry calls the program makes, on the system registry (Mono keeps it in files).
	/// </summary>
	public class Registry
	{
		public static readonly RegistryKey HKLM = Microsoft.Win32.Registry.LocalMachine;
		public static readonly RegistryKey HKCR = Microsoft.Win32.Registry.ClassesRoot;

		public static void CreateKey(RegistryKey root, string strKey)
		{
			root.CreateSubKey(strKey).Close();
		}

		public static void CreateValueString(RegistryKey root, string strKey, string strName, string strValue)
		{
			RegistryKey key = root.CreateSubKey(strKey);
			key.SetValue(strName, strValue);
			key.Close();
		}

		/// <summary>
		/// Returns 0 when the value was read into strValue, and 1 when the key or the value is
		/// absent, leaving strValue as it was.
		/// </summary>
		public static int GetStringValue(RegistryKey root, string strKey, string strName, ref string strValue)
		{
			RegistryKey key = root.OpenSubKey(strKey);
			if (key == null)
				return 1;

			object value = key.GetValue(strName);
			key.Close();
			if (value == null)
				return 1;

			strValue = value.ToString();
			return 0;
		}
	}
}
