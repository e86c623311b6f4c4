/*
 * Classifies a stored date relative to today to produce a grouping header. Each test compares the
 * date with today shifted by an offset through T_Datum.Add. GetDatumHeader returns the label of
 * the first test that matches, working outward from today.
 */
namespace ObbeNex.Base
{
	public class CDatumKlassifikation
	{
		T_Datum Datum;

		public CDatumKlassifikation( T_Datum _Datum )
		{
			// A null date stays null, and CompareMitGrenzzeit then returns -1 for every offset.
			if ( _Datum != null )
			{
				Datum = new T_Datum( _Datum );
			}
		}

		public int CompareMitGrenzzeit( int Incr )
		{
			if ( Datum == null )
				return -1;
			var d2 = new T_Datum();
			d2.SetCurrent();
			d2.Add( Incr );
			return Datum.Compare( d2 );
		}

		public bool GetKlassifikation_Heute()
		{
			return CompareMitGrenzzeit( 0 ) == 0;
		}

		public bool GetKlassifikation_Gestern()
		{
			return CompareMitGrenzzeit( -1 ) == 0;
		}

		public bool GetKlassifikation_Morgen()
		{
			return CompareMitGrenzzeit( 1 ) == 0;
		}

		public bool GetKlassifikation_LetzteTage( int Incr )
		{
			return CompareMitGrenzzeit( -Incr ) >= 0;
		}

		public bool GetKlassifikation_NachsteTage( int Incr )
		{
			return CompareMitGrenzzeit( Incr ) <= 0;
		}

		public bool GetKlassifikation_Zukunft()
		{
			return CompareMitGrenzzeit( 1 ) >= 0;
		}

		public bool GetKlassifikation_Vergangenheit()
		{
			return CompareMitGrenzzeit( -1 ) <= 0;
		}

		public bool GetKlassifikation_HeuteOderZukunft()
		{
			return CompareMitGrenzzeit( 0 ) >= 0;
		}

		public string GetDatumHeader()
		{
			if ( Datum == null )
				return "unbekanntes Datum";

			if ( GetKlassifikation_Heute() == true )
				return "heute";

			// The windows are cumulative and tried in ascending order, so the smallest fitting one
			// wins: a date 10 days ahead fails the 7 test and gets "nächste 14 Tage".
			int[] arrNTage = { 7, 14, 21, 28, 60, 90 };

			if ( GetKlassifikation_Zukunft() == true )
			{
				if ( GetKlassifikation_Morgen() == true )
					return "morgen";
				foreach ( int i in arrNTage )
				{
					if ( GetKlassifikation_NachsteTage( i ) == true )
						return "nächste " + i.ToString() + " Tage";
				}
				return "mehr als " + arrNTage[ arrNTage.Length - 1 ].ToString() + " Tage in der Zukunft";
			}
			else
			{
				// Today was handled above, so this branch only sees past dates.
				if ( GetKlassifikation_Gestern() == true )
				{
					return "gestern";
				}
				foreach ( int i in arrNTage )
				{
					if ( GetKlassifikation_LetzteTage( i ) == true )
						return "letzte " + i.ToString() + " Tage";
				}
				return "älter als " + arrNTage[ arrNTage.Length - 1 ].ToString() + " Tage";
			}
		}

	}
}
