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
	/// The View dialog: digital or classic clock.
	/// </summary>
	public class ScreenOptions : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RadioButton m_radioButton_Digital;
		private System.Windows.Forms.RadioButton m_radioButton_Classic;
		private System.Windows.Forms.Button m_button_OK;
		/// <summary>
		/// Constructor
		/// </summary>
		/// <remarks>
		/// Initialize all objects
		/// </remarks>
		public ScreenOptions()
		{
			//
			// Required for Windows Form Designer support
			//
			
			InitializeComponent();
			
			// Shows the style in use; MainForm saves the options after the dialog closes.
			m_radioButton_Digital.Checked = MainForm.m_OptionsFile.m_bDigitalClock;
			m_radioButton_Classic.Checked = !MainForm.m_OptionsFile.m_bDigitalClock;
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
			this.m_radioButton_Digital = new System.Windows.Forms.RadioButton();
			this.m_radioButton_Classic = new System.Windows.Forms.RadioButton();
			this.m_button_OK = new System.Windows.Forms.Button();
			// 
			// m_radioButton_Digital
			// 
			this.m_radioButton_Digital.Location = new System.Drawing.Point( 20, 20 );
			this.m_radioButton_Digital.Size = new System.Drawing.Size( 190, 24 );
			this.m_radioButton_Digital.Text = "Digital clock";
			// 
			// m_radioButton_Classic
			// 
			this.m_radioButton_Classic.Location = new System.Drawing.Point( 20, 50 );
			this.m_radioButton_Classic.Size = new System.Drawing.Size( 190, 24 );
			this.m_radioButton_Classic.Text = "Classic clock";
			// 
			// m_button_OK
			// 
			this.m_button_OK.Location = new System.Drawing.Point( 3, 271 );
			this.m_button_OK.Size = new System.Drawing.Size( 94, 22 );
			this.m_button_OK.Text = "OK";
			this.m_button_OK.Click += new System.EventHandler( this.OnOK );
			// 
			// ScreenOptions
			// 
			this.ClientSize = new System.Drawing.Size( 234, 295 );
			this.ControlBox = false;
			this.Controls.Add( this.m_radioButton_Digital );
			this.Controls.Add( this.m_radioButton_Classic );
			this.Controls.Add( this.m_button_OK );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "View";
		}
		#endregion
		
		private void
			OnOK
			(object sender, System.EventArgs e)
		{
			MainForm.m_OptionsFile.m_bDigitalClock = m_radioButton_Digital.Checked;
			Close();
		}
	}
}
