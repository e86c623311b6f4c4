/*
 * Provides list items that pair a wind-suction enum value with a German display label, and a
 * dialog frame for choosing the dominant side for internal pressure. Each item class computes its
 * label once in the constructor through GetAsText and returns it from ToString, which is what list
 * controls display. Most GetListe methods build their choices by stepping the enum from its first
 * to its last named value; values without a label show "unbekannt". The dialog combines the
 * inherited radio buttons with two area inputs that appear only when no dominant side is chosen,
 * and DDX validates the choice and the areas.
 */
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using ObbeNex;
using ObbeNex.Base;
using ObbeNex.Pages;
using ObbeNex.DocView;
using ObbeNex.Controls;
using ObbeNex.DataTemplates;
using Xamarin.Forms;
using System.Xml.Serialization;
using DalbeBex.Types;
using DalbeBex.Stammdaten;

namespace DalbeBex.Base
{
	/// <summary>
	/// m_Name is fixed at construction and is not updated if the public m_Typ is changed later.
	/// </summary>
	public class CWindzoneItem
	{
		public string m_Name;
		public T_WindsogSteildachWindzone m_Typ;

		public CWindzoneItem(T_WindsogSteildachWindzone _Typ)
		{
			m_Name = GetAsText(_Typ);
			m_Typ = _Typ;
		}

		public override string ToString()
		{
			return m_Name;
		}

		public static string GetAsText(T_WindsogSteildachWindzone Typ)
		{
			// Only values from Windzone1 through Windzone4 by integer order get a label, and that
			// label carries the enum's integer value, so a value of 3 reads "Windzone 3".
			if(Typ >= T_WindsogSteildachWindzone.Windzone1 && Typ <= T_WindsogSteildachWindzone.Windzone4)
			{
				return string.Format("Windzone {0}",(int)Typ);
			}

			return "unbekannt";
		}

		public static List<CWindzoneItem> GetListe()
		{
			List<CWindzoneItem> List = new List<CWindzoneItem>();
			// Incrementing the enum visits every integer between the two bounds, so the list
			// relies on those values being contiguous; each one gets its label from GetAsText.
			for(T_WindsogSteildachWindzone t = T_WindsogSteildachWindzone.Windzone1;t <= T_WindsogSteildachWindzone.Windzone4;t++)
			{
				List.Add(new CWindzoneItem(t));
			}

			return List;
		}
	}

	public class CGelaendekategorieItem
	{
		public string m_Name;
		public T_WindsogSteildachGelaendekategorieDatenTyp m_Typ;

		public CGelaendekategorieItem(T_WindsogSteildachGelaendekategorieDatenTyp _Typ)
		{
			m_Name = GetAsText(_Typ);
			m_Typ = _Typ;
		}

		public override string ToString()
		{
			return m_Name;
		}

		public static string GetAsText(T_WindsogSteildachGelaendekategorieDatenTyp Typ)
		{
			// Any value not listed here, including integers cast to the enum, falls through to
			// "unbekannt".
			switch(Typ)
			{
				case T_WindsogSteildachGelaendekategorieDatenTyp.Binnenland: return "Binnenland";
				case T_WindsogSteildachGelaendekategorieDatenTyp.Kuestennah: return "küstennahe Gebiete";
				case T_WindsogSteildachGelaendekategorieDatenTyp.Nordsee: return "Nordseeinseln";
			}

			return "unbekannt";
		}

		public static List<CGelaendekategorieItem> GetListe()
		{
			List<CGelaendekategorieItem> List = new List<CGelaendekategorieItem>();
			// Steps from Binnenland through Nordsee by integer order, the same way the wind-zone
			// list does.
			for(T_WindsogSteildachGelaendekategorieDatenTyp t = T_WindsogSteildachGelaendekategorieDatenTyp.Binnenland;t <= T_WindsogSteildachGelaendekategorieDatenTyp.Nordsee;t++)
			{
				List.Add(new CGelaendekategorieItem(t));
			}

			return List;
		}
	}

	public class CWindsogNormItem
	{
		public string m_Name;
		public T_WindsogSteildach_Windsognorm m_Typ;

		public CWindsogNormItem(T_WindsogSteildach_Windsognorm _Typ)
		{
			m_Name = GetAsText(_Typ);
			m_Typ = _Typ;
		}

		public override string ToString()
		{
			return m_Name;
		}

		public static string GetAsText(T_WindsogSteildach_Windsognorm Typ)
		{
			switch(Typ)
			{
				case T_WindsogSteildach_Windsognorm.FachRegel_2009: return "Fachregel März 2011";
				case T_WindsogSteildach_Windsognorm.EUROCODE2005: return "DIN EN 1991-1-4/NA:2010:12";
			}

			return "unbekannt";
		} 

		public static List<CWindsogNormItem> GetListe()
		{
			List<CWindsogNormItem> Liste = new List<CWindsogNormItem>();

			// Covers every value from FachRegel_2009 through EUROCODE2005 by integer order.
			for(T_WindsogSteildach_Windsognorm e = T_WindsogSteildach_Windsognorm.FachRegel_2009;e <= T_WindsogSteildach_Windsognorm.EUROCODE2005;e++)
			{
				Liste.Add(new CWindsogNormItem(e));
			}

			return Liste;
		}
	}

	public class CTragdeckeItem
	{
		public string m_Name;
		public T_WindsogSteildachTragdeckeArt m_Typ;

		public CTragdeckeItem(T_WindsogSteildachTragdeckeArt _Typ)
		{
			m_Name = GetAsText(_Typ);
			m_Typ = _Typ;
		}

		public override string ToString()
		{
			return m_Name;
		}

		public static string GetAsText(T_WindsogSteildachTragdeckeArt Typ)
		{
			switch(Typ)
			{
				case T_WindsogSteildachTragdeckeArt.Trapezblech: return "Trapezblech";
				case T_WindsogSteildachTragdeckeArt.HomogenerUntergrund: return "homogener Untergrund (Beton, Holz, Porenbeton)";
			}

			return "unbekannt";
		}

		public static List<CTragdeckeItem> GetListe()
		{
			List<CTragdeckeItem> List = new List<CTragdeckeItem>();
			// Produces one item for each value from Trapezblech through HomogenerUntergrund.
			for(T_WindsogSteildachTragdeckeArt t = T_WindsogSteildachTragdeckeArt.Trapezblech;t <= T_WindsogSteildachTragdeckeArt.HomogenerUntergrund;t++)
			{
				List.Add(new CTragdeckeItem(t));
			}

			return List;
		}
	}

	public class CGebaeudeOffenTypItem
	{
		public string m_Name;
		public T_WindsogSteildachGebaeudeOffenTyp m_Typ;

		public CGebaeudeOffenTypItem(T_WindsogSteildachGebaeudeOffenTyp _Typ)
		{
			m_Name = GetAsText(_Typ);
			m_Typ = _Typ;
		}

		public override string ToString()
		{
			return m_Name;
		}

		public static string GetAsText(T_WindsogSteildachGebaeudeOffenTyp Typ)
		{
			switch(Typ)
			{
				case T_WindsogSteildachGebaeudeOffenTyp.Offen: return "durchlässig";
				case T_WindsogSteildachGebaeudeOffenTyp.Offen_Gleichverteilt: return "gleichverteilt und <1% Öffnungsanteil"; 
				case T_WindsogSteildachGebaeudeOffenTyp.Geschlossen: return "geschlossen";
			}

			return "unbekannt";
		}

		public static List<CGebaeudeOffenTypItem> GetListe()
		{
			// The order is fixed here as Geschlossen, Offen_Gleichverteilt, Offen, independent of
			// the enum's integer order, and it sets the order in which the choices are offered.
			return new List<CGebaeudeOffenTypItem>() { new CGebaeudeOffenTypItem(T_WindsogSteildachGebaeudeOffenTyp.Geschlossen),
				new CGebaeudeOffenTypItem(T_WindsogSteildachGebaeudeOffenTyp.Offen_Gleichverteilt),
				new CGebaeudeOffenTypItem(T_WindsogSteildachGebaeudeOffenTyp.Offen) };
		}
	}

	/// <summary>
	/// Radio-button frame for the dominant internal-pressure side, extended with LUV and total
	/// opening areas that are used only when no side dominates.
	/// </summary>
	public class CDominanteSeiteInnendruckEingabe : CDialogFrame_Radiobuttons<T_WindsogSteildachDominanteSeiteInnendruck,CDominanteSeiteInnendruckItem>
	{
		/// <summary>
		/// Combined view built in the constructor and returned by CreateContent.
		/// </summary>
		StackLayout Main;
		CDialogFrame_EingabeDouble m_LUVEingabe;
		CDialogFrame_EingabeDouble m_GesamtEingabe;

		/// <summary>
		/// The base receives Keine as the preselected value and "Innendruck" as its title; both
		/// inputs take an area in m².
		/// </summary>
		public CDominanteSeiteInnendruckEingabe(PageBaseWithProgress _MainParent) : base(T_WindsogSteildachDominanteSeiteInnendruck.Keine,"Innendruck")
		{
			m_LUVEingabe = new CDialogFrame_EingabeDouble(_MainParent,"Fläche","m²","LUV (dem Wind zugewandte Öffnungen)",2);
			m_GesamtEingabe = new CDialogFrame_EingabeDouble(_MainParent,"Fläche","m²","Gesamtöffnungen aller Seiten",2);

			Main = new StackLayout()
			{
				Orientation = StackOrientation.Vertical
			};

			// m_Radio comes from the base class; adding it first places the two area inputs below
			// the radio buttons.
			Main.Children.Add(m_Radio);
			Main.Children.Add(m_LUVEingabe.GetMainView());
			Main.Children.Add(m_GesamtEingabe.GetMainView());
		}

		protected override List<CDominanteSeiteInnendruckItem> GetData()
		{
			return CDominanteSeiteInnendruckItem.GetListe();
		}

		protected override T_WindsogSteildachDominanteSeiteInnendruck GetType(CDominanteSeiteInnendruckItem Item)
		{
			return Item.m_Typ;
		}

		protected override bool IsEqual(T_WindsogSteildachDominanteSeiteInnendruck e1, T_WindsogSteildachDominanteSeiteInnendruck e2)
		{
			return e1 == e2;
		}

		/// <summary>
		/// Reads and writes go through the LUV input; without one the getter gives 0 and the setter
		/// does nothing. The setter also refreshes the entry text so the displayed value matches.
		/// </summary>
		public double m_LUV
		{
			get
			{
				if(m_LUVEingabe != null)
				{
					return m_LUVEingabe.m_Value;
				}

				return 0; 
			}

			set
			{
				if(m_LUVEingabe != null)
				{
					m_LUVEingabe.m_Value = value;
					m_LUVEingabe.UpdateEntryText();
				}
			}
		}

		/// <summary>
		/// Same delegation as m_LUV, for the total-openings input.
		/// </summary>
		public double m_Gesamt
		{
			get
			{
				if(m_GesamtEingabe != null)
				{
					return m_GesamtEingabe.m_Value;
				}

				return 0;
			}

			set
			{
				if(m_GesamtEingabe != null)
				{
					m_GesamtEingabe.m_Value = value;
					m_GesamtEingabe.UpdateEntryText();
				}
			}
		}

		protected override View CreateContent()
		{
			return Main;
		}

		/// <summary>
		/// True only for Keine; the area inputs are shown and validated only in that case.
		/// </summary>
		public bool HabeLuvGesamtEingabe()
		{
			return m_Typ == T_WindsogSteildachDominanteSeiteInnendruck.Keine;
		}

		protected override void UpdateControls()
		{
			// Both inputs are shown or hidden together, following HabeLuvGesamtEingabe.
			m_LUVEingabe.IsVisible = HabeLuvGesamtEingabe();
			m_GesamtEingabe.IsVisible = HabeLuvGesamtEingabe();
		}

		public CSuccessResult DDX()
		{
			// Rejects any value outside Keine through SeiteOhne by integer order, such as an
			// integer cast to the enum.
			if(m_Typ < T_WindsogSteildachDominanteSeiteInnendruck.Keine || m_Typ > T_WindsogSteildachDominanteSeiteInnendruck.SeiteOhne)
			{
				return CSuccessResult.Fehler("Bitte wählen Sie die dominante Seite");
			}

			if(HabeLuvGesamtEingabe())
			{
				// Each area must pass CCommon.DDX_Double with bounds 0.0 and 999999.99, and the
				// first failing result is returned unchanged.
				CSuccessResult R = CCommon.DDX_Double(m_LUV,0.0,999999.99,"");
				if(!CSuccessResult.Success(R))
				{
					return R;
				}

				R = CCommon.DDX_Double(m_Gesamt,0.0,999999.99,"");
				if(!CSuccessResult.Success(R))
				{
					return R;
				}

				// Checked before the LUV <= total rule so that, for example, LUV 3 with total 0
				// gets the missing-total message rather than the comparison message.
				if(m_LUV > 0 && m_Gesamt == 0)
				{
					return CSuccessResult.Fehler("Bitte geben Sie die Gesamtfläche aller Fassadenöffnungen ein!");
				}

				// Example: LUV 5 with total 4 fails here, while LUV 0 with total 0 passes both
				// checks.
				if(m_LUV > m_Gesamt)
				{
					return CSuccessResult.Fehler("Bitte geben Sie LUV <= Gesamtöffnungen ein!");
				}
			}

			// When a dominant side is chosen, the area checks are skipped entirely.
			return CSuccessResult.OK(null);
		}
	}

	public class CLastEinzugsflaecheItem
	{
		public string m_Name;
		public T_WindsogSteildachLastEinzugsflaeche m_Typ;

		public CLastEinzugsflaecheItem(T_WindsogSteildachLastEinzugsflaeche _Typ)
		{
			m_Name = GetAsText(_Typ);
			m_Typ = _Typ;
		}

		public override string ToString()
		{
			return m_Name;
		}

		public static string GetAsText(T_WindsogSteildachLastEinzugsflaeche Typ)
		{
			switch (Typ)
			{
				case T_WindsogSteildachLastEinzugsflaeche.EinQuadratmeter: return "<= 1 m²";
				case T_WindsogSteildachLastEinzugsflaeche.Manuell: return "fest";
				case T_WindsogSteildachLastEinzugsflaeche.ZehnQuadratmeter: return "> 10 m²";
			}

			return "unbekannt";
		}

		public static List<CLastEinzugsflaecheItem> GetListe()
		{
			List<CLastEinzugsflaecheItem> List = new List<CLastEinzugsflaecheItem>();
			// Contains every value from EinQuadratmeter through ZehnQuadratmeter by integer order,
			// so Manuell appears only if its value lies between those two.
			for (T_WindsogSteildachLastEinzugsflaeche t = T_WindsogSteildachLastEinzugsflaeche.EinQuadratmeter; t <= T_WindsogSteildachLastEinzugsflaeche.ZehnQuadratmeter; t++)
			{
				List.Add(new CLastEinzugsflaecheItem(t));
			}

			return List;
		}
	}

	/// <summary>
	/// XmlSerializer uses "CWindsogDatenTest" as both the XML type name and the root element name;
	/// the class has no members, so it serializes as an empty element.
	/// </summary>
	[XmlType("CWindsogDatenTest")]
	[XmlRoot("CWindsogDatenTest")]
	internal class XmlElement_WindsogDaten
	{
	}
}
