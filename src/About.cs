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
	/// The About dialog, opened from Help.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label m_label_About;
		private System.Windows.Forms.Button m_button_OK;
		/// <summary>
		/// Constructor
		/// </summary>
		/// <remarks>
		/// Initialize all objects
		/// </remarks>
		public About()
		{
			//
			// Required for Windows Form Designer support
			//
			
			InitializeComponent();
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
			this.m_label_About = new System.Windows.Forms.Label();
			this.m_button_OK = new System.Windows.Forms.Button();
			// 
			// m_label_About
			// 
			this.m_label_About.Location = new System.Drawing.Point( 4, 40 );
			this.m_label_About.Size = new System.Drawing.Size( 226, 60 );
			this.m_label_About.Text = "Pocket Alarm\r\nVersion 1.1 DEMO";
			this.m_label_About.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_button_OK
			// 
			this.m_button_OK.Location = new System.Drawing.Point( 3, 271 );
			this.m_button_OK.Size = new System.Drawing.Size( 94, 22 );
			this.m_button_OK.Text = "OK";
			this.m_button_OK.Click += new System.EventHandler( this.OnOK );
			// 
			// About
			// 
			this.ClientSize = new System.Drawing.Size( 234, 295 );
			this.ControlBox = false;
			this.Controls.Add( this.m_label_About );
			this.Controls.Add( this.m_button_OK );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "About";
		}
		#endregion
		
		private void
			OnOK
			(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
