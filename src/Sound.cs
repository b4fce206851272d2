using System;
using System.IO;
using System.Media;
using System.Threading;

namespace _KM_
{
	/// <summary>
	/// The device's sound: plays a wave file at a volume, once or again and again until Stop, and
	/// keeps the device volume that GetVolume and SetVolume read and write (0 to 0xFFFF).
	/// </summary>
	public class _Sound_
	{
		private static int m_nVolume = 0xFFFF;

		private static Thread m_PlayThread = null;
		private static SoundPlayer m_Player = null;
		private static ManualResetEvent m_StopEvent = null;

		public static int GetVolume()
		{
			return m_nVolume;
		}

		public static void SetVolume(int nVolume)
		{
			m_nVolume = nVolume;
		}

		/// <summary>
		/// Stops the sound that is playing, sets the volume and plays the file at it on a thread of
		/// its own.
		/// </summary>
		public static void Play(string strFileName, int nVolume, bool bLoop)
		{
			Stop();
			SetVolume(nVolume);

			// As on the device, a file that is not there plays nothing.
			if (!File.Exists(strFileName))
				return;

			byte[] wave = File.ReadAllBytes(strFileName);
			int nLength = _ScaleSamples(wave, nVolume);

			SoundPlayer player = new SoundPlayer(new MemoryStream(wave));
			ManualResetEvent stopEvent = new ManualResetEvent(false);

			// A player may return before the sound is heard (a null output takes it at once), so
			// each pass also waits out what is left of the sound's length; Stop ends the wait.
			m_PlayThread = new Thread(delegate()
			{
				int nStart;
				do
				{
					nStart = Environment.TickCount;
					player.PlaySync();
				}
				while (!stopEvent.WaitOne(Math.Max(0, nLength - (Environment.TickCount - nStart))) && bLoop);
			});
			m_Player = player;
			m_StopEvent = stopEvent;
			m_PlayThread.IsBackground = true;
			m_PlayThread.Start();
		}

		public static void Stop()
		{
			if (m_PlayThread == null)
				return;

			m_StopEvent.Set();
			m_Player.Stop();
			m_PlayThread.Join();
			m_PlayThread = null;
		}

		/// <summary>
		/// Scales the PCM samples of the data chunk by nVolume / 0xFFFF, and returns the sound's
		/// length in milliseconds.
		/// </summary>
		private static int _ScaleSamples(byte[] wave, int nVolume)
		{
			int nBits = 16;
			int nByteRate = 1;
			int nPos = 12;

			while (nPos + 8 <= wave.Length)
			{
				string strChunk = System.Text.Encoding.ASCII.GetString(wave, nPos, 4);
				int nSize = BitConverter.ToInt32(wave, nPos + 4);
				nPos += 8;

				if (strChunk == "fmt ")
				{
					nByteRate = BitConverter.ToInt32(wave, nPos + 8);
					nBits = BitConverter.ToInt16(wave, nPos + 14);
				}
				else if (strChunk == "data")
				{
					int nEnd = Math.Min(nPos + nSize, wave.Length);

					// 8-bit samples are unsigned around 128, 16-bit ones signed little endian;
					// other formats play as they are.
					for (int i = nPos; nBits == 8 && i < nEnd; i++)
						wave[i] = (byte) (128 + (wave[i] - 128) * nVolume / 0xFFFF);

					for (int i = nPos; nBits == 16 && i + 1 < nEnd; i += 2)
					{
						int nSample = BitConverter.ToInt16(wave, i) * nVolume / 0xFFFF;
						wave[i] = (byte) nSample;
						wave[i + 1] = (byte) (nSample >> 8);
					}
					return (int) ((long) nSize * 1000 / nByteRate);
				}
				// Chunks are padded to an even length.
				nPos += nSize + (nSize & 1);
			}
			return 0;
		}
	}
}
