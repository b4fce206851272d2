using System;
using System.Drawing;
using System.Windows.Forms;

namespace PocketAlarm
{
	/// <summary>
	/// The splash screen, shown on a thread of its own while the program starts.
	/// </summary>
	public class SplashForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label m_label_Name;

		public SplashForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.m_label_Name = new System.Windows.Forms.Label();
			// 
			// m_label_Name
			// 
			this.m_label_Name.Font = new System.Drawing.Font("Times New Roman", 20F, System.Drawing.FontStyle.Regular);
			this.m_label_Name.ForeColor = System.Drawing.Color.Yellow;
			this.m_label_Name.Location = new System.Drawing.Point(0, 110);
			this.m_label_Name.Size = new System.Drawing.Size(240, 60);
			this.m_label_Name.Text = "Pocket Alarm";
			this.m_label_Name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// SplashForm
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(240, 295);
			this.Controls.Add(this.m_label_Name);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		}

		/// <summary>
		/// Closes the splash screen; MainForm invokes it on the splash thread.
		/// </summary>
		public void KillMe(object sender, EventArgs e)
		{
			Close();
		}
	}
}
