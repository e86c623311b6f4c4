/*
 * Wraps each value of the dominant-side internal-pressure enum with a German label; ToString
 * returns that label, so a list control shows it directly. GetListe builds one item per value from
 * Keine to Dreifach, and GetAsText returns "unbekannt" for any other value.
 */
using System.Collections.Generic;
using DalbeBex.Types;

namespace DalbeBex.Base
{
	public class CDominanteSeiteInnendruckItem
	{
		public string m_Name;
		public T_WindsogSteildachDominanteSeiteInnendruck m_Typ;

		public CDominanteSeiteInnendruckItem(T_WindsogSteildachDominanteSeiteInnendruck _Typ)
		{
			m_Name = GetAsText(_Typ);
			m_Typ = _Typ;
		}

		public override string ToString()
		{
			return m_Name;
		}

		public static string GetAsText(T_WindsogSteildachDominanteSeiteInnendruck Typ)
		{
			switch (Typ)
			{
				case T_WindsogSteildachDominanteSeiteInnendruck.Keine: // ohne dominante Seite
					return "ohne dominante Seite";
				case T_WindsogSteildachDominanteSeiteInnendruck.Doppelt:
					return "mit dominanter Seite (mindestens 2-fach)";
				case T_WindsogSteildachDominanteSeiteInnendruck.Dreifach:
					return "mit dominanter Seite (mindestens 3-fach)";
			}
			return "unbekannt";
		}

		public static List<CDominanteSeiteInnendruckItem> GetListe()
		{
			List<CDominanteSeiteInnendruckItem> akListe = new List<CDominanteSeiteInnendruckItem>();
			// Increments the enum itself, so every underlying value between Keine and Dreifach is
			// listed; a value with no case would appear as "unbekannt".
			for (T_WindsogSteildachDominanteSeiteInnendruck i = T_WindsogSteildachDominanteSeiteInnendruck.Keine; i <= T_WindsogSteildachDominanteSeiteInnendruck.Dreifach; ++i)
			{
				akListe.Add(new CDominanteSeiteInnendruckItem(i));
			}
			return akListe;
		}
	}
}
