using System.Collections.Generic;
using DalbeBex.Types;

namespace DalbeBex.Base
{
	/// <summary>
	/// Selection-list entry for the roof underlay type; ToString supplies the text shown in the
	/// list.
	/// </summary>
	public class CDeckunterlageTypItem
	{
		public string m_Name; // Bezeichnung des Eintrags in der Liste
		public T_WindsogSteildachDeckunterlageTyp m_Typ;

		public CDeckunterlageTypItem(T_WindsogSteildachDeckunterlageTyp _Typ)
		{
			m_Name = GetAsText(_Typ);
			m_Typ = _Typ;
		}

		public override string ToString()
		{
			return m_Name;
		}

		public static string GetAsText(T_WindsogSteildachDeckunterlageTyp Typ)
		{
			switch (Typ)
			{
				case T_WindsogSteildachDeckunterlageTyp.Geschlossen: // „geschlossen“ ist anzunehmen, wenn die Deckelemente (Ziegel oder Unterdeckbahn) dicht und die Abdichtung (Bitumenbahn unter den Dachsteinen) vorhanden und nicht beschädigt ist (nach [15]).
					return "geschlossen";
				case T_WindsogSteildachDeckunterlageTyp.Stroemungshemmend:
					return "durchströmungshemmende Schicht";
				case T_WindsogSteildachDeckunterlageTyp.UnterspannungOhneStroemungshemmend:
					return "mit Unterspannung, ohne durchströmungshemmende Schicht";
				case T_WindsogSteildachDeckunterlageTyp.Offen: //  „offen“ ist insbesondere der Fall, wenn die Deckelemente nicht dicht sind und die Abdichtung fehlt oder durch Risse, Löcher usw. nicht dicht ist;
					return "offen";
			}
			return "unbekannt";
		}

		/// <summary>
		/// Walks the enum from Geschlossen to Offen by incrementing, so those members must stay
		/// consecutive with Geschlossen first and Offen last; a value added outside that range does
		/// not appear.
		/// </summary>
		public static List<CDeckunterlageTypItem> GetListe()
		{
			List<CDeckunterlageTypItem> akListe = new List<CDeckunterlageTypItem>();
			for (T_WindsogSteildachDeckunterlageTyp i = T_WindsogSteildachDeckunterlageTyp.Geschlossen; i <= T_WindsogSteildachDeckunterlageTyp.Offen; ++i)
			{
				akListe.Add(new CDeckunterlageTypItem(i));
			}
			return akListe;
		}
	}
}
