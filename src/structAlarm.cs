namespace PocketAlarm
{
	/// <summary>
	/// The kinds of alarm; alarms.ala stores them as a uint.
	/// </summary>
	public enum alarmType
	{
		Everyday,
		Period,
		Single
	}

	/// <summary>
	/// One alarm, with the fields LoadAlarms and SaveAlarms read and write, in their order.
	/// </summary>
	public struct structAlarm
	{
		public string m_strName;
		public alarmType m_Type;
		public bool m_bSunday;
		public bool m_bMonday;
		public bool m_bTuesday;
		public bool m_bWednesday;
		public bool m_bThursday;
		public bool m_bFriday;
		public bool m_bSaturday;
		public uint m_nHour;
		public uint m_nMinute;
		public uint m_nYearB;
		public uint m_nMonthB;
		public uint m_nDayB;
		public uint m_nYearE;
		public uint m_nMonthE;
		public uint m_nDayE;
		public bool m_bImported;
		public string m_strMelodyName;
		// Percent, 0 to 100, as the volume trackbar gives it.
		public int m_nVolume;
		public bool m_bRepeat;
		public bool m_bActive;
	}
}
