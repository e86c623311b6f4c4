/*
 * Holds the wind-suction input parameters of one document as XML-backed values, and moves them
 * between the document, the step-by-step wizard and display text. Each public property is a thin
 * wrapper over a private XmlElementDataValue field, so reading or writing it goes straight to the
 * element that UpdateComponentsForLoadOrSave registers for loading and saving.
 * InitDataFromAssistent copies wizard step values in and SetDataToAssistent copies them back out;
 * in both, only the catalogue item that belongs to the current fastening type is transferred. The
 * owning document supplies roof shape, ridge height and slopes for the height and slope queries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ObbeNex.XMLHelper;
using ObbeNex.Base;
using FenbeVan.Stammdaten;
using DalbeBex.Stammdaten;
using DalbeBex.Types;
using DalbeBex.Assistenten;
using static DalbeBex.Types.T_WindsogSteildachBefestigungsArt;

namespace DalbeBex.Base
{
	public class CBaseWindsogDaten : XmlElementComplexData
	{
		/// <summary>
		/// Set only by the constructor and dereferenced without a check in GetWirksameHoehe and
		/// GetDachneigungen, so it must not be null when those are called.
		/// </summary>
		private CBaseWindsogDocument m_Doc;

		/// <summary>
		/// The backing element is an integer, so the value is cast in both directions; any int read
		/// back becomes this enum type even if it matches no named value.
		/// </summary>
		public T_WindsogSteildachTragdeckeArt m_Tragdecke
		{
			set { m_XmlTragdecke.Value = (int)value; }
			get { return (T_WindsogSteildachTragdeckeArt)m_XmlTragdecke.Value; }
		}

		/// <summary>
		/// Like the other properties here, this keeps no state of its own: get and set pass
		/// straight through to the matching m_Xml element, so a value set here is what the next
		/// save writes.
		/// </summary>
		public int m_Obergurtabstand
		{
			set { m_XmlObergurtabstand.Value = value; }
			get { return m_XmlObergurtabstand.Value; }
		}

		public double m_TraufHoehe
		{
			set { m_XmlTraufHoehe.Value = value; }
			get { return m_XmlTraufHoehe.Value; }
		}

		public double m_GewuenschteAttikaHoehe
		{
			set { m_XmlGewuenschteAttikaHoehe.Value = value; }
			get { return m_XmlGewuenschteAttikaHoehe.Value; }
		}

		public T_WindsogSteildachWindzone m_Windzone
		{
			set { m_XmlWindzone.Value = value; }
			get { return m_XmlWindzone.Value; }
		}

		public T_WindsogSteildachGelaendekategorieDatenTyp m_Gelaendekategorie
		{
			set { m_XmlGelaendekategorie.Value = value; }
			get { return m_XmlGelaendekategorie.Value; }
		}

		public int m_HoeheNN
		{
			set { m_XmlHoeheNN.Value = value; }
			get { return m_XmlHoeheNN.Value; }
		}

		public T_WindsogSteildachGebaeudeOffenTyp m_OffenArt
		{
			set { m_XmlOffenArt.Value = value; }
			get { return m_XmlOffenArt.Value; }
		}

		public T_WindsogSteildachDeckunterlageTyp m_DeckunterlageTyp
		{
			set { m_XmlDeckunterlageTyp.Value = value; }
			get { return m_XmlDeckunterlageTyp.Value; }
		}

		public double m_LasteinzugManuell
		{
			set { m_XmlLasteinzugManuell.Value = value; }
			get { return m_XmlLasteinzugManuell.Value; }
		}

		public T_WindsogSteildachLastEinzugsflaeche m_LasteinzugArt
		{
			set { m_XmlLasteinzugArt.Value = value; }
			get { return m_XmlLasteinzugArt.Value; }
		}

		public double m_GebaeudeoeffnungLuv
		{
			set { m_XmlGebaeudeoeffnungLuv.Value = value; }
			get { return m_XmlGebaeudeoeffnungLuv.Value; }
		}

		public double m_GebaeudeoeffnungGesamt
		{
			set { m_XmlGebaeudeoeffnungGesamt.Value = value; }
			get { return m_XmlGebaeudeoeffnungGesamt.Value; }
		}

		public T_WindsogSteildachDominanteSeiteInnendruck m_DominanteSeiteInnendruck
		{
			set { m_XmlDominanteSeiteInnendruck.Value = value; }
			get { return m_XmlDominanteSeiteInnendruck.Value; }
		}

		public T_WindsogSteildachBefestigungsArt m_BefestigungsArt
		{
			set { m_XmlBefestigungsArt.Value = value; }
			get { return m_XmlBefestigungsArt.Value; }
		}

		public T_WindsogSteildach_Windsognorm m_Steildach_Windsognorm
		{
			set { m_XmlSteildach_Windsognorm.Value = value; }
			get { return m_XmlSteildach_Windsognorm.Value; }
		}

		public int m_AnzahlBereicheNachOptimierung
		{
			set { m_XmlAnzahlBereicheNachOptimierung.Value = value; }
			get { return m_XmlAnzahlBereicheNachOptimierung.Value; }
		}

		// Stammdaten
		public CStammdatenDocItem<CWindsogAuflastItem> m_Auflast = new CStammdatenDocItem<CWindsogAuflastItem>("ITAUF");

		/// <summary>
		/// InitDataFromAssistent fills only the catalogue selection that matches m_BefestigungsArt,
		/// so the other four keep whatever they held before; all five are still registered for load
		/// and save.
		/// </summary>
		public CStammdatenDocItem<CWindsogSteildachMetalldeckung> m_Metalldeckung = new CStammdatenDocItem<CWindsogSteildachMetalldeckung>("ITMET");

		public CStammdatenDocItem<CWindsogSteildachBahnUndBefestiger> m_BahnBef = new CStammdatenDocItem<CWindsogSteildachBahnUndBefestiger>("ITBBEF");

		public CStammdatenDocItem<CWindsogSteildachBahnVerklebung> m_BahnKleber = new CStammdatenDocItem<CWindsogSteildachBahnVerklebung>("ITBKL");

		public CStammdatenDocItem<CWindsogSteildachZiegel> m_ZiegelKlammer = new CStammdatenDocItem<CWindsogSteildachZiegel>("ITZKL");

		/// <summary>
		/// Backing elements for the properties above; the short string given to each constructor is
		/// that element's key inside this complex element.
		/// </summary>
		private XmlElementDataValueInteger m_XmlTragdecke = new XmlElementDataValueInteger("TD", 0);
		private XmlElementDataValueInteger m_XmlObergurtabstand = new XmlElementDataValueInteger("OG", 0);
		private XmlElementDataValueDouble m_XmlTraufHoehe = new XmlElementDataValueDouble("TH", -1, 0.0);
		private XmlElementDataValueDouble m_XmlGewuenschteAttikaHoehe = new XmlElementDataValueDouble("AH", -1, 0.0);
		private XmlElementDataValueEnum<T_WindsogSteildachWindzone> m_XmlWindzone = new XmlElementDataValueEnum<T_WindsogSteildachWindzone>("WZ");
		private XmlElementDataValueEnum<T_WindsogSteildachGelaendekategorieDatenTyp> m_XmlGelaendekategorie = new XmlElementDataValueEnum<T_WindsogSteildachGelaendekategorieDatenTyp>("GK");
		private XmlElementDataValueInteger m_XmlHoeheNN = new XmlElementDataValueInteger("HN", 0);
		private XmlElementDataValueEnum<T_WindsogSteildachGebaeudeOffenTyp> m_XmlOffenArt = new XmlElementDataValueEnum<T_WindsogSteildachGebaeudeOffenTyp>("GO");
		private XmlElementDataValueEnum<T_WindsogSteildachDeckunterlageTyp> m_XmlDeckunterlageTyp = new XmlElementDataValueEnum<T_WindsogSteildachDeckunterlageTyp>("DT");
		private XmlElementDataValueDouble m_XmlLasteinzugManuell = new XmlElementDataValueDouble("LEM", -1, 0.0);
		private XmlElementDataValueEnum<T_WindsogSteildachLastEinzugsflaeche> m_XmlLasteinzugArt = new XmlElementDataValueEnum<T_WindsogSteildachLastEinzugsflaeche>("LEF");
		private XmlElementDataValueDouble m_XmlGebaeudeoeffnungLuv = new XmlElementDataValueDouble("GOL", -1, 0.0);
		private XmlElementDataValueDouble m_XmlGebaeudeoeffnungGesamt = new XmlElementDataValueDouble("GOG", -1, 0.0);
		private XmlElementDataValueEnum<T_WindsogSteildachDominanteSeiteInnendruck> m_XmlDominanteSeiteInnendruck = new XmlElementDataValueEnum<T_WindsogSteildachDominanteSeiteInnendruck>("DSI");
		private XmlElementDataValueEnum<T_WindsogSteildachBefestigungsArt> m_XmlBefestigungsArt = new XmlElementDataValueEnum<T_WindsogSteildachBefestigungsArt>("BA");
		private XmlElementDataValueEnum<T_WindsogSteildach_Windsognorm> m_XmlSteildach_Windsognorm = new XmlElementDataValueEnum<T_WindsogSteildach_Windsognorm>("WN");
		private XmlElementDataValueInteger m_XmlAnzahlBereicheNachOptimierung = new XmlElementDataValueInteger("ABO", 0);

		/// <summary>
		/// _Name goes to the base element; _Doc is kept for the roof-shape queries in
		/// GetWirksameHoehe and GetDachneigungen.
		/// </summary>
		public CBaseWindsogDaten(CBaseWindsogDocument _Doc, string _Name): base(_Name)
		{
			m_Doc = _Doc;
		}

		/// <summary>
		/// Neither bSave nor Version is read, so the same elements are registered in the same order
		/// for loading and saving and for every version.
		/// </summary>
		protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
		{
			AddXmlElement(m_XmlTragdecke);
			AddXmlElement(m_XmlObergurtabstand);
			AddXmlElement(m_XmlTraufHoehe);
			AddXmlElement(m_XmlGewuenschteAttikaHoehe);
			AddXmlElement(m_XmlWindzone);
			AddXmlElement(m_XmlGelaendekategorie);
			AddXmlElement(m_XmlHoeheNN);
			AddXmlElement(m_XmlOffenArt);
			AddXmlElement(m_XmlDeckunterlageTyp);
			AddXmlElement(m_XmlLasteinzugManuell);
			AddXmlElement(m_XmlLasteinzugArt);
			AddXmlElement(m_XmlGebaeudeoeffnungLuv);
			AddXmlElement(m_XmlGebaeudeoeffnungGesamt);
			AddXmlElement(m_XmlDominanteSeiteInnendruck);
			AddXmlElement(m_XmlBefestigungsArt);
			AddXmlElement(m_XmlSteildach_Windsognorm);
			AddXmlElement(m_XmlAnzahlBereicheNachOptimierung);
			// Catalogue items come after the scalar values; each call adds the object that m_Value
			// holds at the moment this runs.
			AddXmlElement(m_Auflast.m_Value);
			AddXmlElement(m_Metalldeckung.m_Value);
			AddXmlElement(m_BahnBef.m_Value);
			AddXmlElement(m_BahnKleber.m_Value);
			AddXmlElement(m_ZiegelKlammer.m_Value);
		}

		/// <summary>
		/// Starts from the eaves height and adds the parapet height for a flat roof or the
		/// document's relative ridge height otherwise; e.g. eaves 8.0 with parapet 0.5 gives 8.5,
		/// while eaves 8.0 with ridge 3.2 gives 11.2.
		/// </summary>
		public double GetWirksameHoehe()
		{
			double dWirksameHoehe = m_TraufHoehe;
			if (m_Doc.IstFlachdach())
			{
				dWirksameHoehe += m_GewuenschteAttikaHoehe;
			}
			else
			{
				dWirksameHoehe += m_Doc.GetRelativeFirstHoehe();
			}
			return dWirksameHoehe;
		}

		/// <summary>
		/// Returns exactly one slope of 0 for a flat roof; for any other roof the document's slopes of
		/// its calculation objects.
		/// </summary>
		public List<double> GetDachneigungen()
		{
			// A fresh list on every call, so callers may change it; in the pitched case its
			// content depends entirely on what m_Doc.GetDachneigungen adds.
			List<double> akDachneigungen = new List<double>();
			// im Flachdachmodus dürfen wir für jeden Bereich nur eine einzige Dachneigung erzeugen
			if (m_Doc.IstFlachdach())
			{
				akDachneigungen.Add(0);
			}
			else
			{
				m_Doc.GetDachneigungen(akDachneigungen);
			}
			return akDachneigungen;
		}

		/// <summary>
		/// Joins the slopes from GetDachneigungen, each formatted by CCommon.GetDoubleValue with
		/// argument 2 and followed by a degree sign; a flat roof yields its single 0 slope, and an
		/// empty list yields an empty string.
		/// </summary>
		public string GetDachneigungAlsText()
		{
			List<double> akDachneigungen = GetDachneigungen();
			StringBuilder text = new StringBuilder();
			foreach (double dNeigung in akDachneigungen)
			{
				// The separator goes in only once text already holds a slope, so there is none
				// before the first entry or after the last.
				if (text.Length > 0) { text.Append(", "); }
				text.Append(CCommon.GetDoubleValue(dNeigung, 2));
				text.Append('°');
			}
			return text.ToString();
		}

		/// <summary>
		/// Copies each wizard step's value into the matching property, then takes a catalogue item
		/// only from the selection step that fits the chosen fastening type.
		/// </summary>
		public void InitDataFromAssistent(CAssistentSchritte_WindsogParameterBase WindsogParameter)
		{
			m_Tragdecke = WindsogParameter.m_AssistentSchritt_Tragdecke.m_Tragdecke;
			m_Obergurtabstand = WindsogParameter.m_AssistentSchritt_ObergurtAbstand.m_Obergurtabstand;
			m_TraufHoehe = WindsogParameter.m_AssistentSchritt_BerParam_TraufHoehe.m_TraufHoehe;
			m_GewuenschteAttikaHoehe = WindsogParameter.m_AssistentSchritt_BerParam_AttikaHoehe.m_AttikaHoehe;
			m_HoeheNN = WindsogParameter.m_AssistentSchritt_BerParam_Hoehe.m_Gelaendehoehe;
			m_LasteinzugManuell = WindsogParameter.m_AssistentSchritt_BerParam_Hoehe.m_ManuelleLasteinzugsflaeche;
			m_LasteinzugArt = WindsogParameter.m_AssistentSchritt_BerParam_Hoehe.m_LasteinzugArt;
			m_Windzone = WindsogParameter.m_AssistentSchritt_BerParam_GK_WZ.m_Windzone;
			m_Gelaendekategorie = WindsogParameter.m_AssistentSchritt_BerParam_GK_WZ.m_Gelaendekategorie;
			m_OffenArt = WindsogParameter.m_AssistentSchritt_BerParam_GebOffen.m_GebOffen;
			m_DeckunterlageTyp = WindsogParameter.m_AssistentSchritt_BerParam_GebOffen.m_Deckunterlage;
			m_GebaeudeoeffnungLuv = WindsogParameter.m_AssistentSchritt_BerParam_Innendruck.m_LUV;
			m_GebaeudeoeffnungGesamt = WindsogParameter.m_AssistentSchritt_BerParam_Innendruck.m_Gesamt;
			m_DominanteSeiteInnendruck = WindsogParameter.m_AssistentSchritt_BerParam_Innendruck.m_DominanteSeite;
			m_BefestigungsArt = WindsogParameter.m_AssistentSchritt_BefArtWahl.m_BefArt;
			m_Steildach_Windsognorm = WindsogParameter.m_AssistentSchritt_BefArtWahl.m_Norm;
			m_AnzahlBereicheNachOptimierung = WindsogParameter.m_AssistentSchritt_BefArtWahl.m_AnzahlBereiche;

			// The switch reads m_BefestigungsArt just set above, so it follows the wizard's
			// choice; a type with no case here takes no catalogue item.
			switch (m_BefestigungsArt)
			{
				case T_WindsogSteildachBefestigungsArt.BahnBef: // Dachabdichtung mit Dachbahn mech. fixiert
					m_BahnBef.m_Value = WindsogParameter.m_AssistentSchritt_BahnBefItemWahl.GetSelectedItem();
					break;
				case T_WindsogSteildachBefestigungsArt.Ziegel: // Ziegel bzw. Dachsteine
					m_ZiegelKlammer.m_Value = WindsogParameter.m_AssistentSchritt_ZiegelKlammerItemWahl.GetSelectedItem();
					break;
				case T_WindsogSteildachBefestigungsArt.Metalldeckung: // Metalldeckung
					m_Metalldeckung.m_Value = WindsogParameter.m_AssistentSchritt_MetalldeckungItemWahl.GetSelectedItem();
					break;
				case T_WindsogSteildachBefestigungsArt.Auflast: // Dachabdichtung unter Auflast
					m_Auflast.m_Value = WindsogParameter.m_AssistentSchritt_AuflastItemWahl.GetSelectedItem();
					break;
				case T_WindsogSteildachBefestigungsArt.Verklebung: // Dachabdichtung mit Dachbahn verklebt
					m_BahnKleber.m_Value = WindsogParameter.m_AssistentSchritt_BahnKleberItemWahl.GetSelectedItem();
					break;
				// Schiefer has no catalogue selection step, so nothing is copied for it.
				case T_WindsogSteildachBefestigungsArt.Schiefer: // kleinformatiges, direkt bef. Deckmaterial (Schiefer, ...)
					break;
			}
		}

		/// <summary>
		/// Mirror of InitDataFromAssistent: pushes every property back into its wizard step, so a
		/// wizard reopened on existing data starts with the stored values.
		/// </summary>
		public void SetDataToAssistent(CAssistentSchritte_WindsogParameterBase WindsogParameter)
		{
			WindsogParameter.m_AssistentSchritt_Tragdecke.m_Tragdecke = m_Tragdecke;
			WindsogParameter.m_AssistentSchritt_ObergurtAbstand.m_Obergurtabstand = m_Obergurtabstand;
			WindsogParameter.m_AssistentSchritt_BerParam_TraufHoehe.m_TraufHoehe = m_TraufHoehe;
			WindsogParameter.m_AssistentSchritt_BerParam_AttikaHoehe.m_AttikaHoehe = m_GewuenschteAttikaHoehe;
			WindsogParameter.m_AssistentSchritt_BerParam_Hoehe.m_Gelaendehoehe = m_HoeheNN;
			WindsogParameter.m_AssistentSchritt_BerParam_Hoehe.m_ManuelleLasteinzugsflaeche = m_LasteinzugManuell;
			WindsogParameter.m_AssistentSchritt_BerParam_Hoehe.m_LasteinzugArt = m_LasteinzugArt;
			WindsogParameter.m_AssistentSchritt_BerParam_GK_WZ.m_Windzone = m_Windzone;
			WindsogParameter.m_AssistentSchritt_BerParam_GK_WZ.m_Gelaendekategorie = m_Gelaendekategorie;
			WindsogParameter.m_AssistentSchritt_BerParam_GebOffen.m_GebOffen = m_OffenArt;
			WindsogParameter.m_AssistentSchritt_BerParam_GebOffen.m_Deckunterlage = m_DeckunterlageTyp;
			WindsogParameter.m_AssistentSchritt_BerParam_Innendruck.m_LUV = m_GebaeudeoeffnungLuv;
			WindsogParameter.m_AssistentSchritt_BerParam_Innendruck.m_Gesamt = m_GebaeudeoeffnungGesamt;
			WindsogParameter.m_AssistentSchritt_BerParam_Innendruck.m_DominanteSeite = m_DominanteSeiteInnendruck;
			WindsogParameter.m_AssistentSchritt_BefArtWahl.m_BefArt = m_BefestigungsArt;
			WindsogParameter.m_AssistentSchritt_BefArtWahl.m_Norm = m_Steildach_Windsognorm;
			WindsogParameter.m_AssistentSchritt_BefArtWahl.m_AnzahlBereiche = m_AnzahlBereicheNachOptimierung;

			// Only the step for the stored fastening type gets m_InitialValue, taken from the
			// stored item's m_ListItem; the other selection steps are left as they are.
			switch (m_BefestigungsArt)
			{
				case T_WindsogSteildachBefestigungsArt.BahnBef: // Dachabdichtung mit Dachbahn mech. fixiert
					WindsogParameter.m_AssistentSchritt_BahnBefItemWahl.m_InitialValue = m_BahnBef.m_Value.m_ListItem;
					break;
				case T_WindsogSteildachBefestigungsArt.Ziegel: // Ziegel bzw. Dachsteine
					WindsogParameter.m_AssistentSchritt_ZiegelKlammerItemWahl.m_InitialValue = m_ZiegelKlammer.m_Value.m_ListItem;
					break;
				case T_WindsogSteildachBefestigungsArt.Metalldeckung: // Metalldeckung
					WindsogParameter.m_AssistentSchritt_MetalldeckungItemWahl.m_InitialValue = m_Metalldeckung.m_Value.m_ListItem;
					break;
				case T_WindsogSteildachBefestigungsArt.Auflast: // Dachabdichtung unter Auflast
					WindsogParameter.m_AssistentSchritt_AuflastItemWahl.m_InitialValue = m_Auflast.m_Value.m_ListItem;
					break;
				case T_WindsogSteildachBefestigungsArt.Verklebung: // Dachabdichtung mit Dachbahn verklebt
					WindsogParameter.m_AssistentSchritt_BahnKleberItemWahl.m_InitialValue = m_BahnKleber.m_Value.m_ListItem;
					break;
				case T_WindsogSteildachBefestigungsArt.Schiefer: // kleinformatiges, direkt bef. Deckmaterial (Schiefer, ...)
					break;
			}
		}

		/// <summary>
		/// Both outputs start empty, so a fastening type with no case yields two empty strings;
		/// each case reads the catalogue item that belongs to that type.
		/// </summary>
		public void GetCurrentEindeckungUndBefestigungAlsText(out string Eindeckung, out string Befestigung)
		{
			Eindeckung = "";
			Befestigung = "";
			switch (m_BefestigungsArt)
			{
				case T_WindsogSteildachBefestigungsArt.BahnBef: // Dachabdichtung mit Dachbahn mech. fixiert
					Eindeckung = m_BahnBef.m_Value.m_BahnHersteller + " " + m_BahnBef.m_Value.m_BahnName;
					Befestigung = m_BahnBef.m_Value.m_Befestiger.m_BefTyp;
					break;
				case T_WindsogSteildachBefestigungsArt.Ziegel: // Ziegel bzw. Dachsteine
					Eindeckung = m_ZiegelKlammer.m_Value.m_Hersteller + " " + m_ZiegelKlammer.m_Value.m_Name;
					Befestigung = m_ZiegelKlammer.m_Value.m_KlammerName;
					break;
				case T_WindsogSteildachBefestigungsArt.Metalldeckung: // Metalldeckung
					// Metal roofing has no separate manufacturer or name here, so its list entry
					// text is the roofing description and the fastening stays empty.
					Eindeckung = m_Metalldeckung.m_Value.m_ListItem;
					Befestigung = "";
					break;
				case T_WindsogSteildachBefestigungsArt.Schiefer: // Schiefer
					Eindeckung = "kleinformatiges, direkt bef. Deckmaterial (Schiefer, ...)";
					Befestigung = "";
					break;
				case T_WindsogSteildachBefestigungsArt.Auflast: // Dachabdichtung unter Auflast
					// Under ballast, only the fastening text is filled, taken from the ballast
					// item's designation.
					Eindeckung = "";
					Befestigung = m_Auflast.m_Value.m_Bezeichnung;
					break;
				case T_WindsogSteildachBefestigungsArt.Verklebung: // mit Verklebung
					Eindeckung = m_BahnKleber.m_Value.m_BahnHersteller + " " + m_BahnKleber.m_Value.m_BahnName;
					// The label depends on the item's full-surface flag: "vollflächige Verklebung"
					// when it is set, plain "Verklebung" otherwise.
					Befestigung = m_BahnKleber.m_Value.m_VollflaechigVerklebt ? "vollflächige Verklebung" : "Verklebung";
					break;
			}
		}
		/// <summary>
		/// Runs the full switch and discards the fastening text; GetCurrentBefestigungAlsText does
		/// the same the other way round.
		/// </summary>
		public string GetCurrentEindeckungAlsText()
		{
			GetCurrentEindeckungUndBefestigungAlsText(out string Eindeckung, out string Befestigung);
			return Eindeckung;
		}

		public string GetCurrentBefestigungAlsText()
		{
			GetCurrentEindeckungUndBefestigungAlsText(out string Eindeckung, out string Befestigung);
			return Befestigung;
		}

		/// <summary>
		/// Static, so report code can use the short and long rule names without an instance.
		/// </summary>
		public static string GetNameFachregel2009()
		{
			return "Fachregel ZVDH -März 2011-";
		}

		public static string GetNameFachregel2009_LangerName()
		{
			return "Deutsches Dachdeckerhandwerk -Regelwerk-\r" +
				"Windlasten auf Dächern mit Dachziegel- und Dachsteindeckungen\r" +
				"Fachinformation Ausgabe März 2011";
		}

		/// <summary>
		/// Gives the "lt. " line naming the rule set chosen in m_Steildach_Windsognorm.
		/// </summary>
		public string GetZeileNormSpezifikation() 
		{
			switch (m_Steildach_Windsognorm)
			{
				case T_WindsogSteildach_Windsognorm.FachRegel_2009:
					return "lt. " + GetNameFachregel2009_LangerName();
				case T_WindsogSteildach_Windsognorm.EUROCODE2005:
					return "lt. DIN EN 1991-1-4/NA:2010-12";
				// Any norm value without a case here is shown as "unbekannt".
				default:
					return "unbekannt";
			}
		}
	}
}
