/*
 * Drives MainForm through its View and Help buttons, checking the clock labels and the static open
 * flags. Each dialog's handler is registered with WhenShown before the click that opens it, and
 * closes the dialog itself. The clock choice is read back through a new ScreenOptionsFile after
 * the form is disposed, showing it persists.
 */
using System;
using System.Windows.Forms;
using PocketAlarm;
using Xunit;

public class ViewHelpTests : TestBase
{
	static void ChooseInView(MainForm main, string choice)
	{
		// Registered before View is clicked, so the handler is waiting when the dialog appears; it
		// checks the open flag while the dialog is up.
		WhenShown("View", delegate(Form view)
		{
			Assert.True(MainForm.m_bScreenOptionsOpened);
			Click(view, choice);
			Click(view, "OK");
		});
		Click(main, "View");
	}

	[Fact]
	public void ViewChoiceSwitchesTheClockAndIsKeptAcrossRestarts()
	{
		using (MainForm main = new MainForm())
		{
			ShowAfterSplash(main);
			Assert.True(Field<Label>(main, "m_label_HoursMinutes").Visible);

			ChooseInView(main, "Classic clock");
			Assert.False(MainForm.m_bScreenOptionsOpened);
			Assert.False(Field<Label>(main, "m_label_HoursMinutes").Visible);
			Assert.True(Field<Label>(main, "m_label_AMPM").Visible);
		}

		Assert.False(new ScreenOptionsFile().m_bDigitalClock);
		using (MainForm main = new MainForm())
		{
			ShowAfterSplash(main);
			Assert.True(Field<Label>(main, "m_label_AMPM").Visible);

			ChooseInView(main, "Digital clock");
			Assert.True(Field<Label>(main, "m_label_HoursMinutes").Visible);
			Assert.False(Field<Label>(main, "m_label_AMPM").Visible);
		}
		Assert.True(new ScreenOptionsFile().m_bDigitalClock);
	}

	[Fact]
	public void HelpOpensAboutAndEachClosesWithOK()
	{
		bool aboutSeen = false;
		using (MainForm main = new MainForm())
		{
			ShowAfterSplash(main);
			WhenShown("Help", delegate(Form help)
			{
				Assert.StartsWith("Pocket Alarm", Field<TextBox>(help, "textBox1").Text);
				WhenShown("About", delegate(Form about)
				{
					aboutSeen = MainForm.m_bAboutOpened && MainForm.m_bHelpOpened;
					Click(about, "OK");
				});
				Click(help, "About");
				// About's handler has already clicked OK here, so closing About clears its flag
				// while Help is still open.
				Assert.False(MainForm.m_bAboutOpened);
				Click(help, "OK");
			});
			Click(main, "?");
		}
		Assert.True(aboutSeen);
		Assert.False(MainForm.m_bHelpOpened);
	}
}
