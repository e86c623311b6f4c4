/*
 * Records, for one data area, when an update was last attempted, when one last succeeded and the
 * error text of the last attempt. Each is kept in an app property of the parent, keyed by the main
 * key plus a suffix. SetNow writes these values after an attempt and GetInfo reads them into a
 * status text. Both lock the instance, so a reader never sees a half-written update.
 */
using System;
using System.Text;
using ObbeNex.Data;

namespace ObbeNex.Base
{
	public class CDatenstandInfo
	{
		public string m_Title;
		public string m_MainKey;

		T_HasZugriffsRechtFct	m_bHasZugriffsRechtFct;
		public bool m_bHasZugriffsRecht
		{
			// The delegate is asked on every read; with no delegate the right is false.
			get	{ return m_bHasZugriffsRechtFct == null ? false : m_bHasZugriffsRechtFct(); }
		}
		CAppPropertyDateTime		m_LastTryZeitstempel;
		public CAppPropertyDateTime	m_LastSuccessfulTryZeitstempel;
		CAppPropertyString			LastTryResultString;

		public CInfoUeberDatenstandBase	m_Parent;

		public CDatenstandInfo( string _Title, CInfoUeberDatenstandBase _Parent, string _MainKey, T_HasZugriffsRechtFct _bHasZugriffsRechtFct )
		{
			m_Parent = _Parent;
			m_bHasZugriffsRechtFct = _bHasZugriffsRechtFct;
			m_Title = _Title;
			m_MainKey = _MainKey;
			// With main key "X" the keys are "X_LTZ", "X_LSTZ" and "X_LTRS".
			m_LastTryZeitstempel = new CAppPropertyDateTime( _Parent, m_MainKey + "_LTZ" );
			m_LastSuccessfulTryZeitstempel = new CAppPropertyDateTime( _Parent, m_MainKey + "_LSTZ" );
			LastTryResultString = new CAppPropertyString( _Parent, m_MainKey + "_LTRS", "" );
		}

		public bool IsValid_LastSuccessfulTry()
		{
			return m_LastSuccessfulTryZeitstempel.m_Value.IsValid();
		}

		public T_Datum GetLastSuccessfulTryDatum()
		{
			return m_LastSuccessfulTryZeitstempel.m_Value.m_Datum;
		}

		public T_Zeit GetLastSuccessfulTryZeit()
		{
			return m_LastSuccessfulTryZeitstempel.m_Value.m_Zeit;
		}

		public String GetLastSuccessfulTryContent()
		{
			return m_LastSuccessfulTryZeitstempel.GetContentString();
		}

		public void SetNow( CSuccessResult Result )
		{
			lock ( this )	// wegen Konsistenz CDaten - Anzeige im Wartungsmodus
			{
				m_LastTryZeitstempel.SetNow();
				// The attempt time is always set; success also moves the success time and empties
				// the message, while failure leaves the old success time in place.
				if ( CSuccessResult.Success( Result ) )
				{
					m_LastSuccessfulTryZeitstempel.SetNow();
					// Fehlermeldung löschen
					LastTryResultString.m_Value = "";
				}
				else
				{
					LastTryResultString.m_Value = CSuccessResult.GetFehlermeldung( Result );
				}
			}
		}

		public String GetInfo()
		{
			lock ( this )	// wegen Konsistenz CDaten - Anzeige im Wartungsmodus
			{
				StringBuilder sb = new StringBuilder();
				sb.Append( "letzte erfolgreiche Aktualisierung: " );
				sb.Append( m_LastSuccessfulTryZeitstempel.GetContentString() );
				// The attempt time and message are appended only while the message is non-empty,
				// that is after a failed attempt that produced text.
				if ( !String.IsNullOrEmpty( LastTryResultString.m_Value ) )
				{
					sb.Append( "\nletzter Aktualisierungsversuch: " );
					sb.Append( m_LastTryZeitstempel.GetContentString() );
					sb.Append( "\n" );
					sb.Append( LastTryResultString.m_Value );
				}
				return sb.ToString();
			}
		}
	}
}
