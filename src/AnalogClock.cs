using System;
using System.Drawing;

namespace PocketAlarm
{
	/// <summary>
	/// The classic clock: a face with hour, minute and second hands for the current time, drawn
	/// in the given square of the main window.
	/// </summary>
	public class AnalogClock
	{
		private Rectangle m_rectFace;
		private Pen m_penHour = new Pen(Color.Yellow, 4);
		private Pen m_penMinute = new Pen(Color.Yellow, 2);

		public AnalogClock(Rectangle rectFace)
		{
			m_rectFace = rectFace;
		}

		public void DrawAnalogClock(ref Graphics graphics)
		{
			System.DateTime now = System.DateTime.Now;

			// The face is filled first, which wipes the hands of the last second.
			graphics.FillEllipse(Brushes.Black, m_rectFace);
			graphics.DrawEllipse(Pens.Yellow, m_rectFace);

			for (int i = 0; i < 12; i++)
				_DrawLine(graphics, Pens.Yellow, i * 30, 0.85, 1.0);

			_DrawLine(graphics, m_penHour, (now.Hour % 12 + now.Minute / 60.0) * 30, 0, 0.5);
			_DrawLine(graphics, m_penMinute, (now.Minute + now.Second / 60.0) * 6, 0, 0.8);
			_DrawLine(graphics, Pens.Lime, now.Second * 6, 0, 0.9);
		}

		/// <summary>
		/// Draws along the radius at the given angle (degrees clockwise from 12), from and to the
		/// given parts of the radius.
		/// </summary>
		private void _DrawLine(Graphics graphics, Pen pen, double dAngle, double dFrom, double dTo)
		{
			double dRadius = m_rectFace.Width / 2.0;
			double dX = Math.Sin(dAngle * Math.PI / 180) * dRadius;
			double dY = -Math.Cos(dAngle * Math.PI / 180) * dRadius;
			float fCenterX = m_rectFace.X + (float) dRadius;
			float fCenterY = m_rectFace.Y + (float) dRadius;

			graphics.DrawLine(pen,
				fCenterX + (float) (dX * dFrom), fCenterY + (float) (dY * dFrom),
				fCenterX + (float) (dX * dTo), fCenterY + (float) (dY * dTo));
		}
	}
}
