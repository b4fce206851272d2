/*
 * A help dialog. The constructor builds an OK button, an About button and a read-only, scrollable
 * text box, then fills the box with fixed help text. OK closes the form. About opens a modal About
 * dialog and holds a static flag on MainForm true while that dialog is shown.
 */
#pragma warning disable 1591

namespace PocketAlarm
{
	#region Imports
	
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	
	#endregion
	
	/// <summary>
	/// Summary description for Help.
	/// </summary>
	public class Help : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button m_button_About;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button m_button_OK;
		/// <summary>
		/// Constructor
		/// </summary>
		/// <remarks>
		/// Initialize all objects
		/// </remarks>
		public Help()
		{
			//
			// Required for Windows Form Designer support
			//
			
			InitializeComponent();
			
			// This runs after InitializeComponent, because that call creates textBox1 and sets its
			// Text to empty, so an earlier assignment would fail or be overwritten.
			textBox1.Text = "Pocket Alarm 1.0\r\n" +
				"\r\n" +
				"Program description:\r\n" +
				"------------------------\r\n" +
				"\r\n" +
				"1. Alarms:\r\n" +
				"Program provides unlimited number of alarms.\r\n" +
				"Alarm types:\r\n" +
				"  - single - at exactly date and time.\r\n" +
				"  - everyday - at exactly time everyday with possibility to exclude some days of week (for example weekend).\r\n" +
				"  - period - same as everyday but limited from date to date.\r\n" +
				"For each alarm you can set: name ; single or continuous play; volume; active (if you want to temporarily enable/disable alarm); melody\r\n" +
				"\r\n" +
				"2. View:\r\n" +
				"Button View - open dialog View. In this dialog you can select digital or clasick clock style.\r\n" +
				"\r\n" +
				"3. Hourly sound:\r\n" +
				"Hourly sound - program will play sound every hour.\r\n" +
				"\r\n" +
				"4. Support:\r\n" +
				"Please email me for support at support@alarm-help.example !";
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// Forwards to the base form, which disposes the controls added to Controls in
			// InitializeComponent.
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		/// <remarks>
		/// InitializeComponent is auto generated.
		/// </remarks>
		private void InitializeComponent()
		{
			this.m_button_OK = new System.Windows.Forms.Button();
			this.m_button_About = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			// 
			// button_OK
			// 
			this.m_button_OK.Location = new System.Drawing.Point( 3, 273 );
			this.m_button_OK.Size = new System.Drawing.Size( 94, 22 );
			this.m_button_OK.Text = "OK";
			this.m_button_OK.Click += new System.EventHandler( this.OnOK );
			// 
			// button_About
			// 
			this.m_button_About.Location = new System.Drawing.Point( 139, 272 );
			this.m_button_About.Size = new System.Drawing.Size( 94, 22 );
			this.m_button_About.Text = "About";
			this.m_button_About.Click += new System.EventHandler( this.OnAbout );
			// 
			// textBox1
			// 
			this.textBox1.AcceptsReturn = true;
			this.textBox1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.textBox1.Location = new System.Drawing.Point(4, 2);
			this.textBox1.Multiline = true;
			this.textBox1.ReadOnly = true;
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox1.Size = new System.Drawing.Size(225, 268);
			this.textBox1.Text = "";
			// 
			// Help
			// 
			this.ClientSize = new System.Drawing.Size( 234, 295 );
			this.ControlBox = false;
			this.Controls.Add(this.textBox1);
			this.Controls.Add( this.m_button_About );
			this.Controls.Add( this.m_button_OK );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "Help";
		}
		#endregion
		
		private void
			OnOK
			(object sender, System.EventArgs e)
		{
			Close();
		}
		
		private void
			OnAbout
			(object sender, System.EventArgs e)
		{
			// Set before ShowDialog, so the flag is true for as long as the modal About dialog
			// blocks this handler.
			MainForm.m_bAboutOpened = true;
			
			About aboutDlg = new About();
			aboutDlg.ShowDialog();
			// A form shown with ShowDialog is hidden rather than disposed when closed, so it is
			// disposed here explicitly.
			aboutDlg.Dispose();
			
			// Cleared only after ShowDialog has returned and the dialog has been disposed.
			MainForm.m_bAboutOpened = false;
		}
	}
}
