/*
 * Pairs each fastening type with a German label for selection lists; ToString returns the label,
 * so a list control shows it directly. GetAsText covers the six types and returns "unbekannt" for
 * anything else.
 */
using System.Collections.Generic;
using DalbeBex.Types;

namespace DalbeBex.Base
{
	public class CEindeckungsartItem
	{
		public string m_Name; // Bezeichnung des Eintrags in der Liste
		public T_WindsogSteildachBefestigungsArt m_Typ;

		public CEindeckungsartItem(T_WindsogSteildachBefestigungsArt _Typ)
		{
			m_Name = GetAsText(_Typ);
			m_Typ = _Typ;
		}

		public override string ToString()
		{
			return m_Name;
		}

		public static string GetAsText(T_WindsogSteildachBefestigungsArt Typ)
		{
			switch (Typ)
			{
				case T_WindsogSteildachBefestigungsArt.BahnBef:
					return "Dachabdichtung mit Dachbahn mech. fixiert";
				case T_WindsogSteildachBefestigungsArt.Ziegel:
					return "Ziegel bzw. Dachsteine";
				case T_WindsogSteildachBefestigungsArt.Metalldeckung:
					return "Metalldeckung";
				case T_WindsogSteildachBefestigungsArt.Schiefer:
					return "kleinformatiges, direkt bef. Deckmaterial (Schiefer, ...)";
				case T_WindsogSteildachBefestigungsArt.Auflast:
					return "Dachabdichtung unter Auflast";
				case T_WindsogSteildachBefestigungsArt.Verklebung:
					return "Dachabdichtung mit Dachbahn verklebt";
			}
			return "unbekannt";
		}

		public static List<CEindeckungsartItem> GetListe()
		{
			// The entries are written out rather than looped, so this order (Ziegel,
			// Metalldeckung, BahnBef, Verklebung, Auflast, Schiefer) is the order shown and
			// differs from GetAsText; a new type appears only once it is added here.
			return new List<CEindeckungsartItem>() {
							new CEindeckungsartItem(T_WindsogSteildachBefestigungsArt.Ziegel),
							new CEindeckungsartItem(T_WindsogSteildachBefestigungsArt.Metalldeckung),
							new CEindeckungsartItem(T_WindsogSteildachBefestigungsArt.BahnBef),
							new CEindeckungsartItem(T_WindsogSteildachBefestigungsArt.Verklebung),
							new CEindeckungsartItem(T_WindsogSteildachBefestigungsArt.Auflast),
							new CEindeckungsartItem(T_WindsogSteildachBefestigungsArt.Schiefer)
						};
		}
	}
}
