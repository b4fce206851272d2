using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace PocketAlarm
{
	/// <summary>
	/// Asks the device to start the program at the given time, so that the alarm is checked even
	/// when the program is not running then.
	/// </summary>
	public class WakeUP
	{
		[StructLayout(LayoutKind.Sequential)]
		private struct SYSTEMTIME
		{
			public ushort wYear;
			public ushort wMonth;
			public ushort wDayOfWeek;
			public ushort wDay;
			public ushort wHour;
			public ushort wMinute;
			public ushort wSecond;
			public ushort wMilliseconds;
		}

		[DllImport("coredll.dll")]
		private static extern int CeRunAppAtTime(string appName, ref SYSTEMTIME time);

		public WakeUP(System.DateTime wakeTime)
		{
			SYSTEMTIME st = new SYSTEMTIME();
			st.wYear = (ushort) wakeTime.Year;
			st.wMonth = (ushort) wakeTime.Month;
			st.wDayOfWeek = (ushort) wakeTime.DayOfWeek;
			st.wDay = (ushort) wakeTime.Day;
			st.wHour = (ushort) wakeTime.Hour;
			st.wMinute = (ushort) wakeTime.Minute;
			st.wSecond = (ushort) wakeTime.Second;

			CeRunAppAtTime(Assembly.GetExecutingAssembly().Location, ref st);
		}
	}
}
