/*
 * Works the Alarms List and Edit Alarm dialogs from the main window as a user would: adding,
 * editing and deleting, the refusals in message boxes, an alarm with no wave files, and the Test
 * button's sound. The dialogs are modal, so each step is queued with WhenShown or WhenMessage
 * before the click that opens it, and it runs from a timer inside that dialog's loop. After the
 * dialogs close, ReadBack loads alarms.ala afresh to check what was saved.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using PocketAlarm;
using Xunit;

public class AlarmsListTests : TestBase
{
	/// <summary>
	/// The action is queued before Alarms is clicked, because the click does not return until the
	/// list closes.
	/// </summary>
	static void InAlarmsList(MainForm main, Action<Form, ListView> act)
	{
		WhenShown("Alarms List", delegate(Form list)
		{
			try
			{
				// The list must set this flag while it is open; the delete test checks that it is
				// cleared after Close.
				Assert.True(MainForm.m_bAlarmsListOpened);
				act(list, Field<ListView>(list, "listView1"));
			}
			finally
			{
				// Closed even when a check fails, so that no later test finds this list.
				Click(list, "Close");
			}
		});
		Click(main, "Alarms");
	}

	/// <summary>
	/// Same order for Edit Alarm: queue first, then click Add or Edit in the list.
	/// </summary>
	static void InEditAlarm(Form list, string button, Action<Form> act)
	{
		WhenShown("Edit Alarm", act);
		Click(list, button);
	}

	static void OK(Form edit)
	{
		Field<MenuItem>(edit, "menuItem1").PerformClick();
	}

	/// <summary>
	/// Empties the static list and reloads it, so the fields come from the file and not from
	/// memory; exactly one alarm must be there.
	/// </summary>
	static structAlarm ReadBack()
	{
		MainForm.m_Alarms = new ArrayList();
		Assert.True(MainForm.LoadAlarms());
		Assert.Single(MainForm.m_Alarms);
		return (structAlarm) MainForm.m_Alarms[0];
	}

	[Fact]
	public void AddEditAndDeleteAreSavedAndReadBack()
	{
		// A new alarm starts at the current minute, so the minute must not turn during the test.
		DateTime now = FreshMinute();
		using (MainForm main = new MainForm())
		{
			ShowAfterSplash(main);
			InAlarmsList(main, delegate(Form list, ListView rows)
			{
				InEditAlarm(list, "Add", delegate(Form edit)
				{
					Assert.Equal("alarm", Field<TextBox>(edit, "m_textBox_description").Text);
					Assert.True(Field<RadioButton>(edit, "m_radioButton_Everyday").Checked);
					Assert.Equal(now.Minute, (int) Field<NumericUpDown>(edit, "m_numericUpDown_Minute").Value);
					Assert.Equal("alarm01.wav", Field<ComboBox>(edit, "m_comboBox_melody").SelectedItem);
					Field<TextBox>(edit, "m_textBox_description").Text = "Wake up";
					Field<NumericUpDown>(edit, "m_numericUpDown_Hour").Value = 6;
					Field<NumericUpDown>(edit, "m_numericUpDown_Minute").Value = 5;
					OK(edit);
				});
				// The first four subitems hold state, name, kind, and the time with a two-digit
				// hour and minute.
				Assert.Equal(new[] { "On", "Wake up", "everyday", "06:05" },
					new[] { rows.Items[0].SubItems[0].Text, rows.Items[0].SubItems[1].Text, rows.Items[0].SubItems[2].Text, rows.Items[0].SubItems[3].Text });
			});

			structAlarm saved = ReadBack();
			Assert.Equal("Wake up", saved.m_strName);
			Assert.Equal(6u, saved.m_nHour);
			Assert.Equal(5u, saved.m_nMinute);
			// Volume and flags were left alone, so these are the dialog's defaults.
			Assert.Equal(100, saved.m_nVolume);
			Assert.True(saved.m_bRepeat && saved.m_bActive && saved.m_bSunday);

			InAlarmsList(main, delegate(Form list, ListView rows)
			{
				// Edit and Delete act on the selected row; with none selected, the list refuses,
				// as the next test shows.
				rows.Items[0].Selected = true;
				InEditAlarm(list, "Edit", delegate(Form edit)
				{
					Assert.Equal("Wake up", Field<TextBox>(edit, "m_textBox_description").Text);
					Assert.Equal(6, (int) Field<NumericUpDown>(edit, "m_numericUpDown_Hour").Value);
					Field<RadioButton>(edit, "m_radioButton_single").Checked = true;
					Field<CheckBox>(edit, "m_checkBox_Active").Checked = false;
					OK(edit);
				});
				Assert.Equal("Off", rows.Items[0].SubItems[0].Text);
				Assert.Equal("single", rows.Items[0].SubItems[2].Text);
			});

			saved = ReadBack();
			Assert.Equal(alarmType.Single, saved.m_Type);
			Assert.False(saved.m_bActive);

			InAlarmsList(main, delegate(Form list, ListView rows)
			{
				rows.Items[0].Selected = true;
				Click(list, "Delete");
				Assert.Empty(rows.Items);
			});
			Assert.False(MainForm.m_bAlarmsListOpened);
		}

		// After the window is disposed, the file still loads with no alarms, so the delete was
		// saved.
		MainForm.m_Alarms = new ArrayList();
		Assert.True(MainForm.LoadAlarms());
		Assert.Empty(MainForm.m_Alarms);
	}

	[Fact]
	public void ListAndEditChecksRefuseWhatTheyMust()
	{
		using (MainForm main = new MainForm())
		{
			ShowAfterSplash(main);
			InAlarmsList(main, delegate(Form list, ListView rows)
			{
				// Each WhenMessage is queued before the click that raises the box, and its list is
				// read once the click returns.
				ArrayList messages = WhenMessage();
				Click(list, "Edit");
				Assert.Equal(new[] { "Select alarm!" }, messages.ToArray());

				messages = WhenMessage();
				Click(list, "Delete");
				Assert.Equal(new[] { "Select alarm!" }, messages.ToArray());

				InEditAlarm(list, "Add", delegate(Form edit)
				{
					messages = WhenMessage();
					Field<TextBox>(edit, "m_textBox_description").Text = "";
					OK(edit);
					Assert.Equal(new[] { "Enter alarm description!" }, messages.ToArray());

					messages = WhenMessage();
					Field<TextBox>(edit, "m_textBox_description").Text = "Holiday";
					Field<RadioButton>(edit, "m_radioButton_period").Checked = true;
					Field<DateTimePicker>(edit, "m_pickerEnd").Value = DateTime.Now.AddDays(-1);
					OK(edit);
					Assert.Equal(new[] { "Wrong begin end date interval!" }, messages.ToArray());

					// The end date before the beginning is pulled up to it for a single alarm.
					Field<RadioButton>(edit, "m_radioButton_single").Checked = true;
					OK(edit);
				});
				Assert.Single(rows.Items);
				// Both date subitems must match once the end has been pulled up to the beginning.
				Assert.Equal(rows.Items[0].SubItems[4].Text, rows.Items[0].SubItems[5].Text);

				messages = WhenMessage();
				rows.Items[0].Selected = true;
				// With one alarm already there, Add refuses with the demo message and the row
				// count stays one.
				Click(list, "Add");
				Assert.Equal(new[] { "Demo version allows only one alarm!" }, messages.ToArray());
				Assert.Single(rows.Items);

				InEditAlarm(list, "Edit", delegate(Form edit)
				{
					Assert.True(MainForm.m_bEditAlarmOpened);
					// Cancelling the edit must clear the flag set while the dialog was open.
					Field<MenuItem>(edit, "menuItem2").PerformClick();
				});
				Assert.False(MainForm.m_bEditAlarmOpened);
			});
		}
	}

	[Fact]
	public void AlarmWithNoWaveFilesIsAddedAndSaved()
	{
		using (MainForm main = new MainForm())
		{
			ShowAfterSplash(main);
			// With no wave files the melody box has nothing selected, yet the alarm is still added
			// with an empty melody name.
			MainForm.m_WavFiles = new ArrayList();
			InAlarmsList(main, delegate(Form list, ListView rows)
			{
				InEditAlarm(list, "Add", delegate(Form edit)
				{
					Assert.Null(Field<ComboBox>(edit, "m_comboBox_melody").SelectedItem);
					OK(edit);
					// Checked before the list saves it, as a failed save waits in a message box.
					structAlarm added = ((EditAlarm) edit).m_AlarmInfo;
					Assert.Equal("", added.m_strMelodyName);
				});
				Assert.Single(rows.Items);
			});
		}
		// The empty melody name survives the round trip through the file.
		Assert.Equal("", ReadBack().m_strMelodyName);
	}

	[Fact]
	public void EditAlarmTestPlaysTheSoundAtItsVolumeAndCancelPutsTheVolumeBack()
	{
		// A known volume to start from, so the end can check that Cancel puts it back.
		_KM_._Sound_.SetVolume(0xFFFF);
		using (MainForm main = new MainForm())
		{
			ShowAfterSplash(main);
			InAlarmsList(main, delegate(Form list, ListView rows)
			{
				InEditAlarm(list, "Add", delegate(Form edit)
				{
					Field<TrackBar>(edit, "m_trackBar_volume").Value = 50;
					Click(edit, "Test");
					// Test plays at the trackbar's percent of 0xFFFF: 50 gives 0xFFFF * 50 / 100 =
					// 32767.
					Assert.Equal(0xFFFF * 50 / 100, _KM_._Sound_.GetVolume());

					Assert.InRange(Loudness(Path.Combine(Folder, "alarms/alarm01.wav")), 0.49, 0.51);

					Field<MenuItem>(edit, "menuItem2").PerformClick();
				});
				Assert.False(MainForm.m_bEditAlarmOpened);
				Assert.Empty(rows.Items);
			});
		}
		// Cancel restored the volume that was set before Test played.
		Assert.Equal(0xFFFF, _KM_._Sound_.GetVolume());
	}
}
