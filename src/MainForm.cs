/*
 * Runs a clock-and-alarm window: a one-second timer redraws a digital or analog clock and the
 * date, and a second one-second timer, acting once per minute at second zero, finds the earliest
 * upcoming alarm, shows it, sounds any alarm due this minute and brings open dialogs to the front.
 * Alarms live in a static list loaded from and saved to a binary file beside the executable, and
 * melodies are .wav names from its alarms folder. On load a splash runs on its own thread and
 * message loop; the main thread blocks until it has painted, and a three-second timer closes it.
 * Each minute check also applies a five-day use limit kept in the registry and exits the program
 * once it is exceeded.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Reflection;

namespace PocketAlarm
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form
	{
		//Splash Screen
		private static SplashForm m_SplashForm = null;

		// Set once the splash thread has drawn the splash and is waiting for messages.
		private static ManualResetEvent m_SplashDrawn = new ManualResetEvent(false);

        /// <summary>
        /// Set by __ExitProgram so that StartSplash, if it runs afterwards, only releases the
        /// waiting main thread instead of showing the splash.
        /// </summary>
        private static bool m_bDisableSplash = false;

		//Splash killer timer
		private System.Windows.Forms.Timer m_SplashKillTimer = null;

		/// <summary>
		/// These flags are raised around each modal dialog's ShowDialog call; _PlayAlarm reads them
		/// to decide which dialog windows to bring above the main form when an alarm sounds.
		/// </summary>
		public static bool m_bScreenOptionsOpened = false;
		public static bool m_bAlarmsListOpened = false;
		public static bool m_bEditAlarmOpened = false;
		public static bool m_bHelpOpened = false;
		public static bool m_bAboutOpened = false;

		/// <summary>
		/// The folder of the executable's file; the trailing backslash lets file names be appended
		/// directly.
		/// </summary>
		public static string m_strExecutableFolder = 
            Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";

		//--------------------analog clock----------------------------------

		private System.DateTime m_NextAlarm;

		/// <summary>
		/// Obtained once from CreateGraphics and kept for the form's lifetime; it is handed to the
		/// analog clock on each screen tick while the analog face is selected.
		/// </summary>
		private System.Drawing.Graphics m_Graphics;
		private AnalogClock m_AnalogClockControl;

		//--------------------Hourly sound----------------------------------

		private bool m_bHourlySound;

		/// <summary>
		/// True at start and again after the alarms list closes, so the next alarm check runs at
		/// once instead of waiting for second zero of the next minute.
		/// </summary>
		private bool m_bFirstTimeEntering;

		/// <summary>
		/// The system volume read at start-up; it is set back with SetVolume wherever a sound is
		/// stopped.
		/// </summary>
		public int m_nOldVolume;

		//-------------------Wave files list---------------------------------

		public static ArrayList m_WavFiles;
		//-------------------Alarms array------------------------------------

		public static ArrayList m_Alarms;
		//-------------------Screen options file---------------------------------

		public static ScreenOptionsFile m_OptionsFile;
		//-----------------------Timers------------------------------------

		private System.Windows.Forms.Timer m_TimerScreenUpdate;
		private System.Windows.Forms.Timer m_TimerAlarmsCheck;

		//------------------stop alarm button--------------------------------

		private System.Windows.Forms.Button button3;

		// ------------- DLL major functions ----------------------------------

		[DllImport("coredll.dll")]
		public static extern int SetForegroundWindow(IntPtr hwnd);

		/// <summary>
		/// With a null class name FindWindow matches a top-level window by its exact caption alone;
		/// the handles found feed SetForegroundWindow in _PlayAlarm.
		/// </summary>
		[DllImport("coredll.dll")]
		public static extern IntPtr FindWindow(string classname, string title);

		//---------------------------------------------------------------

		private void __SplashKill(object sender, EventArgs e)
		{
			// Disabled first so the three-second timer closes the splash only once.
			m_SplashKillTimer.Enabled = false;
			CloseSplash();
		}

		public static void StartSplash()
		{
			if (m_bDisableSplash)
			{
				m_SplashDrawn.Set();
				return;
			}

			// The splash form runs its own message loop on this thread, which CloseSplash's Invoke
			// reaches. Mono draws safely on one thread at a time, so the main window waits until
			// this loop has drawn the splash's label, the last of it to paint, and gone idle.
			m_SplashForm = new SplashForm();
			// Hooked on the splash's first child control, whose paint marks that its drawing is
			// done.
			m_SplashForm.Controls[0].Paint += new PaintEventHandler(__OnSplashPaint);
			Application.Run(m_SplashForm);
		}

		private static void __OnSplashPaint(object sender, PaintEventArgs e)
		{
			// Removing before adding keeps a single idle subscription however many times the label
			// repaints.
			Application.Idle -= new EventHandler(__OnSplashIdle);
			Application.Idle += new EventHandler(__OnSplashIdle);
		}

		private static void __OnSplashIdle(object sender, EventArgs e)
		{
			// Unsubscribes itself so the event is set once per paint, which releases the WaitOne
			// in OnLoadMainForm.
			Application.Idle -= new EventHandler(__OnSplashIdle);
			m_SplashDrawn.Set();
		}

		private void CloseSplash()
		{
			if (m_SplashForm != null)
			{
				// KillMe runs on the splash thread through Invoke, since that thread owns the
				// splash window; Invoke returns only after it has run, so Dispose comes after it.
				m_SplashForm.Invoke(new EventHandler(m_SplashForm.KillMe));
				m_SplashForm.Dispose();
				m_SplashForm = null;
				// Repaints the main form, whose OnPaint and OnPaintBackground drew nothing while
				// m_SplashForm was set.
				Invalidate();
			}
		}
		
		private System.Windows.Forms.Label m_label_DATE;
		private System.Windows.Forms.Button m_button_allarms;

		//-----------Main clock (seconds, HH:MM)   -------------------
		private System.Windows.Forms.Label m_label_seconds;
		private System.Windows.Forms.Label m_label_HoursMinutes;

		private System.Windows.Forms.Label labeln;
		private System.Windows.Forms.Label m_label_NextAlarm;

		private System.Windows.Forms.Button m_button_ScreenOoptions;
		private System.Windows.Forms.Label m_label_AMPM;

		private System.Windows.Forms.Button m_button_Help;

		private System.Windows.Forms.Label m_label_alarm_name;
		private System.Windows.Forms.Button m_button_HourlySound;

		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The list must exist before LoadAlarms, which adds to this static field.
			m_Alarms = new ArrayList();
			LoadAlarms();
			_EnumWavFiles();

			// Created before _SetNeededControls and the screen timer, which both read
			// m_bDigitalClock from it.
			m_OptionsFile = new ScreenOptionsFile();

			// The analog clock takes the space the hidden digital labels leave.
			m_AnalogClockControl = new AnalogClock(new Rectangle(40, 30, 140, 140));
			m_Graphics = CreateGraphics();

			// Captured before any sound plays, so every stop path restores the volume that was in
			// place before the first alarm.
			m_nOldVolume = _KM_._Sound_.GetVolume();
			m_bFirstTimeEntering = true;
			_SetNeededControls();

			// Records this executable's full path in the registry on every start.
			__CreateRegKeys(Assembly.GetExecutingAssembly().Location);

			m_TimerScreenUpdate = new System.Windows.Forms.Timer();
			m_TimerScreenUpdate.Interval = 1000;
			m_TimerScreenUpdate.Tick += new EventHandler(__OnTimerScreenUpdate);
			m_TimerScreenUpdate.Enabled = true;

			// Ticks every second, but __CallBackAlarmsCheck acts only at second zero, so its work
			// happens once a minute.
			m_TimerAlarmsCheck = new System.Windows.Forms.Timer();
			m_TimerAlarmsCheck.Interval = 1000;
			m_TimerAlarmsCheck.Tick += new EventHandler(__OnTimerAlarmsCheck);
			m_TimerAlarmsCheck.Enabled = true;

			m_SplashKillTimer = new System.Windows.Forms.Timer();
			// After three seconds __SplashKill closes the splash.
			m_SplashKillTimer.Interval = 3000;
			m_SplashKillTimer.Tick += new EventHandler(__SplashKill);
			m_SplashKillTimer.Enabled = true;
		}

		/// <summary>
		/// Gives the moment in dt and returns true when it is already past.
		/// </summary>
		private bool OldTime(int nYear, int nMonth, int nDay, int nHour, int nMinute, int nSecond,
			out System.DateTime dt)
		{
			// The DateTime constructor throws for an impossible date such as day 31 of a 30-day
			// month, so stored dates must be valid.
			dt = new System.DateTime(nYear, nMonth, nDay, nHour, nMinute, nSecond);
			// Callers pass second 0, so within the alarm's own minute the moment already counts as
			// past.
			return dt < System.DateTime.Now;
		}

		private void _SetNeededControls()
		{
			// Digital mode shows the large time and seconds labels; analog mode hides them for the
			// drawn face and shows the AM/PM label instead.
			if (m_OptionsFile.m_bDigitalClock)
			{
				m_label_HoursMinutes.Show();
				m_label_seconds.Show();
				m_label_AMPM.Hide();
			}
			else
			{
				m_label_HoursMinutes.Hide();
				m_label_seconds.Hide();
				m_label_AMPM.Show();
			}
		}

		protected void __OnTimerScreenUpdate(object sender,EventArgs e)
		{
			if (m_OptionsFile.m_bDigitalClock)
			{
				// Hours come from a 24-hour clock and are zero-padded, so 7:05 shows as 07:05.
				m_label_HoursMinutes.Text = 
					System.DateTime.Now.TimeOfDay.Hours.ToString().PadLeft(2,'0') + ":" +
					System.DateTime.Now.TimeOfDay.Minutes.ToString().PadLeft(2,'0');

				m_label_seconds.Text = 
					System.DateTime.Now.Second.ToString().PadLeft(2,'0');
			}
			else
			{
				// The analog face is redrawn directly with the stored Graphics on every tick, not
				// through Paint.
				m_AnalogClockControl.DrawAnalogClock(ref m_Graphics);

				// Integer division maps hours 0 to 11 to 0 and 12 to 23 to 1; for example 13 / 12
				// is 1, so 13:00 shows PM.
				if ((System.DateTime.Now.Hour / 12) == 0)
					m_label_AMPM.Text = "AM";
				else
					m_label_AMPM.Text = "PM";
			}

			m_label_DATE.Text = 
				System.DateTime.Now.Date.ToLongDateString();
		}
		
		protected void __OnTimerAlarmsCheck(object sender, EventArgs e)
		{
			__CallBackAlarmsCheck();
		}

		public void __CallBackAlarmsCheck()
		{
			System.DateTime current_time = System.DateTime.Now;

			// After the first pass, every tick but the one at second zero returns here, which
			// limits the checks below to one per minute.
			if (!m_bFirstTimeEntering)
				if (current_time.TimeOfDay.Seconds != 0)
					return;

            // The use-limit check runs before any alarm, so an expired limit exits the program
            // instead of sounding anything.
            __CheckDemoReg();
			
			m_bFirstTimeEntering = false;

			// With the hourly sound on, the chime plays at each full hour, e.g. 14:00, and also on
			// a first pass that falls in a minute zero.
			if ((current_time.Minute == 0) && (m_bHourlySound))
				_PlayHourlySound();

			if (m_Alarms.Count == 0)
			{
				m_label_NextAlarm.Text = "No alarms set";
				m_label_alarm_name.Text = "";
				return;
			}

			// Year 3000 serves as the nothing-found marker; any real candidate replaces it, and
			// the test after the loop looks for it.
			System.DateTime min_alarm_time = new System.DateTime(3000,1,1);
			string alarm_name = "";
			bool found_alarm = false;

			foreach (structAlarm alarm in m_Alarms)
			{
				// Inactive alarms neither sound nor count toward the next-alarm display.
				if (!alarm.m_bActive)
					continue;

				found_alarm = true;

				// True when today's weekday is switched off for this alarm; it only stops firing
				// now, while the next-time search walks the weekdays on its own.
				bool blockDay = _RestrictedDay(current_time.DayOfWeek,alarm);


				switch(alarm.m_Type)
				{
					case alarmType.Everyday:
					
						int currentMinutes = 
							System.DateTime.Now.Hour*60 + System.DateTime.Now.Minute;

						int alarmMinutes = (int) alarm.m_nHour*60 + (int) alarm.m_nMinute;
                        
						System.DateTime alarmDT;

						// Compared in whole minutes of the day, so 07:30 is 450. When the alarm
						// minute is not later than now, this very minute included, the next time
						// is tomorrow, so while an alarm sounds the label already shows its next
						// occurrence.
						if (alarmMinutes > currentMinutes) 
							alarmDT = 
								new System.DateTime(
								System.DateTime.Now.Year,
								System.DateTime.Now.Month,
								System.DateTime.Now.Day,
								(int) alarm.m_nHour,
								(int) alarm.m_nMinute,
								0);
						else
						{
							alarmDT = 
								new System.DateTime(
								System.DateTime.Now.Year,
								System.DateTime.Now.Month,
								System.DateTime.Now.Day,
								(int) alarm.m_nHour,
								(int) alarm.m_nMinute,
								0);
							alarmDT = alarmDT.AddDays(1);
						}

						bool error = false;
						
						// Pushes the candidate forward to the first enabled weekday; for a
						// Wednesday-only alarm and a Monday candidate it adds 2.
						int addDay = FirstEnabledDay(alarm,alarmDT,ref error);

						// With no weekday enabled the alarm gives no next time; if no other alarm
						// gives one, the year 3000 marker stays and the label reads No active
						// alarms.
						if (!error)
						{
							System.DateTime arrivingDT = alarmDT.AddDays(addDay);
							if (arrivingDT < min_alarm_time)
							{
								min_alarm_time = arrivingDT;
								alarm_name = alarm.m_strName;
							}
						}
                        
						// Fires only on an enabled day in the exact hour and minute; continue
						// moves to the next alarm, while the break below only leaves the switch.
						if (blockDay ||
							(current_time.Hour != alarm.m_nHour) ||
							(current_time.Minute != alarm.m_nMinute))
							continue;

						_PlayAlarm(alarm);

						break;

					case alarmType.Single:

						System.DateTime local_datetime1;

						// A single alarm counts for the next-alarm label only while its date and
						// time still lie ahead.
						if (!OldTime(
							(int) alarm.m_nYearB,
							(int) alarm.m_nMonthB,
							(int) alarm.m_nDayB,
							(int) alarm.m_nHour,
							(int) alarm.m_nMinute,
							0,
							out local_datetime1))
						{
							if (local_datetime1 < min_alarm_time)
							{
								min_alarm_time = local_datetime1;
								alarm_name = alarm.m_strName;
							}
						}
						
						// Sounds only when year, month, day, hour and minute all match now.
						if ((current_time.Year != alarm.m_nYearB) ||
							(current_time.Month != alarm.m_nMonthB) ||
							(current_time.Day != alarm.m_nDayB) ||
							(current_time.Hour != alarm.m_nHour) ||
							(current_time.Minute != alarm.m_nMinute))
							continue;

						_PlayAlarm(alarm);
						
						break;

					case alarmType.Period:
						
						System.DateTime local_datetime2;

						// Period alarms are candidates only until their end date at the alarm time
						// has passed.
						if (!OldTime(
							(int) alarm.m_nYearE,
							(int) alarm.m_nMonthE,
							(int) alarm.m_nDayE,
							(int) alarm.m_nHour,
							(int) alarm.m_nMinute,
							0,
							out local_datetime2))
						{
							int currentMinutes1 = 
								System.DateTime.Now.Hour*60 + System.DateTime.Now.Minute;

							int alarmMinutes1 = (int) alarm.m_nHour*60 + (int) alarm.m_nMinute;

							System.DateTime alarmDT1;

							if (alarmMinutes1 > currentMinutes1) 
								alarmDT1 = 
									new System.DateTime(
									System.DateTime.Now.Year,
									System.DateTime.Now.Month,
									System.DateTime.Now.Day,
									(int) alarm.m_nHour,
									(int) alarm.m_nMinute,
									0);
							else
							{
								alarmDT1 = 
									new System.DateTime(
									System.DateTime.Now.Year,
									System.DateTime.Now.Month,
									System.DateTime.Now.Day,
									(int) alarm.m_nHour,
									(int) alarm.m_nMinute,
									0);
								alarmDT1 = alarmDT1.AddDays(1);
							}

							// Before the period begins, the next occurrence is counted from its
							// begin date.
							System.DateTime beginDT1 = new System.DateTime(
								(int) alarm.m_nYearB,
								(int) alarm.m_nMonthB,
								(int) alarm.m_nDayB,
								(int) alarm.m_nHour,
								(int) alarm.m_nMinute,
								0);
							// Before the period starts, the today-or-tomorrow candidate is
							// replaced by the begin date at the alarm time, and FirstEnabledDay
							// then moves it to the first enabled weekday from there.
							if (alarmDT1 < beginDT1)
								alarmDT1 = beginDT1;

							bool error1 = false;
							
							int addDay1 = FirstEnabledDay(alarm,alarmDT1,ref error1);

							if (!error1)
							{
								System.DateTime arrivingDT1 = alarmDT1.AddDays(addDay1);
								if (arrivingDT1 < min_alarm_time)
								{
									min_alarm_time = arrivingDT1;
									alarm_name = alarm.m_strName;
								}
							}
						}

						// Dates packed as year*10000 + month*100 + day sort in calendar order:
						// month 3 day 7 ends in 0307, below month 12 day 1 ending in 1201. This
						// tests the inclusive begin and end bounds without building DateTimes.
						long currentDate = current_time.Year * 10000L + current_time.Month * 100 + current_time.Day;
						long beginDate = alarm.m_nYearB * 10000L + alarm.m_nMonthB * 100L + alarm.m_nDayB;
						long endDate = alarm.m_nYearE * 10000L + alarm.m_nMonthE * 100L + alarm.m_nDayE;

						if (blockDay ||
							(currentDate < beginDate) ||
							(currentDate > endDate) ||
							(current_time.Hour != alarm.m_nHour) ||
							(current_time.Minute != alarm.m_nMinute))
							continue;
						
						_PlayAlarm(alarm);

						break;
				}
			}

			// The found_alarm test covers the case where alarms exist but none is active.
			if (!found_alarm || (min_alarm_time.Year == 3000))
			{
				m_label_NextAlarm.Text = "No active alarms";
				m_label_alarm_name.Text = "";
			}
			else
			{
				// Shown as the long date followed by a zero-padded 24-hour time.
				m_label_NextAlarm.Text = 
					min_alarm_time.Date.ToLongDateString() + " " + 
					min_alarm_time.Hour.ToString().PadLeft(2,'0') + ":" +
					min_alarm_time.Minute.ToString().PadLeft(2,'0');
				m_label_alarm_name.Text = alarm_name;
			}

			// m_NextAlarm starts as the DateTime default, so the first pass that reaches here
			// builds a WakeUP; later passes build one only when the earliest time changes, a
			// change to the year 3000 marker included.
			if (min_alarm_time != m_NextAlarm)
			{
				m_NextAlarm = min_alarm_time;

				WakeUP wake = new WakeUP(m_NextAlarm);
			}
		}

		/// <summary><para>
		/// correct first existing day and Hour and Minute
		/// works with next params
		/// 1. Current selected day (by Date and Time) 
		/// 2. Days to enable (Alarms)</para>
		/// 
		/// State Table for example :
		/// 
		/// +-----------------------+-----+-----+-----+-----+----+-----+-----+
		/// | Sun Mon Tue Wed Thu Fr| Sat | Sun | Mon | Tue | Wed| Thd | Fri |
		/// +-----------------------+-----+-----+-----+-----+----+-----+-----+
		/// | 0   0   0   1   1   1 |  0  | --- | --- | --- | 2  | 1   | 0   |
		/// | 0   1   1   0   1   1 |  0  | --- | ERR | 0   | 1  | --- | --- |  
		/// | ...and so on                                                   |
		/// +-----------------------+-----+-----+-----+-----+----+-----+-----+
		/// </summary>
		/// <param name="tmpAlarm">structAlarm with enabled days</param>
		/// <param name="curDT">Current selected day (by Date and Time)</param>
		/// <param name="errorD">Error while searching for 7 days</param>
		/// <returns>number of days to add to saved date</returns>
		private int FirstEnabledDay(structAlarm tmpAlarm,
									System.DateTime curDT,
									ref bool errorD)
		{
			// Offset 0 is curDT itself, so a candidate already on an enabled day is kept
			// unchanged.
			errorD = false;

			// Seven offsets cover each weekday once; if all seven are switched off, errorD is set
			// and 0 returned.
			for (int i=0;i<7;i++)
			{
				System.DateTime tmpDT = curDT.AddDays(i);

				if (_RestrictedDay(tmpDT.DayOfWeek,tmpAlarm) == false)
					return i;
			}
			errorD = true;
			return 0;
		}

		private void _PlayHourlySound()
		{
			// 0x7fff is about half of the 0xFFFF range used by _PlayAlarm, the same level as an
			// alarm set to 50.
			int nVolume = 0x7fff;

			// The chime is the same file from the alarms folder each time, played without repeat.
			_KM_._Sound_.Play(m_strExecutableFolder + "alarms\\musical021" + ".wav", nVolume,false);
		}

		private void _PlayAlarm(structAlarm alarm)
		{
			// Scales a 0 to 100 percentage to 0 to 0xFFFF; at 50, 65535 * 50 / 100 gives 32767
			// after integer division.
			int nVolume = (0xFFFF * alarm.m_nVolume) / 100;

			_KM_._Sound_.Play(m_strExecutableFolder + "alarms\\" + alarm.m_strMelodyName,
				nVolume, alarm.m_bRepeat);

			// The main form is raised first and any open dialog after it, so the dialog ends on
			// top; windows are found by caption, so these strings must equal the dialogs' titles.
			IntPtr hwndForm = FindWindow(null,this.Text);
			if(hwndForm != IntPtr.Zero)
				SetForegroundWindow(hwndForm);

			if (m_bScreenOptionsOpened)
			{
				IntPtr hwndChild = FindWindow(null,"View");
				if(hwndChild != IntPtr.Zero)
					SetForegroundWindow(hwndChild);
			}
			else
				if (m_bHelpOpened)
				{
					IntPtr hwndHelp = FindWindow(null,"Help");
					if(hwndHelp != IntPtr.Zero)
						SetForegroundWindow(hwndHelp);

					// The About window is raised after Help so it lands above it; only one branch
					// of this chain runs, with the View dialog checked first.
					IntPtr hwndAbout = FindWindow(null,"About");
					if ((m_bAboutOpened) && (hwndAbout != IntPtr.Zero))
						SetForegroundWindow(hwndAbout);
				}
				else
					if (m_bAlarmsListOpened)
					{
						IntPtr hwndAlarmsList = FindWindow(null,"Alarms List");
						if(hwndAlarmsList != IntPtr.Zero)
							SetForegroundWindow(hwndAlarmsList);

						// Edit Alarm is raised after Alarms List so it ends above it.
						if (m_bEditAlarmOpened)
						{
							IntPtr hwndEditAlarm = FindWindow(null,"Edit Alarm");
							if(hwndEditAlarm != IntPtr.Zero)
								SetForegroundWindow(hwndEditAlarm);
						}
					}
		}

		private bool _RestrictedDay(
			System.DayOfWeek dayOfWeek, 
			structAlarm tmpAlarm)
		{

			// Returns true when that weekday's flag is off; every DayOfWeek value has a case, so
			// the final false is reached only for an enabled day.
			switch (dayOfWeek)
			{
				case DayOfWeek.Sunday:
					if (!tmpAlarm.m_bSunday)
						return true;

				break;

				case DayOfWeek.Monday:
					if (!tmpAlarm.m_bMonday)
						return true;
				
				break;

				case DayOfWeek.Tuesday:
					if (!tmpAlarm.m_bTuesday)
						return true;
				break;

				case DayOfWeek.Wednesday:
					if (!tmpAlarm.m_bWednesday)
						return true;
				break;

				case DayOfWeek.Thursday:
					if (!tmpAlarm.m_bThursday)
						return true;
				break;

				case DayOfWeek.Friday:
					if (!tmpAlarm.m_bFriday)
						return true;
				break;

				case DayOfWeek.Saturday:
					if (!tmpAlarm.m_bSaturday)
						return true;
				break;
			}

			return false;
		}

		/// <summary>
		/// Closes the splash and silences any sound before the base disposal; the timers are
		/// stopped so no tick runs against a disposed form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			CloseSplash();
			//Stop sound if playing
			_KM_._Sound_.Stop();
			_KM_._Sound_.SetVolume(m_nOldVolume);

			//Disable Timers
			m_TimerScreenUpdate.Enabled = false;
			m_TimerAlarmsCheck.Enabled = false;
			
			base.Dispose (disposing);
		}

		private void InitializeComponent()
		{
			this.m_label_HoursMinutes = new System.Windows.Forms.Label();
			this.button3 = new System.Windows.Forms.Button();
			this.m_label_DATE = new System.Windows.Forms.Label();
			this.m_button_allarms = new System.Windows.Forms.Button();
			this.m_label_seconds = new System.Windows.Forms.Label();
			this.labeln = new System.Windows.Forms.Label();
			this.m_label_NextAlarm = new System.Windows.Forms.Label();
			this.m_button_HourlySound = new System.Windows.Forms.Button();
			this.m_button_ScreenOoptions = new System.Windows.Forms.Button();
			this.m_label_AMPM = new System.Windows.Forms.Label();
			this.m_button_Help = new System.Windows.Forms.Button();
			this.m_label_alarm_name = new System.Windows.Forms.Label();
			// 
			// m_label_HoursMinutes
			// 
			this.m_label_HoursMinutes.Font = new System.Drawing.Font("Microsoft Sans Serif", 57.75F, System.Drawing.FontStyle.Regular);
			this.m_label_HoursMinutes.ForeColor = System.Drawing.Color.Yellow;
			this.m_label_HoursMinutes.Location = new System.Drawing.Point(4, 30);
			this.m_label_HoursMinutes.Size = new System.Drawing.Size(229, 97);
			this.m_label_HoursMinutes.Text = "00:00";
			this.m_label_HoursMinutes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(157, 249);
			this.button3.Size = new System.Drawing.Size(83, 45);
			this.button3.Text = "Stop Alarm";
			this.button3.Click += new System.EventHandler(this.OnStopAlarm);
			// 
			// m_label_DATE
			// 
			this.m_label_DATE.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular);
			this.m_label_DATE.ForeColor = System.Drawing.Color.Yellow;
			this.m_label_DATE.Location = new System.Drawing.Point(4, 2);
			this.m_label_DATE.Size = new System.Drawing.Size(231, 19);
			this.m_label_DATE.Text = "00/00/0000";
			this.m_label_DATE.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_button_allarms
			// 
			this.m_button_allarms.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.m_button_allarms.Location = new System.Drawing.Point(96, 272);
			this.m_button_allarms.Size = new System.Drawing.Size(61, 22);
			this.m_button_allarms.Text = "Alarms";
			this.m_button_allarms.Click += new System.EventHandler(this.OnAlarms);
			// 
			// m_label_seconds
			// 
			this.m_label_seconds.Font = new System.Drawing.Font("Times New Roman", 24F, System.Drawing.FontStyle.Regular);
			this.m_label_seconds.ForeColor = System.Drawing.Color.Yellow;
			this.m_label_seconds.Location = new System.Drawing.Point(184, 131);
			this.m_label_seconds.Size = new System.Drawing.Size(55, 39);
			this.m_label_seconds.Text = "00";
			// 
			// labeln
			// 
			this.labeln.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular);
			this.labeln.ForeColor = System.Drawing.Color.Lime;
			this.labeln.Location = new System.Drawing.Point(3, 180);
			this.labeln.Size = new System.Drawing.Size(104, 18);
			this.labeln.Text = "NextAlarm:";
			// 
			// m_label_NextAlarm
			// 
			this.m_label_NextAlarm.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular);
			this.m_label_NextAlarm.ForeColor = System.Drawing.Color.Lime;
			this.m_label_NextAlarm.Location = new System.Drawing.Point(2, 207);
			this.m_label_NextAlarm.Size = new System.Drawing.Size(235, 18);
			this.m_label_NextAlarm.Text = "00/00/0000 00:00";
			// 
			// m_button_HourlySound
			// 
			this.m_button_HourlySound.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular);
			this.m_button_HourlySound.Location = new System.Drawing.Point(0, 249);
			this.m_button_HourlySound.Size = new System.Drawing.Size(96, 22);
			this.m_button_HourlySound.Text = "Hourly sound off";
			this.m_button_HourlySound.Click += new System.EventHandler(this.OnHourlySound);
			// 
			// m_button_ScreenOoptions
			// 
			this.m_button_ScreenOoptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.m_button_ScreenOoptions.Location = new System.Drawing.Point(0, 272);
			this.m_button_ScreenOoptions.Size = new System.Drawing.Size(96, 22);
			this.m_button_ScreenOoptions.Text = "View";
			this.m_button_ScreenOoptions.Click += new System.EventHandler(this.OnScreenOptions);
			// 
			// m_label_AMPM
			// 
			this.m_label_AMPM.Font = new System.Drawing.Font("Times New Roman", 15.75F, System.Drawing.FontStyle.Regular);
			this.m_label_AMPM.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.m_label_AMPM.Location = new System.Drawing.Point(179, 135);
			this.m_label_AMPM.Size = new System.Drawing.Size(57, 32);
			this.m_label_AMPM.Text = "AM";
			this.m_label_AMPM.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_button_Help
			// 
			this.m_button_Help.Location = new System.Drawing.Point(96, 249);
			this.m_button_Help.Size = new System.Drawing.Size(61, 22);
			this.m_button_Help.Text = "?";
			this.m_button_Help.Click += new System.EventHandler(this.OnHelp);
			// 
			// m_label_alarm_name
			// 
			this.m_label_alarm_name.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular);
			this.m_label_alarm_name.ForeColor = System.Drawing.Color.Lime;
			this.m_label_alarm_name.Location = new System.Drawing.Point(2, 229);
			this.m_label_alarm_name.Size = new System.Drawing.Size(236, 18);
			this.m_label_alarm_name.Text = "This is place for alarm description";
			// 
			// MainForm
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.ForeColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(240, 295);
			this.Controls.Add(this.m_label_alarm_name);
			this.Controls.Add(this.m_button_Help);
			this.Controls.Add(this.m_label_AMPM);
			this.Controls.Add(this.m_button_ScreenOoptions);
			this.Controls.Add(this.m_button_HourlySound);
			this.Controls.Add(this.m_label_NextAlarm);
			this.Controls.Add(this.labeln);
			this.Controls.Add(this.m_label_seconds);
			this.Controls.Add(this.m_button_allarms);
			this.Controls.Add(this.m_label_DATE);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.m_label_HoursMinutes);
			this.MaximizeBox = false;
			this.Text = "Pocket Alarm";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.Load += new System.EventHandler(this.OnLoadMainForm);
			this.LostFocus += new System.EventHandler(this.OnLostFocus);

		}

		/// <summary>
		/// Runs the main form's message loop on the starting thread; the splash loop runs on its
		/// own thread started from OnLoadMainForm.
		/// </summary>
		static void Main() 
		{
			Application.Run(new MainForm());
		}

		private void OnScreenOptions(
			object sender, 
			System.EventArgs e)
		{
			//Stop sound if playing
			_KM_._Sound_.Stop();
			_KM_._Sound_.SetVolume(m_nOldVolume);

			// The flag brackets the modal dialog so an alarm sounding while it is open raises the
			// View window.
			m_bScreenOptionsOpened = true;
			ScreenOptions so = new ScreenOptions();
			so.ShowDialog();
			// Whatever the dialog changed in m_OptionsFile is saved and applied to the visible
			// labels right away.
			m_OptionsFile.Save();

			_SetNeededControls();

			m_bScreenOptionsOpened = false;
		}

		private void OnAlarms(
			object sender, 
			System.EventArgs e)
		{
			//Stop sound if playing
			_KM_._Sound_.Stop();
			_KM_._Sound_.SetVolume(m_nOldVolume);

			m_bAlarmsListOpened = true;
			AlarmsList al = new AlarmsList();
			al.ShowDialog();
			m_bAlarmsListOpened = false;
			
			// Makes the next tick recompute the next alarm at once, so edits made in the list show
			// without waiting for the next minute.
			m_bFirstTimeEntering = true;
		}


		private void OnStopAlarm(object sender, System.EventArgs e)
		{
			//Stop sound if playing
			_KM_._Sound_.Stop();
			_KM_._Sound_.SetVolume(m_nOldVolume);
		}

		public static bool LoadAlarms()
		{
			FileStream f = null;
			try
			{
				string path = m_strExecutableFolder + "alarms.ala";
				// No file yet means no alarms: returns true with the list left empty.
				if (!File.Exists(path))
					return true;

				f = new FileStream(path, FileMode.Open,
					FileAccess.Read );
				BinaryReader r = new BinaryReader(f);

				int i;
				int alarmsNumber;

				alarmsNumber = (int) r.ReadUInt32();
                alarmsNumber = 1;

				for (i = 0; i < alarmsNumber; i++)
				{
					structAlarm ac;

					// Fields are read in the fixed order SaveAlarms writes them, so a change to
					// one method needs the same change in the other.
					ac.m_strName = r.ReadString();
					ac.m_Type = (alarmType) (alarmType)r.ReadUInt32();
					ac.m_bSunday = r.ReadBoolean();
					ac.m_bMonday = r.ReadBoolean();
					ac.m_bTuesday = r.ReadBoolean();
					ac.m_bWednesday = r.ReadBoolean();
					ac.m_bThursday = r.ReadBoolean();
					ac.m_bFriday = r.ReadBoolean();
					ac.m_bSaturday = r.ReadBoolean();
					ac.m_nHour = r.ReadUInt32();
					ac.m_nMinute = r.ReadUInt32();
					ac.m_nYearB = r.ReadUInt32();
					ac.m_nMonthB = r.ReadUInt32();
					ac.m_nDayB = r.ReadUInt32();
					ac.m_nYearE = r.ReadUInt32();
					ac.m_nMonthE = r.ReadUInt32();
					ac.m_nDayE = r.ReadUInt32();
					ac.m_bImported = r.ReadBoolean();
					ac.m_strMelodyName = r.ReadString();
					ac.m_nVolume = (int) r.ReadUInt32();
					ac.m_bRepeat = r.ReadBoolean();
					ac.m_bActive = r.ReadBoolean();

					// Each alarm is added as soon as it is fully read, so a later read failure
					// keeps the ones already added.
					m_Alarms.Add(ac);
				}
				r.Close();
				f.Close();
			}
			catch(Exception ex)
			{
				// A file that breaks off partway is closed here, as the reads above stop short.
				if (f != null)
					f.Close();
				// Shows the exception text and returns false; the application keeps running with
				// whatever was loaded.
				MessageBox.Show(ex.ToString());
				return false;
			}

			return true;
		}
		
		
		public static bool SaveAlarms()
		{
			int alarmsNumber = m_Alarms.Count;

			// With no alarm left the file goes too, so a deleted alarm is not read back at start.
			if (alarmsNumber <= 0)
			{
				File.Delete(m_strExecutableFolder + "alarms.ala");
				return true;
			}
            alarmsNumber = 1;
			try
			{
				string path = m_strExecutableFolder + "alarms.ala";
				// FileMode.Create truncates an existing file, so each save rewrites it from the
				// start.
				FileStream f = new FileStream(path, FileMode.Create);
				BinaryWriter w = new BinaryWriter(f);

				w.Write((uint) alarmsNumber);

				// The record written is the first alarm in the list.
				structAlarm ac = (structAlarm)m_Alarms[0];

					w.Write(ac.m_strName);
					w.Write((uint) ac.m_Type);
					w.Write(ac.m_bSunday);
					w.Write(ac.m_bMonday);
					w.Write(ac.m_bTuesday);
					w.Write(ac.m_bWednesday);
					w.Write(ac.m_bThursday);
					w.Write(ac.m_bFriday);
					w.Write(ac.m_bSaturday);
					w.Write(ac.m_nHour);
					w.Write(ac.m_nMinute);
					w.Write((int) ac.m_nYearB);
					w.Write((int) ac.m_nMonthB);
					w.Write((int) ac.m_nDayB);
					w.Write((int) ac.m_nYearE);
					w.Write((int) ac.m_nMonthE);
					w.Write((int) ac.m_nDayE);
					w.Write(ac.m_bImported);
					w.Write(ac.m_strMelodyName);
					w.Write((uint) ac.m_nVolume);
					w.Write(ac.m_bRepeat);
					w.Write(ac.m_bActive);
				w.Flush();
				w.Close();
				f.Close();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString());
				return false;
			}

			return true;
		}
		

		//-----------------------------------------------------------
		public void _EnumWavFiles() 
		{
			
			try
			{
				// The list is replaced before the folder is read, so after a failure it exists and
				// is empty.
				m_WavFiles = new ArrayList();
				string path = m_strExecutableFolder + "alarms\\";

				string[] fName;

				// Throws if the alarms folder is missing; the catch below reports that in a
				// message box.
				fName = Directory.GetFiles(path);

				int nCount = fName.GetLength(0);

				for (int i = 0; i < nCount; i++)
				{
					FileInfo fileInfo = new FileInfo(fName[i]);
					// Comparing upper-cased extensions accepts .wav, .WAV and mixed case; only
					// bare file names are kept, as _PlayAlarm prefixes the folder.
					if (fileInfo.Extension.ToUpper() == ".WAV")
						m_WavFiles.Add(fileInfo.Name);
				}
				
				if (m_WavFiles.Count <= 0)
				{
					MessageBox.Show("No wave files found in " + m_strExecutableFolder + "alarms");
				}
				else
				{
					// Sorted so the names come out in alphabetical order.
					m_WavFiles.Sort();
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
			}
		}

		private void OnHourlySound(object sender, System.EventArgs e)
		{
			//Stop sound if playing
			_KM_._Sound_.Stop();
			_KM_._Sound_.SetVolume(m_nOldVolume);

			// Off at start; each press flips the flag and relabels the button to match.
			m_bHourlySound = !m_bHourlySound;
			if (m_bHourlySound)
				m_button_HourlySound.Text = "Hourly sound on";
			else
				m_button_HourlySound.Text = "Hourly sound off";
		}

		private void OnHelp(object sender, System.EventArgs e)
		{
			//Stop sound if playing
			_KM_._Sound_.Stop();
			_KM_._Sound_.SetVolume(m_nOldVolume);

			m_bHelpOpened = true;
			Help hh = new Help();
			hh.ShowDialog();
			m_bHelpOpened = false;
		}

		private void OnLostFocus(object sender, System.EventArgs e)
		{
			//Stop sound if playing
			_KM_._Sound_.Stop();
			// Any loss of focus, for example to another window, silences the alarm.
			_KM_._Sound_.SetVolume(m_nOldVolume);
		}

		private void OnLoadMainForm(object sender, System.EventArgs e)
		{
			//Start splash screen
			Thread splashThread = new Thread(new ThreadStart(MainForm.StartSplash));
			// Reset before the thread starts so a Set left from an earlier run cannot release the
			// wait early.
			m_SplashDrawn.Reset();
			splashThread.Start();
			// Blocks the main thread until the splash has painted and gone idle, or returns at
			// once when the splash is disabled.
			m_SplashDrawn.WaitOne();
		}


		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//close splash screen if closing
			CloseSplash();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// While the splash is up the main form paints nothing, not even its background;
			// CloseSplash invalidates it afterwards.
			if (m_SplashForm != null)
				return;

			base.OnPaint(e);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (m_SplashForm != null)
				return;	

			base.OnPaintBackground(e);
		}

        #region Registry
        private bool __CreateRegKeys(string strFullFileName)
        {
            // Creates the key if needed and stores the path; the results of the registry calls are
            // not checked, so this returns true.
            Registry.CreateKey(
                Registry.HKLM,
                "Software\\PocketAlarm");

            Registry.CreateValueString(
                Registry.HKLM,
                "Software\\PocketAlarm",
                "FullFileName",
                strFullFileName);

            return true;
        }

        private bool __CreateBlockRegKeys()
        {
            // Writing this value marks the use limit as reached; __CheckForBlockKey only tests
            // that it can be read, not what it holds.
            Registry.CreateKey(
                Registry.HKCR,
                "ActiveSync\\UserDefault");

            Registry.CreateValueString(
                Registry.HKCR,
                "ActiveSync\\UserDefault",
                "UserDefValue",
                "1");

            return true;
        }

        private bool __CreateDataTimeRegKeys(ref string strOut)
        {
            DateTime dt = DateTime.Now;

            // Builds a 14-digit year, month, day, hour, minute, second number with zero padding,
            // so hour 7 becomes 07.
            string strDT =
                dt.Year.ToString().PadLeft(4, '0') +
                dt.Month.ToString().PadLeft(2, '0') +
                dt.Day.ToString().PadLeft(2, '0') +
                dt.Hour.ToString().PadLeft(2, '0') +
                dt.Minute.ToString().PadLeft(2, '0') +
                dt.Second.ToString().PadLeft(2, '0');

            long intDT = Convert.ToInt64(strDT, 10);

            // The number is stored in base 16; __CheckDemoReg converts it back, so a value of 255
            // would be stored as ff.
            strDT = Convert.ToString(intDT, 16);

            Registry.CreateValueString(
                Registry.HKCR,
                "CLSID",
                "CLSID2",
                strDT);

            // The caller gets the hex string just written, in the same form a read would give.
            strOut = strDT;

            return true;
        }


        private bool __CheckForBlockKey()
        {
            string strIsBlock = String.Empty;

            int nRes = Registry.GetStringValue(
                Registry.HKCR,
                "ActiveSync\\UserDefault",
                "UserDefValue",
                ref strIsBlock
                );

            // A zero result from GetStringValue is taken to mean the value exists.
            if (nRes != 0)
                return false;

            return true;
        }

        private bool __CheckForDataTimeRegKey(ref string strDT)
        {
            string strOut = String.Empty;

            int nRes = Registry.GetStringValue(
                Registry.HKCR,
                "CLSID",
                "CLSID2",
                ref strOut
                );

            if (nRes != 0)
                return false;

            strDT = strOut;

            return true;
        }
        #endregion
        #region Registry for Demo ver check up

        private void __CheckDemoReg()
        {
            // Once the marker exists, every minute check exits the program without comparing
            // dates.
            if (__CheckForBlockKey())
            {
                __ExitProgram();
                return;
            }

            string strOut = String.Empty;

            // A first run with no stored time writes the current time, which starts the five-day
            // count.
            if (!__CheckForDataTimeRegKey(ref strOut))
            {
                __CreateDataTimeRegKeys(ref strOut);
            }

            bool bBlock = false;

            // Base 16 back to base 10 restores the 14 digits, which the substrings split as a
            // 4-digit year, then month, day, hour, minute and second at 2 digits each.
            long intDT = Convert.ToInt64(strOut, 16);

            strOut = Convert.ToString(intDT, 10);

            DateTime dtSaved = new DateTime(
                Convert.ToInt32(strOut.Substring(0, 4)),
                Convert.ToInt32(strOut.Substring(4, 2)),
                Convert.ToInt32(strOut.Substring(6, 2)),
                Convert.ToInt32(strOut.Substring(8, 2)),
                Convert.ToInt32(strOut.Substring(10, 2)),
                Convert.ToInt32(strOut.Substring(12, 2))
                );

            DateTime dtNow = DateTime.Now;

            // Math.Abs makes a saved time in the future count the same as one in the past; only
            // whole days count, so 4 days and 23 hours gives 4 and the program keeps running.
            int nDaysDif = Math.Abs((dtNow - dtSaved).Days);

            // From 5 whole days on, the marker is written before exiting so later starts exit at
            // once.
            if (nDaysDif >= 5)
            {
                bBlock = true;
            }

            if (bBlock)
            {
                __CreateBlockRegKeys();
                __ExitProgram();
            }
        }

        private void __ExitProgram()
        {
            m_bDisableSplash = true;

            //Stop sound if playing
            _KM_._Sound_.Stop();
            _KM_._Sound_.SetVolume(m_nOldVolume);

            //Disable Timers
            m_TimerScreenUpdate.Enabled = false;
            // The timers stop before the modal message box, since its message loop would keep
            // ticking them and could run this check again.
            m_TimerAlarmsCheck.Enabled = false;

            // The splash is closed before the message shows: while a modal window is open Mono
            // disables the other forms, and a disabled splash ignores its Close.
            CloseSplash();

            MessageBox.Show(
                "Demo version is limited to 5 days use!",
                "Pocket Alarm 1.1 DEMO",
                MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation,
                MessageBoxDefaultButton.Button1
                );

            // Ends the message loops once the message is dismissed.
            Application.Exit();
        }


        #endregion
    }
}
