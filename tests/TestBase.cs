using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PocketAlarm;

/// <summary>
/// Each test starts as a new program: no alarms file, no options file, no sound and no trial
/// recorded; the registry and the speaker's output are the tests' own.
/// </summary>
public class TestBase : IDisposable
{
	public static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
	public static readonly string SoundFile = Path.Combine(Folder, "sound.raw");

	static TestBase()
	{
		// A failed check inside a dialog then ends its test instead of waiting in an error dialog.
		Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
		string registry = Path.Combine(Folder, "registry");
		if (Directory.Exists(registry))
			Directory.Delete(registry, true);
		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
		Environment.SetEnvironmentVariable("POCKETALARM_SOUND_FILE", SoundFile);
		// X input methods are not safe with the splash's second UI thread.
		Environment.SetEnvironmentVariable("MONO_WINFORMS_XIM_STYLE", "disabled");
		Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH",
			"/usr/share/alsa/alsa.conf:" + Path.GetFullPath(Path.Combine(Folder, "../../../../stubs/asoundrc")));
	}

	public TestBase()
	{
		File.Delete(Path.Combine(Folder, "alarms.ala"));
		File.Delete(Path.Combine(Folder, "options.opt"));
		File.Delete(SoundFile);
		Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree("ActiveSync", false);
		Microsoft.Win32.Registry.ClassesRoot.CreateSubKey("CLSID").DeleteValue("CLSID2", false);
		// A program ended by the trial check leaves the splash turned off.
		typeof(MainForm).GetField("m_bDisableSplash", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	public void Dispose()
	{
		_KM_._Sound_.Stop();
	}

	public static T Field<T>(object o, string name)
	{
		return (T) o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	public static string Text(object form, string label)
	{
		return Field<Control>(form, label).Text;
	}

	public static void Click(Control form, string text)
	{
		foreach (Control c in form.Controls)
			if (c.Text == text && c is ButtonBase)
			{
				if (c is RadioButton)
					((RadioButton) c).Checked = true;
				else
					((Button) c).PerformClick();
				return;
			}
		throw new ArgumentException("no button " + text);
	}

	/// <summary>
	/// Runs act on the open form that matches, from a timer that ticks in the modal loop showing it.
	/// </summary>
	public static void When(Predicate<Form> match, Action<Form> act)
	{
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		timer.Interval = 50;
		timer.Tick += delegate
		{
			foreach (Form f in Application.OpenForms)
				if (f.Visible && match(f))
				{
					timer.Dispose();
					act(f);
					return;
				}
		};
		timer.Start();
	}

	public static void WhenShown(string title, Action<Form> act)
	{
		When(f => f.Text == title, act);
	}

	/// <summary>
	/// Closes the next message box with its OK button; the returned list then holds its text.
	/// Close() alone is refused while another modal window has the focus, as the Alarms List has
	/// once an alarm has raised it.
	/// </summary>
	public static ArrayList WhenMessage()
	{
		ArrayList messages = new ArrayList();
		When(f => f.GetType().Name == "MessageBoxForm", delegate(Form f)
		{
			messages.Add(Field<string>(f, "msgbox_text"));
			Click(f, "OK");
		});
		return messages;
	}

	/// <summary>
	/// Shows the main window as the program starts it and waits until the splash has closed, so
	/// that the splash thread has nothing left to draw while the test draws.
	/// </summary>
	public static void ShowAfterSplash(MainForm main)
	{
		main.Show();
		for (int i = 0; i < 50 && Application.OpenForms.Cast<Form>().Any(f => f is SplashForm); i++)
			Pump(100);
	}

	public static void Pump(int milliseconds)
	{
		DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
		while (DateTime.Now < end)
		{
			Application.DoEvents();
			Thread.Sleep(10);
		}
	}

	/// <summary>
	/// Waits out the last seconds of a minute, so that a test's minute stays the same throughout.
	/// </summary>
	public static DateTime FreshMinute()
	{
		if (DateTime.Now.Second >= 50)
			Thread.Sleep((61 - DateTime.Now.Second) * 1000);
		return DateTime.Now;
	}

	public static string NextAlarmText(DateTime dt)
	{
		return dt.ToLongDateString() + " " + dt.ToString("HH:mm");
	}

	/// <summary>
	/// How loud the sound that went to the speaker is against the start of the wave file's data.
	/// </summary>
	public static double Loudness(string wave)
	{
		for (int i = 0; i < 200 && !(File.Exists(SoundFile) && new FileInfo(SoundFile).Length > 0); i++)
			Thread.Sleep(10);
		byte[] played = File.ReadAllBytes(SoundFile);
		byte[] data = File.ReadAllBytes(wave);
		double sumPlayed = 0, sumData = 0;
		for (int i = 0; i + 1 < played.Length && 44 + i + 1 < data.Length; i += 2)
		{
			sumPlayed += Math.Abs((int) BitConverter.ToInt16(played, i));
			sumData += Math.Abs((int) BitConverter.ToInt16(data, 44 + i));
		}
		return sumPlayed / sumData;
	}
}
