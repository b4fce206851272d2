/*
 * Edits one alarm record. The constructor fills the controls from the passed alarm when editing,
 * or from defaults when adding. The OK handler validates the input and copies the controls into
 * the public m_AlarmInfo field, which the caller reads after DialogResult.OK. The sound volume
 * read at construction is set back on OK, Cancel and Dispose. The melody list comes from
 * MainForm.m_WavFiles, and the two date pickers are created at runtime in the place of two
 * placeholder labels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PocketAlarm
{
	/// <summary>
	/// Dialog for adding or editing an alarm.
	/// </summary>
	public class EditAlarm : Form
	{
		/// <summary>
		/// Volume read when the dialog opens; written back by Cancel, OK and Dispose.
		/// </summary>
		public int m_nOldVolume;
		/// <summary>
		/// Filled only by the OK handler and not seeded from the alarm passed to the constructor.
		/// </summary>
		public structAlarm m_AlarmInfo;
		/// <summary>
		/// Both pickers are created in the constructor rather than in InitializeComponent, taking
		/// the position and size of the placeholder labels.
		/// </summary>
		private DateTimePicker m_pickerBegin;
		private DateTimePicker m_pickerEnd;
		private System.Windows.Forms.TextBox m_textBox_description;
		private System.Windows.Forms.TrackBar m_trackBar_volume;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox m_comboBox_melody;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelPlaceHolder_begin;
		private System.Windows.Forms.Label labelPlaceHolder_end;
		private System.Windows.Forms.Label m_label_end;
		private System.Windows.Forms.Label m_label_begin;
		private System.Windows.Forms.RadioButton m_radioButton_single;
		private System.Windows.Forms.RadioButton m_radioButton_period;
		private System.Windows.Forms.CheckBox m_checkBox_Sunday;
		private System.Windows.Forms.CheckBox m_checkBox_Monday;
		private System.Windows.Forms.CheckBox m_checkBox_Wednesday;
		private System.Windows.Forms.CheckBox m_checkBox_Thursday;
		private System.Windows.Forms.CheckBox m_checkBox_Friday;
		private System.Windows.Forms.CheckBox m_checkBox_Saturday;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.RadioButton m_radioButton_Everyday;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.NumericUpDown m_numericUpDown_Hour;
		private System.Windows.Forms.NumericUpDown m_numericUpDown_Minute;
        private System.Windows.Forms.CheckBox m_checkBox_Active;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckBox m_checkBox_Tuesday;
		private System.Windows.Forms.CheckBox m_checkBox_Repeat;
        private System.Windows.Forms.Button m_button_play;

		/// <summary>
		/// tmpAlarm is only read, and only when bAdd is false; with bAdd true every control gets a
		/// default value.
		/// </summary>
		public EditAlarm(ref structAlarm tmpAlarm, bool bAdd)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_nOldVolume= _KM_._Sound_.GetVolume();//save old volume


			// Items keep the order of m_WavFiles, so the IndexOf lookup below and SelectedItem in
			// OK and OnPlay work on these same entries.
			for(int i=0;i<MainForm.m_WavFiles.Count;i++)
			{
				m_comboBox_melody.Items.Add(MainForm.m_WavFiles[i]);
			}

			m_pickerBegin= new DateTimePicker();
			m_pickerEnd = new DateTimePicker();
			m_pickerBegin.Location= labelPlaceHolder_begin.Location;
			m_pickerEnd.Location =labelPlaceHolder_end.Location;

			m_pickerBegin.Size =labelPlaceHolder_begin.Size;
			m_pickerEnd.Size =labelPlaceHolder_end.Size;

			labelPlaceHolder_begin.Parent.Controls.Add(m_pickerBegin);
			labelPlaceHolder_end.Parent.Controls.Add(m_pickerEnd);

			// Removal comes after the Add calls because both reach the form through the
			// placeholder's Parent, which is cleared once the placeholder is removed.
			labelPlaceHolder_begin.Parent.Controls.Remove(labelPlaceHolder_begin);
			labelPlaceHolder_end.Parent.Controls.Remove(labelPlaceHolder_end);

			if(!bAdd)
			{
				m_textBox_description.Text= tmpAlarm.m_strName;
				// Each type checks its own radio button; the designer leaves Single checked, which
				// is overwritten here.
				m_radioButton_Everyday.Checked =	tmpAlarm.m_Type==alarmType.Everyday;
				m_radioButton_single.Checked=		tmpAlarm.m_Type==alarmType.Single;
				m_radioButton_period.Checked =		tmpAlarm.m_Type==alarmType.Period;

				m_checkBox_Sunday.Checked =			tmpAlarm.m_bSunday;
				m_checkBox_Monday.Checked =			tmpAlarm.m_bMonday;
				m_checkBox_Tuesday.Checked =		tmpAlarm.m_bTuesday;
				m_checkBox_Wednesday.Checked =	tmpAlarm.m_bWednesday;
				m_checkBox_Thursday.Checked =		tmpAlarm.m_bThursday;
				m_checkBox_Friday.Checked =			tmpAlarm.m_bFriday;
				m_checkBox_Saturday.Checked =		tmpAlarm.m_bSaturday;

				// The Hour range is 0-23 and the Minute range is 0-59; a stored value outside
				// these throws ArgumentOutOfRangeException from the Value setter.
				m_numericUpDown_Hour.Value= tmpAlarm.m_nHour;
				m_numericUpDown_Minute.Value	= tmpAlarm.m_nMinute;

				// Throws if the stored parts do not form a valid date, for example month 0.
				DateTime tmpDateBegin= new DateTime((int)tmpAlarm.m_nYearB, (int)tmpAlarm.m_nMonthB, (int)tmpAlarm.m_nDayB);
				DateTime tmpDateEnd= new DateTime((int)tmpAlarm.m_nYearE, (int)tmpAlarm.m_nMonthE, (int)tmpAlarm.m_nDayE);
				m_pickerBegin.Value = tmpDateBegin;
				m_pickerEnd.Value = tmpDateEnd;

				// IndexOf returns -1 when the stored melody is no longer in the wav list, so no
				// melody is selected. OK then stores an empty melody name.
				int nCount=(int)m_comboBox_melody.Items.IndexOf(tmpAlarm.m_strMelodyName);
				m_comboBox_melody.SelectedIndex=nCount;
				// TrackBar Maximum is 100, so a stored volume above it throws.
				m_trackBar_volume.Value			= tmpAlarm.m_nVolume;
				m_checkBox_Active.Checked		= tmpAlarm.m_bActive;

				m_checkBox_Repeat.Checked		= tmpAlarm.m_bRepeat;
			}
			else
			{
				//setting default alarm params
				m_textBox_description.Text= "alarm";
				m_radioButton_Everyday.Checked =	true;

				m_checkBox_Sunday.Checked =			true;
				m_checkBox_Monday.Checked =			true;
				m_checkBox_Tuesday.Checked =		true;
				m_checkBox_Wednesday.Checked =	true;
				m_checkBox_Thursday.Checked =		true;
				m_checkBox_Friday.Checked =			true;
				m_checkBox_Saturday.Checked =		true;

				// The default time is the current clock time, for example 14:05 gives hour 14 and
				// minute 5.
				m_numericUpDown_Hour.Value= DateTime.Now.TimeOfDay.Hours;
				m_numericUpDown_Minute.Value	= DateTime.Now.TimeOfDay.Minutes;

				m_pickerBegin.Value=DateTime.Now;
				m_pickerEnd.Value= DateTime.Now;

				// Index 0 requires at least one wav file in MainForm.m_WavFiles. With an empty
				// list no melody is selected.
				if(m_comboBox_melody.Items.Count>0)
					m_comboBox_melody.SelectedIndex=0;
				// Same scale as OnPlay: 100 maps to 65535.
				m_trackBar_volume.Value			= 100;
				m_checkBox_Active.Checked		= true;
				m_checkBox_Repeat.Checked		= true;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected  override void Dispose(bool disposing)
		{
			// Also covers a close that goes through neither OK nor Cancel.
			_KM_._Sound_.SetVolume(m_nOldVolume);
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		// InitializeComponent()
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.m_textBox_description = new System.Windows.Forms.TextBox();
			this.m_trackBar_volume = new System.Windows.Forms.TrackBar();
			this.label2 = new System.Windows.Forms.Label();
			this.m_comboBox_melody = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.labelPlaceHolder_begin = new System.Windows.Forms.Label();
			this.labelPlaceHolder_end = new System.Windows.Forms.Label();
			this.m_label_end = new System.Windows.Forms.Label();
			this.m_label_begin = new System.Windows.Forms.Label();
			this.m_radioButton_single = new System.Windows.Forms.RadioButton();
			this.m_radioButton_period = new System.Windows.Forms.RadioButton();
			this.m_checkBox_Sunday = new System.Windows.Forms.CheckBox();
			this.m_checkBox_Monday = new System.Windows.Forms.CheckBox();
			this.m_checkBox_Tuesday = new System.Windows.Forms.CheckBox();
			this.m_checkBox_Wednesday = new System.Windows.Forms.CheckBox();
			this.m_checkBox_Thursday = new System.Windows.Forms.CheckBox();
			this.m_checkBox_Friday = new System.Windows.Forms.CheckBox();
			this.m_checkBox_Saturday = new System.Windows.Forms.CheckBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.m_radioButton_Everyday = new System.Windows.Forms.RadioButton();
			this.m_numericUpDown_Hour = new System.Windows.Forms.NumericUpDown();
			this.m_numericUpDown_Minute = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.m_button_play = new System.Windows.Forms.Button();
			this.m_checkBox_Active = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.m_checkBox_Repeat = new System.Windows.Forms.CheckBox();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(-2, 2);
			this.label1.Size = new System.Drawing.Size(37, 18);
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// m_textBox_description
			// 
			this.m_textBox_description.BackColor = System.Drawing.Color.White;
			this.m_textBox_description.Location = new System.Drawing.Point(36, 1);
			this.m_textBox_description.MaxLength = 100;
			this.m_textBox_description.Size = new System.Drawing.Size(142, 22);
			this.m_textBox_description.Text = "";
			this.m_textBox_description.WordWrap = false;
			// 
			// m_trackBar_volume
			// 
			this.m_trackBar_volume.LargeChange = 10;
			this.m_trackBar_volume.Location = new System.Drawing.Point(137, 240);
			this.m_trackBar_volume.Maximum = 100;
			this.m_trackBar_volume.Size = new System.Drawing.Size(97, 42);
			this.m_trackBar_volume.TickFrequency = 10;
			this.m_trackBar_volume.Value = 7;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(94, 244);
			this.label2.Size = new System.Drawing.Size(45, 14);
			this.label2.Text = "volume";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// m_comboBox_melody
			// 
			this.m_comboBox_melody.Location = new System.Drawing.Point(44, 215);
			this.m_comboBox_melody.Size = new System.Drawing.Size(140, 22);
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.label3.Location = new System.Drawing.Point(0, 218);
			this.label3.Size = new System.Drawing.Size(41, 16);
			this.label3.Text = "Sound";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelPlaceHolder_begin
			// 
			this.labelPlaceHolder_begin.Location = new System.Drawing.Point(36, 161);
			this.labelPlaceHolder_begin.Size = new System.Drawing.Size(184, 16);
			this.labelPlaceHolder_begin.Text = "@@@@@@@@@@@@@@@@@@";
			// 
			// labelPlaceHolder_end
			// 
			this.labelPlaceHolder_end.Location = new System.Drawing.Point(37, 185);
			this.labelPlaceHolder_end.Size = new System.Drawing.Size(184, 16);
			this.labelPlaceHolder_end.Text = "@@@@@@@@@@@@@@@@@@@@";
			// 
			// m_label_end
			// 
			this.m_label_end.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.m_label_end.Location = new System.Drawing.Point(-5, 185);
			this.m_label_end.Size = new System.Drawing.Size(24, 13);
			this.m_label_end.Text = "To";
			this.m_label_end.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// m_label_begin
			// 
			this.m_label_begin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.m_label_begin.Location = new System.Drawing.Point(-1, 160);
			this.m_label_begin.Size = new System.Drawing.Size(30, 14);
			this.m_label_begin.Text = "From";
			this.m_label_begin.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// m_radioButton_single
			// 
			this.m_radioButton_single.Checked = true;
			this.m_radioButton_single.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.m_radioButton_single.Location = new System.Drawing.Point(11, 31);
			this.m_radioButton_single.Size = new System.Drawing.Size(174, 16);
			this.m_radioButton_single.Text = "Single (at specified from date)";
			// 
			// m_radioButton_period
			// 
			this.m_radioButton_period.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.m_radioButton_period.Location = new System.Drawing.Point(13, 82);
			this.m_radioButton_period.Size = new System.Drawing.Size(163, 16);
			this.m_radioButton_period.Text = "Period (from date to date)";
			// 
			// m_checkBox_Sunday
			// 
			this.m_checkBox_Sunday.Checked = true;
			this.m_checkBox_Sunday.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBox_Sunday.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.m_checkBox_Sunday.Location = new System.Drawing.Point(195, 32);
			this.m_checkBox_Sunday.Size = new System.Drawing.Size(38, 20);
			this.m_checkBox_Sunday.Text = "Su";
			// 
			// m_checkBox_Monday
			// 
			this.m_checkBox_Monday.Checked = true;
			this.m_checkBox_Monday.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBox_Monday.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.m_checkBox_Monday.Location = new System.Drawing.Point(195, 49);
			this.m_checkBox_Monday.Size = new System.Drawing.Size(38, 20);
			this.m_checkBox_Monday.Text = "Mo";
			// 
			// m_checkBox_Tuesday
			// 
			this.m_checkBox_Tuesday.Checked = true;
			this.m_checkBox_Tuesday.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBox_Tuesday.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.m_checkBox_Tuesday.Location = new System.Drawing.Point(195, 66);
			this.m_checkBox_Tuesday.Size = new System.Drawing.Size(38, 20);
			this.m_checkBox_Tuesday.Text = "Tu";
			// 
			// m_checkBox_Wednesday
			// 
			this.m_checkBox_Wednesday.Checked = true;
			this.m_checkBox_Wednesday.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBox_Wednesday.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.m_checkBox_Wednesday.Location = new System.Drawing.Point(195, 83);
			this.m_checkBox_Wednesday.Size = new System.Drawing.Size(38, 20);
			this.m_checkBox_Wednesday.Text = "We";
			// 
			// m_checkBox_Thursday
			// 
			this.m_checkBox_Thursday.Checked = true;
			this.m_checkBox_Thursday.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBox_Thursday.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.m_checkBox_Thursday.Location = new System.Drawing.Point(195, 100);
			this.m_checkBox_Thursday.Size = new System.Drawing.Size(38, 20);
			this.m_checkBox_Thursday.Text = "Th";
			// 
			// m_checkBox_Friday
			// 
			this.m_checkBox_Friday.Checked = true;
			this.m_checkBox_Friday.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBox_Friday.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.m_checkBox_Friday.Location = new System.Drawing.Point(195, 117);
			this.m_checkBox_Friday.Size = new System.Drawing.Size(38, 20);
			this.m_checkBox_Friday.Text = "Fr";
			// 
			// m_checkBox_Saturday
			// 
			this.m_checkBox_Saturday.Checked = true;
			this.m_checkBox_Saturday.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBox_Saturday.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.m_checkBox_Saturday.Location = new System.Drawing.Point(195, 134);
			this.m_checkBox_Saturday.Size = new System.Drawing.Size(38, 20);
			this.m_checkBox_Saturday.Text = "Sa";
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "    OK    ";
			this.menuItem1.Click += new System.EventHandler(this.m_button_ok_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = " Cancel ";
			this.menuItem2.Click += new System.EventHandler(this.m_button_cancel_Click);
			// 
			// m_radioButton_Everyday
			// 
			this.m_radioButton_Everyday.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.m_radioButton_Everyday.Location = new System.Drawing.Point(11, 53);
			this.m_radioButton_Everyday.Size = new System.Drawing.Size(71, 16);
			this.m_radioButton_Everyday.Text = "Everyday";
			// 
			// m_numericUpDown_Hour
			// 
			this.m_numericUpDown_Hour.Location = new System.Drawing.Point(40, 119);
			this.m_numericUpDown_Hour.Maximum = new System.Decimal(new int[] {
        23,
        0,
        0,
        0});
			this.m_numericUpDown_Hour.Size = new System.Drawing.Size(50, 20);
			this.m_numericUpDown_Hour.Value = new System.Decimal(new int[] {
        17,
        0,
        0,
        0});
			// 
			// m_numericUpDown_Minute
			// 
			this.m_numericUpDown_Minute.Location = new System.Drawing.Point(92, 119);
			this.m_numericUpDown_Minute.Maximum = new System.Decimal(new int[] {
        59,
        0,
        0,
        0});
			this.m_numericUpDown_Minute.Size = new System.Drawing.Size(50, 20);
			this.m_numericUpDown_Minute.Value = new System.Decimal(new int[] {
        30,
        0,
        0,
        0});
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.label8.Location = new System.Drawing.Point(1, 121);
			this.label8.Size = new System.Drawing.Size(32, 15);
			this.label8.Text = "Time";
			this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// m_button_play
			// 
			this.m_button_play.Location = new System.Drawing.Point(188, 214);
			this.m_button_play.Size = new System.Drawing.Size(38, 22);
			this.m_button_play.Text = "Test";
			this.m_button_play.Click += new System.EventHandler(this.OnPlay);
			// 
			// m_checkBox_Active
			// 
			this.m_checkBox_Active.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.m_checkBox_Active.Location = new System.Drawing.Point(181, 2);
			this.m_checkBox_Active.Size = new System.Drawing.Size(52, 20);
			this.m_checkBox_Active.Text = "Active";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.label4.Location = new System.Drawing.Point(43, 140);
			this.label4.Size = new System.Drawing.Size(41, 16);
			this.label4.Text = "Hour";
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.label5.Location = new System.Drawing.Point(95, 140);
			this.label5.Size = new System.Drawing.Size(41, 16);
			this.label5.Text = "Minute";
			// 
			// m_checkBox_Repeat
			// 
			this.m_checkBox_Repeat.Location = new System.Drawing.Point(8, 243);
			this.m_checkBox_Repeat.Size = new System.Drawing.Size(79, 16);
			this.m_checkBox_Repeat.Text = "Loop play";
			// 
			// EditAlarm
			// 
			this.Menu = this.mainMenu1;
			this.ClientSize = new System.Drawing.Size(234, 270);
			this.ControlBox = false;
			this.Controls.Add(this.m_checkBox_Repeat);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.m_checkBox_Active);
			this.Controls.Add(this.m_button_play);
			this.Controls.Add(this.m_numericUpDown_Minute);
			this.Controls.Add(this.m_numericUpDown_Hour);
			this.Controls.Add(this.m_radioButton_Everyday);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.m_checkBox_Saturday);
			this.Controls.Add(this.m_checkBox_Friday);
			this.Controls.Add(this.m_checkBox_Thursday);
			this.Controls.Add(this.m_checkBox_Wednesday);
			this.Controls.Add(this.m_checkBox_Tuesday);
			this.Controls.Add(this.m_checkBox_Monday);
			this.Controls.Add(this.m_checkBox_Sunday);
			this.Controls.Add(this.m_radioButton_period);
			this.Controls.Add(this.m_radioButton_single);
			this.Controls.Add(this.m_label_begin);
			this.Controls.Add(this.m_label_end);
			this.Controls.Add(this.labelPlaceHolder_end);
			this.Controls.Add(this.labelPlaceHolder_begin);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.m_comboBox_melody);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_trackBar_volume);
			this.Controls.Add(this.m_textBox_description);
			this.Controls.Add(this.label1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "Edit Alarm";
		}
		#endregion

		#region "EVENT HANDLERS"
		private void m_button_cancel_Click(object sender, System.EventArgs e)
		{
			_KM_._Sound_.SetVolume(m_nOldVolume);
			this.DialogResult=DialogResult.Cancel;
			Close();
		}

		private void m_button_ok_Click(object sender, System.EventArgs e)
		{
			bool bTrue=true;
			// The volume is set back before validation, so it is already restored when a failed
			// check leaves the dialog open.
			_KM_._Sound_.SetVolume(m_nOldVolume);
			// Only an empty name is rejected; a name of spaces passes.
			if(m_textBox_description.Text.Length==0)
			{
				MessageBox.Show("Enter alarm description!");
				return;
			}

			// With begin on 10 March and end on 5 March, a Period alarm shows the error and stays
			// open; Single or Everyday moves the end to 10 March.
			if(m_pickerEnd.Value< m_pickerBegin.Value)
				if(m_radioButton_period.Checked==true)//if single then no need to check end date
				{
					MessageBox.Show("Wrong begin end date interval!");
					return;
				}else m_pickerEnd.Value=	m_pickerBegin.Value;

			m_AlarmInfo.m_strName  = m_textBox_description.Text;

			if(m_radioButton_Everyday.Checked==true)
				m_AlarmInfo.m_Type = alarmType.Everyday;
			else if(m_radioButton_period.Checked==true)
				m_AlarmInfo.m_Type = alarmType.Period;
			else m_AlarmInfo.m_Type = alarmType.Single;

			m_AlarmInfo.m_bSunday	= m_checkBox_Sunday.Checked==bTrue;
			m_AlarmInfo.m_bMonday	= m_checkBox_Monday.Checked==bTrue;
			m_AlarmInfo.m_bTuesday  = m_checkBox_Tuesday.Checked==bTrue;
			m_AlarmInfo.m_bWednesday= m_checkBox_Wednesday.Checked==bTrue;
			m_AlarmInfo.m_bThursday	= m_checkBox_Thursday.Checked==bTrue;
			m_AlarmInfo.m_bFriday	= m_checkBox_Friday.Checked==bTrue;
			m_AlarmInfo.m_bSaturday	= m_checkBox_Saturday.Checked==bTrue;

			// The decimal-to-uint casts are in range because the up-down controls limit the values
			// to 0-23 and 0-59.
			m_AlarmInfo.m_nHour	= (uint)m_numericUpDown_Hour.Value;
			m_AlarmInfo.m_nMinute	= (uint)m_numericUpDown_Minute.Value;
	
			// Only year, month and day are stored; the pickers' time of day is dropped.
			DateTime tmp= m_pickerBegin.Value;
			m_AlarmInfo.m_nYearB		= (uint) tmp.Year;
			m_AlarmInfo.m_nMonthB	= (uint) tmp.Month;
			m_AlarmInfo.m_nDayB		= (uint) tmp.Day;

			 tmp= m_pickerEnd.Value;
			m_AlarmInfo.m_nYearE		= (uint) tmp.Year;
			m_AlarmInfo.m_nMonthE	= (uint) tmp.Month;
			m_AlarmInfo.m_nDayE  = (uint) tmp.Day;

			m_AlarmInfo.m_bImported= false;

			// Convert.ToString(null) gives an empty string when no melody is selected.
			m_AlarmInfo.m_strMelodyName	= Convert.ToString(m_comboBox_melody.SelectedItem);
			m_AlarmInfo.m_nVolume				= m_trackBar_volume.Value;
			m_AlarmInfo.m_bActive				= m_checkBox_Active.Checked;
			m_AlarmInfo.m_bRepeat				= m_checkBox_Repeat.Checked;
			this.DialogResult=DialogResult.OK;
			Close();
		}



		/// <summary>
		/// Scales the 0-100 track bar value to 0-65535 with integer division: 50 gives 65535*50/100
		/// = 32767. The melody file is looked up in the alarms subfolder of the executable folder.
		/// </summary>
		private void OnPlay(object sender, System.EventArgs e)
	{
		int nVolume=65535*m_trackBar_volume.Value/100;
		_KM_._Sound_.Play(MainForm.m_strExecutableFolder+"alarms\\"+(string)m_comboBox_melody.SelectedItem,nVolume,false);
	}

		#endregion
	}
}
