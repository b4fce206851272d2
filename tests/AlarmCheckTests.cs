/*
 * Drives the main window's alarm check with one alarm at a time, of each kind, and compares the
 * next-alarm line, the shown name and how loud the sound came out. Each test first takes
 * FreshMinute, so the alarm's hour and minute are the current ones. Check then builds a fresh
 * MainForm, adds the alarm to the static list, runs one check and reads the volume back to tell
 * whether a sound started. The last two tests show the window and press its Stop Alarm and hourly
 * sound buttons.
 */
using System;
using System.IO;
using System.Windows.Forms;
using PocketAlarm;
using Xunit;

public class AlarmCheckTests : TestBase
{
	/// <summary>
	/// If GetVolume still returns this after a check, Play was never called, because Play sets the
	/// volume before anything else.
	/// </summary>
	const int Unplayed = 1234;

	/// <summary>
	/// Gives an active, repeating alarm at time's hour and minute, with every weekday checked and
	/// its dates taken from begin and end; the tests then change single fields.
	/// </summary>
	static structAlarm Alarm(alarmType type, DateTime time, DateTime begin, DateTime end)
	{
		structAlarm alarm = new structAlarm();
		// The enum's name makes the titles the assertions expect, such as "Everyday alarm".
		alarm.m_strName = type + " alarm";
		alarm.m_Type = type;
		alarm.m_bSunday = alarm.m_bMonday = alarm.m_bTuesday = alarm.m_bWednesday = true;
		alarm.m_bThursday = alarm.m_bFriday = alarm.m_bSaturday = true;
		alarm.m_nHour = (uint) time.Hour;
		alarm.m_nMinute = (uint) time.Minute;
		alarm.m_nYearB = (uint) begin.Year;
		alarm.m_nMonthB = (uint) begin.Month;
		alarm.m_nDayB = (uint) begin.Day;
		alarm.m_nYearE = (uint) end.Year;
		alarm.m_nMonthE = (uint) end.Month;
		alarm.m_nDayE = (uint) end.Day;
		alarm.m_strMelodyName = "bell.wav";
		// Played at 40 percent, the samples come out at about 0.4 of the file's own, hence the
		// 0.39 to 0.41 ranges.
		alarm.m_nVolume = 40;
		alarm.m_bRepeat = true;
		alarm.m_bActive = true;
		return alarm;
	}

	/// <summary>
	/// Runs the main window's first alarm check with this one alarm; gives the next-alarm line and
	/// name, and how loud the alarm's sound played (0 when it did not start).
	/// </summary>
	static string[] Check(structAlarm alarm, out double played)
	{
		_KM_._Sound_.SetVolume(Unplayed);
		// With the old output gone, Loudness waits for the new sound's bytes instead of reading
		// stale ones.
		File.Delete(SoundFile);
		using (MainForm main = new MainForm())
		{
			// The list is static, so the alarm is added after the window is built and before the
			// check reads it.
			MainForm.m_Alarms.Add(alarm);
			main.__CallBackAlarmsCheck();
			// Loudness is measured against bell.wav, the melody every built alarm names.
			played = _KM_._Sound_.GetVolume() == Unplayed ? 0 : Loudness(Path.Combine(Folder, "alarms/bell.wav"));
			return new[] { Text(main, "m_label_NextAlarm"), Text(main, "m_label_alarm_name") };
		}
	}

	[Fact]
	public void EverydayAlarmLeavesOutUncheckedDaysAndPlaysAtItsMinute()
	{
		DateTime now = FreshMinute();
		structAlarm alarm = Alarm(alarmType.Everyday, now, now, now);
		// Tomorrow is left out, so the next one after today's is the day after.
		switch (now.AddDays(1).DayOfWeek)
		{
			case DayOfWeek.Sunday: alarm.m_bSunday = false; break;
			case DayOfWeek.Monday: alarm.m_bMonday = false; break;
			case DayOfWeek.Tuesday: alarm.m_bTuesday = false; break;
			case DayOfWeek.Wednesday: alarm.m_bWednesday = false; break;
			case DayOfWeek.Thursday: alarm.m_bThursday = false; break;
			case DayOfWeek.Friday: alarm.m_bFriday = false; break;
			case DayOfWeek.Saturday: alarm.m_bSaturday = false; break;
		}

		double played;
		// With tomorrow unchecked, the next alarm is two days ahead at the same minute; for
		// example, on a Monday with Tuesday unchecked, it is Wednesday.
		Assert.Equal(new[] { NextAlarmText(now.AddDays(2)), "Everyday alarm" }, Check(alarm, out played));
		Assert.InRange(played, 0.39, 0.41);

		alarm.m_bActive = false;
		// An inactive alarm is neither shown nor played, and the label reads differently from the
		// "No alarms set" of an empty list.
		Assert.Equal(new[] { "No active alarms", "" }, Check(alarm, out played));
		Assert.Equal(0, played);
	}

	[Fact]
	public void SingleAlarmIsShownUntilItsTimeAndPlaysOnlyOnItsDate()
	{
		DateTime now = FreshMinute();
		double played;

		DateTime tomorrow = now.AddDays(1);
		// A single alarm for tomorrow is shown but stays silent today.
		Assert.Equal(new[] { NextAlarmText(tomorrow), "Single alarm" },
			Check(Alarm(alarmType.Single, tomorrow, tomorrow, tomorrow), out played));
		Assert.Equal(0, played);

		// Today's minute is already past: not shown any more, but it plays now.
		Assert.Equal("", Check(Alarm(alarmType.Single, now, now, now), out played)[1]);
		Assert.InRange(played, 0.39, 0.41);

		// Yesterday's single alarm is neither shown nor played.
		Assert.Equal("", Check(Alarm(alarmType.Single, now.AddDays(-1), now.AddDays(-1), now.AddDays(-1)), out played)[1]);
		Assert.Equal(0, played);
	}

	[Fact]
	public void PeriodAlarmPlaysOnlyInsideItsDatesAndIsNotShownAfterThem()
	{
		DateTime now = FreshMinute();
		double played;

		// A period starting tomorrow is shown for tomorrow and is silent today.
		Assert.Equal(new[] { NextAlarmText(now.AddDays(1)), "Period alarm" },
			Check(Alarm(alarmType.Period, now, now.AddDays(1), now.AddDays(5)), out played));
		Assert.Equal(0, played);

		// A period around today plays now and still shows tomorrow, which lies inside its dates.
		Assert.Equal(new[] { NextAlarmText(now.AddDays(1)), "Period alarm" },
			Check(Alarm(alarmType.Period, now, now.AddDays(-1), now.AddDays(1)), out played));
		Assert.InRange(played, 0.39, 0.41);

		// A period that ended yesterday is neither shown nor played.
		Assert.Equal("", Check(Alarm(alarmType.Period, now, now.AddDays(-5), now.AddDays(-1)), out played)[1]);
		Assert.Equal(0, played);
	}

	[Fact]
	public void StopAlarmEndsALoopingSoundAndPutsTheVolumeBack()
	{
		DateTime now = FreshMinute();
		using (MainForm main = new MainForm())
		{
			MainForm.m_Alarms.Add(Alarm(alarmType.Everyday, now, now, now));
			main.__CallBackAlarmsCheck();

			// bell.wav lasts a second: a looping sound goes on past it.
			ShowAfterSplash(main);
			long length = new FileInfo(SoundFile).Length;
			Pump(1200);
			Assert.True(new FileInfo(SoundFile).Length > length);

			// After Stop Alarm, the volume must be back at the window's m_nOldVolume and the
			// output must stop growing.
			Click(main, "Stop Alarm");
			Assert.Equal(main.m_nOldVolume, _KM_._Sound_.GetVolume());
			length = new FileInfo(SoundFile).Length;
			Pump(1200);
			Assert.Equal(length, new FileInfo(SoundFile).Length);
		}
	}

	[Fact]
	public void HourlySoundButtonToggles()
	{
		using (MainForm main = new MainForm())
		{
			ShowAfterSplash(main);
			// Each click flips the button's text between the two labels.
			Click(main, "Hourly sound off");
			Assert.Equal("Hourly sound on", Field<Button>(main, "m_button_HourlySound").Text);
			Click(main, "Hourly sound on");
			Assert.Equal("Hourly sound off", Field<Button>(main, "m_button_HourlySound").Text);
		}
	}
}
