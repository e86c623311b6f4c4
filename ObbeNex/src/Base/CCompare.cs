/*
 * Three-way comparisons for numbers, strings, lists, timestamps, booleans and colors, each giving
 * a negative, zero or positive result. The overloads that take XML value wrappers read their Value
 * and forward to the plain-type overload. Composite values are compared part by part, most
 * significant part first, and the first nonzero result is returned, so later parts only break
 * ties. The date, time and time-span types defer to their own Compare method.
 */
using System;
using Xamarin.Forms;
using ObbeNex.XMLHelper;

namespace ObbeNex.Base
{
	/// <summary>
	/// Summary description for CCompare.
	/// </summary>
	public class CCompare
	{

		#region Compare-Funktionen

		//
		// Double
		//
		public static int Compare( double z1, double z2, double MaxFehler = 0.001 )
		{
			// Values within |MaxFehler| count as equal, so a negative tolerance acts like its
			// positive value; with the default, 1.0005 against 1.0 gives 0. Equality is not
			// transitive: 0 equals 0.0008 and 0.0008 equals 0.0016, yet 0 is less than 0.0016.
			if ( Math.Abs( z1 - z2 ) <= Math.Abs( MaxFehler ) )
				return 0;
			if ( z1 < z2 )
				return -1;
			if ( z1 > z2 )
				return 1;

			// Reached only when neither order test holds after the tolerance check, as with a NaN
			// operand, which is therefore reported as equal.
			return 0;
		}
		public static int Compare( XmlElementDataValueDouble z1, XmlElementDataValueDouble z2, double MaxFehler = 0.001 )
		{
			return Compare( z1.Value, z2.Value, MaxFehler );
		}


		//
		// Int
		//
		public static int Compare( int z1, int z2 )
		{
			// Returns -1, 0 or 1 rather than a difference, so extreme values cannot overflow.
			if ( z1 < z2 )
				return -1;
			if ( z1 > z2 )
				return 1;

			return 0;
		}
		public static int Compare( XmlElementDataValueInteger z1, XmlElementDataValueInteger z2 )
		{
			return Compare( z1.Value, z2.Value );
		}

		//
		// String
		//
		public static int Compare( String z1, String z2 )
		{
			// Culture-sensitive and case-sensitive; a null z1 throws, while a null z2 gives a
			// positive result.
			return z1.CompareTo( z2 );
		}
		public static int Compare( XmlElementDataValueString z1, XmlElementDataValueString z2 )
		{
			return Compare( z1.Value, z2.Value );
		}
		public static int Compare( XmlElementValueList_String z1, XmlElementValueList_String z2 )
		{
			// Length decides first, so a shorter list sorts before a longer one whatever its
			// elements; only lists of equal length are compared element by element, which keeps
			// the index in range for both.
			int iRes = Compare( z1.GetList().Count, z2.GetList().Count );
			if ( iRes != 0 )
				return iRes;

			for ( int i = 0 ; i != z1.GetList().Count ; i++ )
			{
				iRes = Compare( z1.GetList()[ i ], z2.GetList()[ i ] );
				if ( iRes != 0 )
					return iRes;
			}

			return 0;
		}

		public static int Compare( XmlElementValueList_Integer IDArray1, XmlElementValueList_Integer IDArray2 )
		{
			int iRes = Compare( IDArray1.GetList().Count, IDArray2.GetList().Count );
			if ( iRes != 0 )
				return iRes;

			for ( int i = 0 ; i != IDArray1.GetList().Count ; i++ )
			{
				iRes = Compare( IDArray1.GetList()[ i ], IDArray2.GetList()[ i ] );
				if ( iRes != 0 )
					return iRes;
			}

			return 0;
		}


		//
		// String - ignores case
		//
		public static int CompareNoCase( String z1, String z2 )
		{
			// String.Compare accepts null, and null sorts before any string.
			return String.Compare( z1, z2, StringComparison.CurrentCultureIgnoreCase );
		}
		public static int CompareNoCase( XmlElementDataValueString z1, XmlElementDataValueString z2 )
		{
			return CompareNoCase( z1.Value, z2.Value );
		}


		//
		// DateTime
		//
		public static int CompareDatumOnly( DateTime z1, DateTime z2 )
		{

			// Jahr
			int iRes = Compare( z1.Year, z2.Year );
			// Only year, month and day decide the result, so two timestamps on the same day at
			// different hours compare equal.
			if ( iRes != 0 )
				return iRes;

			// Monat, 1=JAN .. 12=DEZ (keine -Monat-1)
			iRes = Compare( z1.Month, z2.Month );
			if ( iRes != 0 )
				return iRes;

			// Tag
			iRes = Compare( z1.Day, z2.Day );
			if ( iRes != 0 )
				return iRes;

			return 0;
		}

		/// <summary>
		/// Hour, minute and second only; the date and any fraction of a second are ignored, so
		/// values milliseconds apart compare equal.
		/// </summary>
		public static int CompareZeitOnly( DateTime z1, DateTime z2 )
		{

			// Stunde
			int iRes = Compare( z1.Hour, z2.Hour );
			if ( iRes != 0 )
				return iRes;

			// Minuten
			iRes = Compare( z1.Minute, z2.Minute );
			if ( iRes != 0 )
				return iRes;

			// Sekunden
			iRes = Compare( z1.Second, z2.Second );
			if ( iRes != 0 )
				return iRes;

			return 0;
		}
		public static int Compare( DateTime z1, DateTime z2 )
		{
			int iRes = CompareDatumOnly( z1, z2 );
			if ( iRes != 0 )
				return iRes;

			iRes = CompareZeitOnly( z1, z2 );
			if ( iRes != 0 )
				return iRes;

			return 0;
		}
		public static int Compare( XmlElementDataValueZeitstempel z1, XmlElementDataValueZeitstempel z2 )
		{
			return Compare( z1.Value, z2.Value );
		}


		//
		// T_Datum
		//
		public static int Compare( T_Datum z1, T_Datum z2 )
		{
			return z1.Compare( z2 );
		}
		public static int Compare( XmlElementDataValueDatum z1, XmlElementDataValueDatum z2 )
		{
			return Compare( z1.Value, z2.Value );
		}


		//
		// T_Zeit
		//
		public static int Compare( T_Zeit z1, T_Zeit z2 )
		{
			return z1.Compare( z2 );
		}
		public static int Compare( XmlElementDataValueZeit z1, XmlElementDataValueZeit z2 )
		{
			return Compare( z1.Value, z2.Value );
		}

		//
		// T_ZeitSpanne
		//
		public static int Compare( T_ZeitSpanne z1, T_ZeitSpanne z2 )
		{
			return z1.Compare( z2 );
		}
		public static int Compare( XmlElementDataValueZeitspanne z1, XmlElementDataValueZeitspanne z2 )
		{
			return Compare( z1.Value, z2.Value );
		}


		//
		// Bool
		//
		public static int Compare( bool b1, bool b2 )
		{

			if ( b1 == true
			  && b2 == false )
			{
				return 1;
			}

			if ( b1 == false
			  && b2 == true )
			{
				return -1;
			}

			return 0;

		}
		public static int Compare( XmlElementDataValueBoolean z1, XmlElementDataValueBoolean z2 )
		{
			return Compare( z1.Value, z2.Value );
		}


		//
		// Color
		//
		public static int Compare( Color b1, Color b2 )
		{
			// Xamarin.Forms Color channels are doubles from 0 to 1, so these calls use the double
			// overload with its 0.001 tolerance.
			int iRes = Compare( b1.R, b2.R );
			if ( iRes != 0 )
				return iRes;
			iRes = Compare( b1.G, b2.G );
			if ( iRes != 0 )
				return iRes;
			iRes = Compare( b1.B, b2.B );
			if ( iRes != 0 )
				return iRes;
			iRes = Compare( b1.A, b2.A );
			if ( iRes != 0 )
				return iRes;
			return 0;
		}
		public static int Compare( XmlElementDataValueColor z1, XmlElementDataValueColor z2 )
		{
			return Compare( z1.Value, z2.Value );
		}



		// Datum kann auch NULL sein !
		public static int SafeCompareDatum( T_Datum v1, T_Datum v2 )
		{
			// Null dates sort before any non-null date, and two nulls are equal; T_Datum.Compare
			// is only reached when both are set.
			if ( v1 == null
			  && v2 == null )
			{
				return 0;
			}
			if ( v1 != null
			  && v2 == null )
			{
				return 1;
			}
			if ( v1 == null
			  && v2 != null )
			{
				return -1;
			}
			return Compare( v1, v2 );
		}
		#endregion
	}
}
