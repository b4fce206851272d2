using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using PocketAlarm;
using Xunit;

public class TrialTests : TestBase
{
	static string Recorded()
	{
		string value = null;
		return PocketAlarm.Registry.GetStringValue(PocketAlarm.Registry.HKCR, "CLSID", "CLSID2", ref value) == 0 ? value : null;
	}

	static bool Blocked()
	{
		string value = null;
		return PocketAlarm.Registry.GetStringValue(PocketAlarm.Registry.HKCR, "ActiveSync\\UserDefault", "UserDefValue", ref value) == 0;
	}

	/// <summary>
	/// Runs the program as Main does until it ends itself; gives the text of each message it
	/// showed, closed at once, and whether the splash was still shown then; or null when it was
	/// still running after a few seconds.
	/// </summary>
	static ArrayList RunUntilExit()
	{
		// The splash timer of a window that an earlier test made runs on for three seconds, and
		// would close this run's splash.
		Pump(3000);
		ArrayList shown = new ArrayList();
		When(f => f.GetType().Name == "MessageBoxForm", delegate(Form f)
		{
			shown.Add(Field<string>(f, "msgbox_text"));
			shown.Add(Application.OpenForms.OfType<SplashForm>().Any());
			Click(f, "OK");
		});
		bool ended = true;
		System.Windows.Forms.Timer limit = new System.Windows.Forms.Timer();
		limit.Interval = 5000;
		limit.Tick += delegate { ended = false; Application.ExitThread(); };
		limit.Start();
		using (MainForm main = new MainForm())
			Application.Run(main);
		limit.Dispose();
		return ended ? shown : null;
	}

	[Fact]
	public void FirstRunRecordsItsTimeAndRuns()
	{
		Assert.Null(Recorded());
		using (MainForm main = new MainForm())
		{
			main.__CallBackAlarmsCheck();
			Assert.Equal("No alarms set", Text(main, "m_label_NextAlarm"));
		}
		long recorded = Convert.ToInt64(Convert.ToString(Convert.ToInt64(Recorded(), 16), 10));
		Assert.InRange(recorded, long.Parse(DateTime.Now.AddMinutes(-1).ToString("yyyyMMddHHmmss")),
			long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss")));
		Assert.False(Blocked());
	}

	[Fact]
	public void SixDaysAfterTheFirstRunTheProgramBlocksItselfAndEnds()
	{
		string sixDaysAgo = Convert.ToString(long.Parse(DateTime.Now.AddDays(-6).ToString("yyyyMMddHHmmss")), 16);
		PocketAlarm.Registry.CreateValueString(PocketAlarm.Registry.HKCR, "CLSID", "CLSID2", sixDaysAgo);

		Assert.Equal(new object[] { "Demo version is limited to 5 days use!", false }, RunUntilExit().ToArray());
		Assert.True(Blocked());
	}

	[Fact]
	public void BlockValueEndsTheProgramWhateverTheRecordedTime()
	{
		PocketAlarm.Registry.CreateKey(PocketAlarm.Registry.HKCR, "ActiveSync\\UserDefault");
		PocketAlarm.Registry.CreateValueString(PocketAlarm.Registry.HKCR, "ActiveSync\\UserDefault", "UserDefValue", "0");

		Assert.Equal(new object[] { "Demo version is limited to 5 days use!", false }, RunUntilExit().ToArray());
		Assert.Null(Recorded());
	}
}
