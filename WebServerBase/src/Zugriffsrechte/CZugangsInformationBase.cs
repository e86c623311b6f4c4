/*
 * Models the access rights of one area as a record saved to XML, owning an ordered list of typed
 * tuples, each wrapping an application property. Construction wires it together: an area record
 * hands itself to the owning rights object, and every tuple adds itself to its area's list. The
 * construction order therefore fixes the order of the text overview, the XML child elements,
 * resetting to defaults and the index-wise copy in InitFrom. Typed tuples for bool, int and string
 * create the property with its key and default. The static name pairs supply internal names for
 * XML and keys, and display labels for the overview.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ObbeNex.Base;
using ObbeNex.Data;
using ObbeNex.XMLHelper;

namespace WebServerBase.Zugriffsrechte
{
	/* ================================================== */
	/** CZugangsInformationBase 
	 * <summary> CZugangsInformationBase }
	 * als Basisklasse für die Zugangsrechte definierter Bereiche (Rubrik)
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformationBase : XmlElementComplexData
	{
		/// <summary>
		/// Name pair of the area; the internal part is this record's XML element name and the
		/// prefix of every tuple's property key, the external part labels the overview when main
		/// access is off.
		/// </summary>
		public ObbeNex.Base.CInternalExternalName m_Rubrik; 
		/// <summary>
		/// Filled only by tuple constructors via AddTupel, in construction order; the order matters
		/// for InitFrom, which pairs tuples by index.
		/// </summary>
		protected List<CZugangsInformationTupelBase> m_TupelArray = new List<CZugangsInformationTupelBase>();

		/// <summary>
		/// Each pair is (internal name, display label): the internal name becomes an XML element
		/// name and part of a property key, the label appears in the overview, e.g. "Preise zeigen:
		/// ja". Area names and tuple names share this one list.
		/// </summary>
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_MainZugang = new CInternalExternalName ("MainZugang", "Zugang");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Dokument = new CInternalExternalName ("Dokument", "Dokument");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Dokument_HabePreise = new CInternalExternalName ("HabePreise", "Preise zeigen");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Dokument_HabeZeitbedarf = new CInternalExternalName ("HabeZeitbedarf", "Zeitbedarf zeigen");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Dokument_ErlaubteTypen = new CInternalExternalName ("ErlaubteTypen", "Dokumenttypen");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Dokument_OhneZuordnung = new CInternalExternalName ("AnzDokumenteOhneZuteilung", "Anzeige Dokumente ohne Bearbeiter");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Dokument_AndererBearbeiter = new CInternalExternalName ("AnzDokumenteAndererBearbeiter", "Anzeige Dokumente anderer Bearbeiter");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_ProspektBrowser = new CInternalExternalName ("ProspektBrowser", "Prospekte");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Element_Aendern = new CInternalExternalName ("Aendern", "Ändern");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Element_Loeschen = new CInternalExternalName ("Loeschen", "Löschen");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Element_Neuanlage = new CInternalExternalName ("Neuanlage", "Neuanlage");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Element_Verschieben = new CInternalExternalName ("Verschieben", "Verschieben");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Element_Duplizieren = new CInternalExternalName ("Duplizieren", "Duplizieren");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Kunden = new CInternalExternalName ("Kunden", "Kunden");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Posten = new CInternalExternalName ("Posten", "Posten");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Material = new CInternalExternalName ("Material", "Material");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Anrufmonitor = new CInternalExternalName ("Anrufmonitor", "Anrufe Büro");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_InterneMail = new CInternalExternalName ("InterneMail", "interne Mails");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Termine = new CInternalExternalName ("Termine", "Terminplaner");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Termine_OhneZuordnung = new CInternalExternalName ("TermineOhneZuordnung", "Anzeige Termine ohne Zuordnung");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Termine_AndererNutzer = new CInternalExternalName ("AndererNutzer", "Anzeige Termine anderer Mitarbeiter");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_BearbeiterInfos_Rubrik = new CInternalExternalName ("BearbeiterInfos", "Zuordnung");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Bearbeiter = new CInternalExternalName ("Bearbeiter", "Bearbeiter");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Nutzer = new CInternalExternalName ("Nutzer", "Nutzer");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Projekte = new CInternalExternalName ("Projekte", "Projekte");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Wartungen = new CInternalExternalName ("Wartungen", "Wartungen");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Objekte = new CInternalExternalName ("Objekte", "Objekte");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_DokOhneZuordnung = new CInternalExternalName ("OhneZuordnung", "Anzeige auch ohne Zuordnung");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_DokAndererMitarbeiter = new CInternalExternalName ("AndereMitarbeiter", "Anzeige auch anderer Bearbeiter");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_NotizenAendern = new CInternalExternalName ("Notizen", "Notizen ändern");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_BstPlaner = new CInternalExternalName ("BstPlaner", "Baustellenplaner");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_BstPlaner_OhneZuordnung = new CInternalExternalName ("BstPlanerOhneZuordnung", "Anzeige Baustellen ohne Zuordnung");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_BstPlaner_AndererMitarbeiter = new CInternalExternalName("BstPlanerAndererMitarbeiter", "Anzeige Baustellen anderer Mitarbeiter");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_StdZettel = new CInternalExternalName ("StdZettel", "Stundenzettel/Zeiterfassung");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_StdZettel_EingabeBeliebig = new CInternalExternalName ("StdZettelFuerAlle", "Zeiterfassung für andere Mitarbeiter möglich");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_StdZettel_GPSOption = new CInternalExternalName ("StdZettelGPSOptV2", "GPS Erfassung bei Zeiteingabe");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_StdZettel_ErweiterteEingabe = new CInternalExternalName ("StdZettelExtInp", "erweiterte Zeiteingabe");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_StdZettel_AlleBaustellen = new CInternalExternalName ("StdZettelAlleBst", "alle Baustellen wählbar");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_StdZettelGesamtanzeige = new CInternalExternalName ("StdZettelGesAnz", "Stundenzettel Gesamt");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Zeitliste = new CInternalExternalName ("Zeitliste", "Zeitliste");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Zeitliste_FuerAlle = new CInternalExternalName ("ZeitlisteAlle", "Zeitliste für alle Mitarbeiter");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Abwesenheiten = new CInternalExternalName ("Abwesenheiten", "Abwesenheiten");
		public static ObbeNex.Base.CInternalExternalName ZugangsInformation_Rubrik_Abwesenheiten_FuerAlle = new CInternalExternalName ("AbwesenheitenAlle", "Abwesenheiten für alle Mitarbeiter");
		

		/* ================================================== */
		/** CZugangsInformationBase.CZugangsInformationBase 
		 * <summary></summary>
		 */
		/* ================================================== */
		public CZugangsInformationBase (CZugangsrechtBase _Main
							 , ObbeNex.Base.CInternalExternalName _Rubrik)
			: base (_Rubrik.m_Internal)
		{
			// The record registers with the owning rights object at once, before any tuple exists;
			// the tuples are added afterwards by the derived constructors' bodies.
			_Main.Add (this);
			// Must be set before any tuple is built, because the typed tuple constructors read
			// _Parent.m_Rubrik.m_Internal to form property keys; base constructors finish before
			// derived bodies run, so this holds for every derived class here.
			m_Rubrik = _Rubrik;
		}


		/* ================================================== */
		/** CZugangsInformationBase.AddTupel 
		 * <summary></summary>
		 */
		/* ================================================== */
		public void AddTupel (CZugangsInformationTupelBase Tupel)
		{
			// No duplicate check; each tuple calls this once from its own constructor.
			m_TupelArray.Add (Tupel);
		}


		/* ================================================== */
		/** CZugangsInformationBase.InitFrom 
		 * <summary> </summary>
		 */
		/* ================================================== */
		public virtual void InitFrom (CZugangsInformationBase Other)
		{
			// Copies values position by position, so Other is expected to be the same kind of
			// record with the same tuple layout. If Other has fewer tuples, the List indexer
			// throws ArgumentOutOfRangeException. Extra tuples in Other are ignored.
			for (System.Int32 index = 0; index < m_TupelArray.Count; index++)
			{
				CZugangsInformationTupelBase ThisTupel = m_TupelArray [index];
				CZugangsInformationTupelBase OtherTupel = Other.m_TupelArray [index];
				// Tuples whose generic types differ are passed over without error by the typed
				// InitFrom, so a mismatched position leaves this tuple's value unchanged.
				ThisTupel.InitFrom (OtherTupel);
			}
		}


		/* ================================================== */
		/** CZugangsInformationBase.GetUeberblick 
		 * <summary>  </summary>
		 */
		/* ================================================== */
		public virtual System.String GetUeberblick ()
		{
			// Concatenates one "Label: value\n" line per tuple in list order; an empty list yields
			// an empty string.
			System.Text.StringBuilder bildUeberblick = new System.Text.StringBuilder ("");
			foreach (CZugangsInformationTupelBase itemI in m_TupelArray)
			{
				bildUeberblick.Append (itemI.GetUeberblick ());
			}
			return bildUeberblick.ToString ();
		}


		/* ================================================== */
		/** CZugangsInformationBase.UpdateComponentsForLoadOrSave 
		 * <summary></summary>
		 */
		/* ================================================== */
		protected override void UpdateComponentsForLoadOrSave (System.Boolean bSave, System.Int32 Version)
		{
			// The same tuple list is registered whether bSave is true or false, so loading and
			// saving use identical child elements, one per tuple named by its internal name.
			foreach (CZugangsInformationTupelBase itemI in m_TupelArray)
			{
				AddXmlElement (itemI);
			}
		}

		public void SetToDefault()
		{
			// Each tuple resets its property to the default it was constructed with, e.g. the
			// document area's "HabeZeitbedarf" goes back to true while most others go back to
			// false.
			foreach (CZugangsInformationTupelBase itemI in m_TupelArray)
			{
				itemI.SetToDefault ();
			}
		}
	}


	/* ================================================== */
	/** CZugangsInformationTupelBase 
	 * <summary> CZugangsInformationTupelBase }
	 * als Grundklasse für die Tupel eines Zugangsrechte-Bereichs }
	 * hier wird der Value erst später hinzugefügt und verwaltet.<br>
	 * So kann diese Klasse auch leicht als return-value genutzt werden.
	 * </summary>
	 */
	/* ================================================== */
	public abstract class CZugangsInformationTupelBase : ObbeNex.XMLHelper.XmlElementDataValue
	{
		/// <summary>
		/// Name pair of this tuple: the internal part is the XML element name passed to the base,
		/// the external part is the overview label.
		/// </summary>
		public CInternalExternalName m_InternalExternalName;


		/* ================================================== */
		/** CZugangsInformationTupelBase.CZugangsInformationTupelBase 
		 * <summary></summary>
		 */
		/* ================================================== */
		public CZugangsInformationTupelBase (CZugangsInformationBase _Parent
										  , CInternalExternalName _XMLName)
						: base (_XMLName.m_Internal)
		{
			m_InternalExternalName = _XMLName;
			// Self-registration is what puts the tuple into the parent's list; creating a tuple is
			// therefore enough to make it part of overview, XML, defaults and copying, and its
			// position is fixed by when it is constructed.
			_Parent.AddTupel (this);
		}


		/* ================================================== */
		/** CZugangsInformationTupelBase.GetUeberblick 
		 * <summary></summary>
		 */
		/* ================================================== */
		public System.String GetUeberblick ()
		{
			// Example: a bool tuple named ("HabePreise", "Preise zeigen") set to true gives
			// "Preise zeigen: ja\n".
			return $"{m_InternalExternalName.m_External}: {GetUeberblickValue ()}\n";
		}


		/// <summary>
		/// Copies the value from another tuple; typed subclasses decide which source types they
		/// accept.
		/// </summary>
		public abstract void InitFrom (CZugangsInformationTupelBase _Other);
		/// <summary>
		/// Text of the value alone, without label; used by GetUeberblick here and by
		/// CZugangsInformation when main access is off.
		/// </summary>
		public abstract System.String GetUeberblickValue ();
		/// <summary>
		/// Resets the wrapped property to its construction default.
		/// </summary>
		public abstract void SetToDefault ();
	}


	/* ================================================== */
	/** CZugangsInformationTupel 
	 * <summary> CZugangsInformationTupel }
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformationTupel<TProp,TValue> : CZugangsInformationTupelBase
		where TProp : CAppProperty<TValue>
	{
		/// <summary>
		/// The property holding the actual value; for the typed subclasses its key is area internal
		/// name + tuple internal name, e.g. "Dokument" + "HabePreise" = "DokumentHabePreise". The
		/// m_Value accessor returns default(TValue) and ignores writes while no property is held.
		/// </summary>
		private TProp m_PropValue;
		/// <remarks> MV for m_PropValue</remarks>
		public TValue m_Value {get {if (m_PropValue == null) return default (TValue); return m_PropValue.m_Value;} set {if (m_PropValue != null) m_PropValue.m_Value = value;}}


		/* ================================================== */
		/** CZugangsInformationTupel.CZugangsInformationTupel 
		 * <summary></summary>
		 */
		/* ================================================== */
		public CZugangsInformationTupel (CZugangsInformationBase _Parent
					, CInternalExternalName _XMLName
					, TProp _Prop)
						:base (_Parent, _XMLName)
		{
			m_PropValue = _Prop;
		}


		/* ================================================== */
		/** CZugangsInformationTupel.GetUeberblickValue 
		 * <summary>  </summary>
		 */
		/* ================================================== */
		override public System.String GetUeberblickValue ()
		{
			// Uses the property's own string form; the bool subclass overrides this with ja/nein.
			return m_PropValue.GetValueAsString ();
		}


		/* ================================================== */
		/** CZugangsInformationTupel.InitFrom 
		 * <summary> </summary>
		 */
		/* ================================================== */
		override public void InitFrom (CZugangsInformationTupelBase _Other)
		{
			// Only a tuple of exactly this generic instantiation is accepted; anything else leaves
			// the value as it is, without an exception.
			if (_Other is CZugangsInformationTupel<TProp, TValue> OtherTupel)
			{
				m_Value = OtherTupel.m_Value;
			}
		}


		/* ================================================== */
		/** CZugangsInformationTupel.GetValueAsString 
		 * <summary></summary>
		 */
		/* ================================================== */
		override protected System.String GetValueAsString ()
		{
			// Text written to the XML element; unlike GetUeberblickValue it is not overridden by
			// the bool subclass, so XML keeps the property's own format.
			return m_PropValue.GetValueAsString ();
		}


		/* ================================================== */
		/** CZugangsInformationTupel.SetValueFromString 
		 * <summary></summary>
		 */
		/* ================================================== */
		override protected CSuccessResult SetValueFromString (System.Int32 MainVersion, System.String Val)
		{
			// On a parse failure the result carries the property key and the rejected text in the
			// {0} and {1} placeholders, e.g. "DokumentHabePreise" and the raw value.
			if (m_PropValue.SetValueFromString (Val) == false)
			{		// Bei Änderungen im Tupel können ungültige Rechtetypen stehen - 
					// Änderungen sollen nicht zu Ladefehlern führen.
				return CSuccessResult.Fehler ("inkompatibler Parameter Zuweisung {0} = {1}", m_PropValue.m_Key, Val);
			}
			return CSuccessResult.OK ();
		}


		/* ================================================== */
		/** CZugangsInformationTupel.SetToDefault 
		 * <summary> </summary>
		 */
		/* ================================================== */
		public override void SetToDefault ()
		{
			// Restores the default handed to the property at construction (false, true, 0 or ""
			// depending on the subclass).
			m_PropValue.SetValueToDefault ();
		}
	}


	/* ================================================== */
	/** CZugangsInformationTupel_Bool 
	 * <summary> CZugangsInformationTupel_Bool }
	 * als Template für Klassen mit konkretem Datentyp (Bool)
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformationTupel_Bool : CZugangsInformationTupel<CAppPropertyBool, System.Boolean>
	{
		/* ================================================== */
		/** CZugangsInformationTupel_Bool.CZugangsInformationTupel_Bool 
		 * <summary></summary>
		 */
		/* ================================================== */
		public CZugangsInformationTupel_Bool (CAppProperties _Main, CZugangsInformationBase _Parent, CInternalExternalName _XMLName, System.Boolean bDefault=false)
			: base (_Parent, _XMLName, new CAppPropertyBool (_Main, _Parent.m_Rubrik.m_Internal + _XMLName.m_Internal, bDefault))
		{
		}


		/* ================================================== */
		/** CZugangsInformationTupel_Bool.GetUeberblickValue 
		 * <summary>  </summary>
		 */
		/* ================================================== */
		override public System.String GetUeberblickValue ()
		{
			// Overview shows German yes/no instead of the property's raw text.
			if (m_Value == false)
			{
				return "nein";
			}
			return "ja";
		}


		/* ================================================== */
		/** CZugangsInformationTupel_Bool.InitFrom 
		 * <summary> </summary>
		 */
		/* ================================================== */
		public void InitFrom (System.Boolean Other)
		{
			// Overload taking a plain bool; the inherited InitFrom taking a tuple is still
			// available.
			m_Value = Other;
		}
	}


	/* ================================================== */
	/** CZugangsInformationTupel_Int 
	 * <summary> CZugangsInformationTupel_Int }
	 * als Template für Klassen mit konkretem Datentyp (Int)
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformationTupel_Int : CZugangsInformationTupel<CAppPropertyInteger, System.Int32>
	{
		/* ================================================== */
		/** CZugangsInformationTupel_Int.CZugangsInformationTupel_Int 
		 * <summary></summary>
		 */
		/* ================================================== */
		public CZugangsInformationTupel_Int (CAppProperties _Main, CZugangsInformationBase _Parent, CInternalExternalName _XMLName)
			: base (_Parent, _XMLName, new CAppPropertyInteger (_Main, _Parent.m_Rubrik.m_Internal + _XMLName.m_Internal, 0))
		{
		}
	}


	/* ================================================== */
	/** CZugangsInformationTupel_String 
	 * <summary> CZugangsInformationTupel_String }
	 * als Template für Klassen mit konkretem Datentyp (String)
	 * </summary>
	 */
	/* ================================================== */
	public class CZugangsInformationTupel_String : CZugangsInformationTupel<CAppPropertyString, System.String>
	{
		/* ================================================== */
		/** CZugangsInformationTupel_String.CZugangsInformationTupel_String 
		 * <summary></summary>
		 */
		/* ================================================== */
		public CZugangsInformationTupel_String (CAppProperties _Main, CZugangsInformationBase _Parent, CInternalExternalName _XMLName)
			: base (_Parent, _XMLName, new CAppPropertyString (_Main, _Parent.m_Rubrik.m_Internal + _XMLName.m_Internal, ""))
		{
		}


		/// <summary>
		/// Overload taking a plain string; sets the value through m_Value.
		/// </summary>
		public void InitFrom(System.String OtherValue)
		{
			m_Value = OtherValue;
		}


	}
}
