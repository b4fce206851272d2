/*
 * Shows the shared alarm collection in MainForm.m_Alarms as a details list, one row per alarm, and
 * lets the user add, edit or delete entries. Each change goes through the EditAlarm dialog or a
 * direct removal. FillList then rebuilds every row from the collection, and MainForm.SaveAlarms
 * persists it. Rows are added in collection order, so a selected row index is used directly as the
 * collection index. MainForm.m_bEditAlarmOpened is true while an EditAlarm dialog is open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace PocketAlarm
{
	/// <summary>
	/// Summary description for AlarmsList.
	/// </summary>
	public class AlarmsList : System.Windows.Forms.Form
	{
		/// <summary>
		/// Column order set up in InitializeComponent must match the order of the strings built per
		/// row in FillList.
		/// </summary>
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader m_columnHeader_Name;
		private System.Windows.Forms.Button m_button_add;
		private System.Windows.Forms.Button m_button_edit;
		private System.Windows.Forms.Button m_button_delete;
		private System.Windows.Forms.ColumnHeader m_columnHeader_DateFrom;
		private System.Windows.Forms.ColumnHeader m_columnHeader_Time;
		private System.Windows.Forms.ColumnHeader m_columnHeader_Type;
		private System.Windows.Forms.ColumnHeader m_columnHeader_DateTo;
		private System.Windows.Forms.ColumnHeader m_columnHeader_Repeat;
		private System.Windows.Forms.ColumnHeader m_columnHeader_Active;
		private System.Windows.Forms.Button m_button_close;

		/// <summary>
		/// Gives the text for the Type column, and any value other than the three listed cases
		/// shows as "unknown".
		/// </summary>
		public static string AlarmTypeToName( alarmType type )
		{
			switch( type )
			{
				case alarmType.Everyday:
					return "everyday";
				case alarmType.Period:
					return "period";
				case alarmType.Single:
					return "single";
				default:
					return "unknown";
			}
		}

		public AlarmsList()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs after InitializeComponent because it needs listView1 to exist.
			FillList();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listView1 = new System.Windows.Forms.ListView();
			this.m_columnHeader_Active = new System.Windows.Forms.ColumnHeader();
			this.m_columnHeader_Name = new System.Windows.Forms.ColumnHeader();
			this.m_columnHeader_Type = new System.Windows.Forms.ColumnHeader();
			this.m_columnHeader_Time = new System.Windows.Forms.ColumnHeader();
			this.m_columnHeader_DateFrom = new System.Windows.Forms.ColumnHeader();
			this.m_columnHeader_DateTo = new System.Windows.Forms.ColumnHeader();
			this.m_columnHeader_Repeat = new System.Windows.Forms.ColumnHeader();
			this.m_button_add = new System.Windows.Forms.Button();
			this.m_button_edit = new System.Windows.Forms.Button();
			this.m_button_delete = new System.Windows.Forms.Button();
			this.m_button_close = new System.Windows.Forms.Button();
			// 
			// listView1
			// 
			this.listView1.Columns.Add(this.m_columnHeader_Active);
			this.listView1.Columns.Add(this.m_columnHeader_Name);
			this.listView1.Columns.Add(this.m_columnHeader_Type);
			this.listView1.Columns.Add(this.m_columnHeader_Time);
			this.listView1.Columns.Add(this.m_columnHeader_DateFrom);
			this.listView1.Columns.Add(this.m_columnHeader_DateTo);
			this.listView1.Columns.Add(this.m_columnHeader_Repeat);
			this.listView1.FullRowSelect = true;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView1.Location = new System.Drawing.Point(0, 3);
			this.listView1.Size = new System.Drawing.Size(233, 261);
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// m_columnHeader_Active
			// 
			this.m_columnHeader_Active.Text = "Active";
			this.m_columnHeader_Active.Width = 35;
			// 
			// m_columnHeader_Name
			// 
			this.m_columnHeader_Name.Text = "Name";
			this.m_columnHeader_Name.Width = 80;
			// 
			// m_columnHeader_Type
			// 
			this.m_columnHeader_Type.Text = "Type";
			this.m_columnHeader_Type.Width = 50;
			// 
			// m_columnHeader_Time
			// 
			this.m_columnHeader_Time.Text = "Time";
			this.m_columnHeader_Time.Width = 46;
			// 
			// m_columnHeader_DateFrom
			// 
			this.m_columnHeader_DateFrom.Text = "From";
			this.m_columnHeader_DateFrom.Width = 72;
			// 
			// m_columnHeader_DateTo
			// 
			this.m_columnHeader_DateTo.Text = "To";
			this.m_columnHeader_DateTo.Width = 72;
			// 
			// m_columnHeader_Repeat
			// 
			this.m_columnHeader_Repeat.Text = "Duration";
			this.m_columnHeader_Repeat.Width = 60;
			// 
			// m_button_add
			// 
			this.m_button_add.Location = new System.Drawing.Point(70, 270);
			this.m_button_add.Size = new System.Drawing.Size(53, 22);
			this.m_button_add.Text = "Add";
			this.m_button_add.Click += new System.EventHandler(this.OnAddClick);
			// 
			// m_button_edit
			// 
			this.m_button_edit.Location = new System.Drawing.Point(125, 270);
			this.m_button_edit.Size = new System.Drawing.Size(53, 22);
			this.m_button_edit.Text = "Edit";
			this.m_button_edit.Click += new System.EventHandler(this.OnEditClick);
			// 
			// m_button_delete
			// 
			this.m_button_delete.Location = new System.Drawing.Point(180, 270);
			this.m_button_delete.Size = new System.Drawing.Size(53, 22);
			this.m_button_delete.Text = "Delete";
			this.m_button_delete.Click += new System.EventHandler(this.OnDeleteClick);
			// 
			// m_button_close
			// 
			this.m_button_close.Location = new System.Drawing.Point(15, 270);
			this.m_button_close.Size = new System.Drawing.Size(53, 22);
			this.m_button_close.Text = "Close";
			this.m_button_close.Click += new System.EventHandler(this.m_button_close_Click);
			// 
			// AlarmsList
			// 
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(234, 295);
			this.ControlBox = false;
			this.Controls.Add(this.m_button_close);
			this.Controls.Add(this.m_button_delete);
			this.Controls.Add(this.m_button_edit);
			this.Controls.Add(this.m_button_add);
			this.Controls.Add(this.listView1);
			this.Text = "Alarms List";
		}
		#endregion

		private void m_button_close_Click(object sender, System.EventArgs e)
		{
			// Persists the collection before the form closes.
			MainForm.SaveAlarms();
			Close();
		}

		protected void FillList()
		{
			// Clearing first lets every add, edit and delete call this to rebuild without
			// duplicate rows.
			listView1.Items.Clear();
			
			foreach( structAlarm alarm in MainForm.m_Alarms )
			{
				string active = "On";
				if( alarm.m_bActive == false )
					active = "Off";

				// Date parts are joined as month/day/year without zero padding, unlike the time
				// column.
				string dateStart = alarm.m_nMonthB + "/" + alarm.m_nDayB + "/" + alarm.m_nYearB;
				string dateEnd = alarm.m_nMonthE + "/" + alarm.m_nDayE + "/" + alarm.m_nYearE	;
					
				string repeat = "single";
				if( alarm.m_bRepeat == true ) 
					repeat = "loop play";

				// Hour and minute are padded to two digits, so hour 7 and minute 5 give "07:05".
				string[] strTmp = { active , alarm.m_strName, AlarmTypeToName( alarm.m_Type ) ,
									alarm.m_nHour.ToString().PadLeft(2,'0') + ":" + alarm.m_nMinute.ToString().PadLeft(2,'0'),
									dateStart, dateEnd, repeat };
				ListViewItem lvItem = new ListViewItem( strTmp );
				// The check mark mirrors m_bActive, matching the On/Off text in the first column.
				if( alarm.m_bActive )
					lvItem.Checked = true;

				listView1.Items.Add(lvItem);
			}
		}

		private void OnEditClick(object sender, System.EventArgs e)
		{
			// The dialog works on a field-by-field copy, so the stored entry changes only through
			// the assignment made after OK.
			structAlarm pAlarm = new structAlarm();
			ListView.SelectedIndexCollection SelectedItems = listView1.SelectedIndices;
			if( SelectedItems.Count <= 0 ) 
			{
				MessageBox.Show( "Select alarm!" );
				return;
			}

			// Only the first selected row is used, and its index is valid in m_Alarms only because
			// FillList adds rows in collection order.
			int nIndex = SelectedItems[0];

			pAlarm.m_strName = ((structAlarm)MainForm.m_Alarms[nIndex]).m_strName;
			pAlarm.m_Type = ((structAlarm)MainForm.m_Alarms[nIndex]).m_Type;
			pAlarm.m_bSunday = ((structAlarm)MainForm.m_Alarms[nIndex]).m_bSunday;
			pAlarm.m_bMonday = ((structAlarm)MainForm.m_Alarms[nIndex]).m_bMonday;
			pAlarm.m_bTuesday = ((structAlarm)MainForm.m_Alarms[nIndex]).m_bTuesday;
			pAlarm.m_bWednesday = ((structAlarm)MainForm.m_Alarms[nIndex]).m_bWednesday;
			pAlarm.m_bThursday = ((structAlarm)MainForm.m_Alarms[nIndex]).m_bThursday;
			pAlarm.m_bFriday = ((structAlarm)MainForm.m_Alarms[nIndex]).m_bFriday;
			pAlarm.m_bSaturday = ((structAlarm)MainForm.m_Alarms[nIndex]).m_bSaturday;
			pAlarm.m_nHour = ((structAlarm)MainForm.m_Alarms[nIndex]).m_nHour;
			pAlarm.m_nMinute = ((structAlarm)MainForm.m_Alarms[nIndex]).m_nMinute;
			pAlarm.m_nYearB = ((structAlarm)MainForm.m_Alarms[nIndex]).m_nYearB;
			pAlarm.m_nMonthB = ((structAlarm)MainForm.m_Alarms[nIndex]).m_nMonthB;
			pAlarm.m_nDayB = ((structAlarm)MainForm.m_Alarms[nIndex]).m_nDayB;
			pAlarm.m_nYearE = ((structAlarm)MainForm.m_Alarms[nIndex]).m_nYearE;
			pAlarm.m_nMonthE = ((structAlarm)MainForm.m_Alarms[nIndex]).m_nMonthE;
			pAlarm.m_nDayE = ((structAlarm)MainForm.m_Alarms[nIndex]).m_nDayE;
			pAlarm.m_bImported = ((structAlarm)MainForm.m_Alarms[nIndex]).m_bImported;
			pAlarm.m_strMelodyName = ((structAlarm)MainForm.m_Alarms[nIndex]).m_strMelodyName;
			pAlarm.m_nVolume = ((structAlarm)MainForm.m_Alarms[nIndex]).m_nVolume;
			pAlarm.m_bRepeat = ((structAlarm)MainForm.m_Alarms[nIndex]).m_bRepeat;
			pAlarm.m_bActive = ((structAlarm)MainForm.m_Alarms[nIndex]).m_bActive;
			
			MainForm.m_bEditAlarmOpened = true;
			// The false flag is passed when editing an existing alarm, while OnAddClick passes
			// true for a new one.
			EditAlarm dlg = new EditAlarm( ref pAlarm, false );
			if( dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK )
			{
				// On cancel, nothing is stored, refreshed or saved.
				MainForm.m_Alarms[nIndex] = dlg.m_AlarmInfo;
				FillList();
				MainForm.SaveAlarms();				
			}
			// Cleared whichever way Edit Alarm was closed.
			MainForm.m_bEditAlarmOpened = false;
		}

		private void OnAddClick(object sender, System.EventArgs e)
		{
			ListView.SelectedIndexCollection SelectedItems = listView1.SelectedIndices;
			// Adding is refused with a message whenever any row is selected, so nothing must be
			// selected before a new alarm is created.
			if( SelectedItems.Count > 0 ) 
			{
				MessageBox.Show( "Demo version allows only one alarm!" );
				return;
			}

			structAlarm pAlarm = new structAlarm();
			MainForm.m_bEditAlarmOpened = true;
			EditAlarm dlg = new EditAlarm( ref pAlarm, true );
			if( dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK )
			{
				MainForm.m_Alarms.Add(dlg.m_AlarmInfo);
				FillList();
				MainForm.SaveAlarms();
			}
			MainForm.m_bEditAlarmOpened = false;
		}

		private void OnDeleteClick(object sender, System.EventArgs e)
		{
			ListView.SelectedIndexCollection SelectedItems = listView1.SelectedIndices;
			if( SelectedItems.Count <= 0 ) 
			{
				MessageBox.Show( "Select alarm!" );
				return;
			}
			
			// Removal happens at once without confirmation, then the list is rebuilt and saved so
			// the row indices stay aligned with the collection.
			MainForm.m_Alarms.RemoveAt( SelectedItems[0] );

			FillList();		
			MainForm.SaveAlarms();
		}
	}
}
