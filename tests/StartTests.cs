/*
 * Checks a fresh start: the splash shows with the main window and is gone within 3.5 seconds, then
 * the window shows today's date, the HH:mm time and "No alarms set".
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PocketAlarm;
using Xunit;

public class StartTests : TestBase
{
	[Fact]
	public void SplashClosesAndTheMainWindowShowsDateClockAndNoAlarms()
	{
		FreshMinute();
		using (MainForm main = new MainForm())
		{
			main.Show();
			Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is SplashForm);

			Pump(3500);
			Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is SplashForm);

			Assert.Equal("No alarms set", Text(main, "m_label_NextAlarm"));
			Assert.Equal(DateTime.Now.ToLongDateString(), Text(main, "m_label_DATE"));
			Assert.Equal(DateTime.Now.ToString("HH:mm"), Text(main, "m_label_HoursMinutes"));
		}
	}
}
