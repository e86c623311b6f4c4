using System;
using System.Threading.Tasks;
using ObbeNex.Base;
using ObbeNex.SoundRecording;
using Xamarin.Forms;

namespace ObbeNex.Pages
{
	/// <summary>
	/// Plays a sound file. Playback starts while the page loads; "Abspielen" starts it again from
	/// the beginning, "Stopp" ends it, and closing the page stops it too.
	/// </summary>
	public class PageSoundPlayback : PageWithStartButtons
	{
		string m_Filename;
		CSuccessResult m_PlayResult;
		bool m_bPlaying;
		Label m_LblStatus;

		public PageSoundPlayback( string _Filename )
		{
			m_Filename = _Filename;
		}

		protected override void AddStartViews()
		{
			m_LblStatus = AddStartTextNormal( GetStatusText() );
			AddStartButton( "Abspielen", OnPlay );
			AddStartButton( "Stopp", OnStopp );
		}

		string GetStatusText()
		{
			if ( m_PlayResult == null )
			{
				return "";
			}
			if ( !CSuccessResult.Success( m_PlayResult ) )
			{
				return CSuccessResult.GetFehlermeldung( m_PlayResult );
			}
			return m_bPlaying ? "Wiedergabe läuft" : "Wiedergabe beendet";
		}

		void UpdateStatus()
		{
			if ( m_LblStatus != null )
			{
				m_LblStatus.Text = GetStatusText();
			}
		}

		/// <summary>
		/// Called by the platform when the file has been played to the end; it may come from
		/// another thread.
		/// </summary>
		void OnPlayStopped()
		{
			m_bPlaying = false;
			Device.BeginInvokeOnMainThread( UpdateStatus );
		}

		/// <summary>
		/// CSoundRecording keeps its playing flag until StoppPlay, also after the end of the file,
		/// so every start stops first.
		/// </summary>
		async Task StartPlay()
		{
			await CSoundRecording.StoppPlay();
			m_PlayResult = await CSoundRecording.StartPlay( m_Filename, OnPlayStopped );
			m_bPlaying = CSuccessResult.Success( m_PlayResult );
		}

		async void OnPlay()
		{
			await StartPlay();
			UpdateStatus();
		}

		async void OnStopp()
		{
			await CSoundRecording.StoppPlay();
			m_bPlaying = false;
			UpdateStatus();
		}

		/// <summary>
		/// Blocks on the start, which is allowed here; the null check keeps a reload from starting
		/// the file again.
		/// </summary>
		protected override void LadeDaten_CanBlock()
		{
			if ( m_PlayResult == null )
			{
				try
				{
					StartPlay().Wait();
				}
				catch ( Exception )
				{
					m_PlayResult = CSuccessResult.Fehler( "Wiedergabe kann nicht gestartet werden." );
				}
			}
		}

		protected override async Task<bool> CanClosePage()
		{
			await CSoundRecording.StoppPlay();
			return true;
		}
	}
}
