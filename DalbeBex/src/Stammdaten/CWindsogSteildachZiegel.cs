/*
 * Represents one roof tile as master data: manufacturer, name, cover-width and batten-spacing
 * ranges, clip data, weight and three test-certificate groups. All of these are kept in XML value
 * elements and read through getter properties. m_ListItem is the display text used by Match and
 * Compare. GetZiegelFlaeche, GetAnzahlZiegelJeQM and GetGewichtZiegel build on each other to
 * derive tile count and weight per square metre from the averaged ranges. GetName assembles a
 * shorter label from chosen parts.
 */
using System;
using System.Text;
using System.Collections.Generic;

using ObbeNex.XMLHelper;

using ObbeNex;
using ObbeNex.Base;

using DalbeBex.Berechnung;

namespace DalbeBex.Stammdaten
{
  public class CWindsogSteildachZiegel : CStammdatenListViewItem
  {
    /// <summary>
    /// Fields are created with their XML tag and, for numbers and flags, a further argument; only
    /// the getters below expose them, and each one is also registered in
    /// UpdateComponentsForLoadOrSave.
    /// </summary>
    private XmlElementDataValueString m_XmlHersteller = new XmlElementDataValueString( "H" );
    private XmlElementDataValueString m_XmlName = new XmlElementDataValueString( "N" );
    private XmlElementDataValueString m_XmlVersionsStand = new XmlElementDataValueString( "VS" );
    private XmlElementDataValueString m_XmlPruefzeugnissNummer = new XmlElementDataValueString( "PN" );
    private XmlElementDataValueBoolean m_XmlNichtMehrLieferbar = new XmlElementDataValueBoolean( "NL", false );
    /// <summary>
    /// Of the width and spacing values, only DeckbreiteVon/Bis and LattweiteVon/Bis are used in
    /// this class, by GetZiegelFlaeche; the others are only stored and exposed.
    /// </summary>
    private XmlElementDataValueDouble m_XmlDeckbreiteBis = new XmlElementDataValueDouble( "DBB", -1, 0.0 );
    private XmlElementDataValueDouble m_XmlDeckbreiteVon = new XmlElementDataValueDouble( "DBV", -1, 0.0 );
    private XmlElementDataValueDouble m_XmlDeckbreiteOGLinks = new XmlElementDataValueDouble( "DBOGL", -1, 0.0 );
    private XmlElementDataValueDouble m_XmlDeckbreiteOGRechts = new XmlElementDataValueDouble( "DBOGR", -1, 0.0 );
    private XmlElementDataValueDouble m_XmlDeckbreiteWALinks = new XmlElementDataValueDouble( "DBWAL", -1, 0.0 );
    private XmlElementDataValueDouble m_XmlDeckbreiteWARechts = new XmlElementDataValueDouble( "DBWAR", -1, 0.0 );
    private XmlElementDataValueDouble m_XmlLattweiteBis = new XmlElementDataValueDouble( "LWB", -1, 0.0 );
    private XmlElementDataValueDouble m_XmlLattweiteVon = new XmlElementDataValueDouble( "LWV", -1, 0.0 );
    private XmlElementDataValueDouble m_XmlLattweiteFirstVon = new XmlElementDataValueDouble( "LWFV", -1, 0.0 );
    private XmlElementDataValueDouble m_XmlLattweiteFirstBis = new XmlElementDataValueDouble( "LWFB", -1, 0.0 );
    private XmlElementDataValueDouble m_XmlLattweiteTraufe = new XmlElementDataValueDouble( "LWT", -1, 0.0 );
    private XmlElementDataValueDouble m_XmlSchmalerZiegel = new XmlElementDataValueDouble( "ZLS", -1, 0.0 );
    private XmlElementDataValueDouble m_XmlKurzerziegel = new XmlElementDataValueDouble( "ZLK", -1, 0.0 );
    private XmlElementDataValueString m_XmlKlammerName = new XmlElementDataValueString( "KLN" );
    private XmlElementDataValueDouble m_XmlKlammerLast = new XmlElementDataValueDouble( "KLL", -1, 0.0 );
    private XmlElementDataValueInteger m_XmlZiegelKlammerTyp = new XmlElementDataValueInteger( "ZKT", 0 );
    private XmlElementDataValueDouble m_XmlGewicht = new XmlElementDataValueDouble( "GE", -1, 0.0 );
    /// <summary>
    /// When set, GetAnzahlZiegelJeQM doubles the count if its caller asks for that, and
    /// GetGewichtZiegel always asks.
    /// </summary>
    private XmlElementDataValueBoolean m_XmlDoppeltBerechnen = new XmlElementDataValueBoolean( "DB", false );
    private XmlElementDataValueInteger m_XmlRegeldachneigung = new XmlElementDataValueInteger( "RD", 0 );
    private XmlElementDataValueInteger m_XmlZiegelTyp = new XmlElementDataValueInteger( "ZT", 0 );

    // Gruppe 1
    private XmlElementDataValueBoolean m_XmlPruefzeugniss_Verklammerung_1_1 = new XmlElementDataValueBoolean( "PZV1", false );
    /// <summary>
    /// Each group is a certificate flag plus two resistance values, with tags numbered 1 to 3; in
    /// this class only the flags are read, by HabeEinPruefzeugnis.
    /// </summary>
    private XmlElementDataValueDouble m_XmlAbhebewiderstand_1_1 = new XmlElementDataValueDouble( "PZA1", -1, 0 );
    private XmlElementDataValueDouble m_XmlCharacteristischeWiderstandBefestiger_1_1 = new XmlElementDataValueDouble( "PZW1", -1, 0 );

    private XmlElementDataValueBoolean m_XmlPruefzeugniss_Verklammerung_1_2 = new XmlElementDataValueBoolean( "PZV2", false );
    private XmlElementDataValueDouble m_XmlAbhebewiderstand_1_2 = new XmlElementDataValueDouble( "PZA2", -1, 0 );
    private XmlElementDataValueDouble m_XmlCharacteristischeWiderstandBefestiger_1_2 = new XmlElementDataValueDouble( "PZW2", -1, 0 );

    private XmlElementDataValueBoolean m_XmlPruefzeugniss_Verklammerung_1_3 = new XmlElementDataValueBoolean( "PZV3", false );
    private XmlElementDataValueDouble m_XmlAbhebewiderstand_1_3 = new XmlElementDataValueDouble( "PZA3", -1, 0 );
    private XmlElementDataValueDouble m_XmlCharacteristischeWiderstandBefestiger_1_3 = new XmlElementDataValueDouble( "PZW3", -1, 0 );

    public string m_Hersteller { get { return m_XmlHersteller.Value; } }
    public string m_Name { get { return m_XmlName.Value; } }
    public string m_VersionsStand { get { return m_XmlVersionsStand.Value; } }
    public string m_PruefzeugnissNummer { get { return m_XmlPruefzeugnissNummer.Value; } }
    public bool m_NichtMehrLieferbar { get { return m_XmlNichtMehrLieferbar.Value; } }
    public double m_DeckbreiteBis { get { return m_XmlDeckbreiteBis.Value; } }
    public double m_DeckbreiteVon { get { return m_XmlDeckbreiteVon.Value; } }
    public double m_DeckbreiteOGLinks { get { return m_XmlDeckbreiteOGLinks.Value; } }
    public double m_DeckbreiteOGRechts { get { return m_XmlDeckbreiteOGRechts.Value; } }
    public double m_DeckbreiteWALinks { get { return m_XmlDeckbreiteWALinks.Value; } }
    public double m_DeckbreiteWARechts { get { return m_XmlDeckbreiteWARechts.Value; } }
    public double m_LattweiteBis { get { return m_XmlLattweiteBis.Value; } }
    public double m_LattweiteVon { get { return m_XmlLattweiteVon.Value; } }
    public double m_LattweiteFirstVon { get { return m_XmlLattweiteFirstVon.Value; } }
    public double m_LattweiteFirstBis { get { return m_XmlLattweiteFirstBis.Value; } }
    public double m_LattweiteTraufe { get { return m_XmlLattweiteTraufe.Value; } }
    public double m_SchmalerZiegel { get { return m_XmlSchmalerZiegel.Value; } }
    public double m_Kurzerziegel { get { return m_XmlKurzerziegel.Value; } }
    public string m_KlammerName { get { return m_XmlKlammerName.Value; } }
    public double m_KlammerLast { get { return m_XmlKlammerLast.Value; } }
    /// <summary>
    /// The stored integer is cast straight to the enum, so a number without a matching member
    /// passes through unchanged; the same holds for m_ZiegelTyp.
    /// </summary>
    public T_ZiegelKlammerTyp m_ZiegelKlammerTyp { get { return ( T_ZiegelKlammerTyp ) m_XmlZiegelKlammerTyp.Value; } }
    public double m_Gewicht { get { return m_XmlGewicht.Value; } }
    public bool m_DoppeltBerechnen { get { return m_XmlDoppeltBerechnen.Value; } }
    public int m_Regeldachneigung { get { return m_XmlRegeldachneigung.Value; } }
    public T_ZiegelTyp m_ZiegelTyp { get { return ( T_ZiegelTyp ) m_XmlZiegelTyp.Value; } }

    public bool m_Pruefzeugniss_Verklammerung_1_1 { get { return m_XmlPruefzeugniss_Verklammerung_1_1.Value; } }
    public double m_Abhebewiderstand_1_1 { get { return m_XmlAbhebewiderstand_1_1.Value; } }
    public double m_CharacteristischeWiderstandBefestiger_1_1 { get { return m_XmlCharacteristischeWiderstandBefestiger_1_1.Value; } }
    public bool m_Pruefzeugniss_Verklammerung_1_2 { get { return m_XmlPruefzeugniss_Verklammerung_1_2.Value; } }
    public double m_Abhebewiderstand_1_2 { get { return m_XmlAbhebewiderstand_1_2.Value; } }
    public double m_CharacteristischeWiderstandBefestiger_1_2 { get { return m_XmlCharacteristischeWiderstandBefestiger_1_2.Value; } }
    public bool m_Pruefzeugniss_Verklammerung_1_3 { get { return m_XmlPruefzeugniss_Verklammerung_1_3.Value; } }
    public double m_Abhebewiderstand_1_3 { get { return m_XmlAbhebewiderstand_1_3.Value; } }
    public double m_CharacteristischeWiderstandBefestiger_1_3 { get { return m_XmlCharacteristischeWiderstandBefestiger_1_3.Value; } }

    public string m_ListItem
    {
      get
      {
        // Example: manufacturer A, name B, clip K and the unavailable flag set give "A B (K)
        // (nicht mehr lieferbar)". An available tile ends in a trailing space, and an empty clip
        // name still leaves "()".
        return string.Format( 
          "{0} {1} ({2}) {3}", 
          m_Hersteller, 
          m_Name, 
          m_KlammerName,
          m_NichtMehrLieferbar ? string.Format( "({0})", m_strNichtLieferbar ) : ""
        );
      }
    }


    public CWindsogSteildachZiegel( string _Name ) : base( _Name ) { }
    public CWindsogSteildachZiegel() : this( "IT" ) { }

    /// <summary>
    /// Because the search runs over m_ListItem, a term can match the manufacturer, name, clip name
    /// or the unavailable note.
    /// </summary>
    public override bool Match( string Suchbegriff )
    {
      if ( CCommon.Contains( m_ListItem, Suchbegriff ) ) return true;
      return false;
    }

    /// <summary>
    /// Registers all 34 elements identically for load and save, ignoring bSave and Version.
    /// </summary>
    protected override void UpdateComponentsForLoadOrSave( bool bSave, int Version )
    {
      AddXmlElement( m_XmlHersteller );
      AddXmlElement( m_XmlName );
      AddXmlElement( m_XmlVersionsStand );
      AddXmlElement( m_XmlPruefzeugnissNummer );
      AddXmlElement( m_XmlNichtMehrLieferbar );
      AddXmlElement( m_XmlDeckbreiteBis );
      AddXmlElement( m_XmlDeckbreiteVon );
      AddXmlElement( m_XmlDeckbreiteOGLinks );
      AddXmlElement( m_XmlDeckbreiteOGRechts );
      AddXmlElement( m_XmlDeckbreiteWALinks );
      AddXmlElement( m_XmlDeckbreiteWARechts );
      AddXmlElement( m_XmlLattweiteBis );
      AddXmlElement( m_XmlLattweiteVon );
      AddXmlElement( m_XmlLattweiteFirstVon );
      AddXmlElement( m_XmlLattweiteFirstBis );
      AddXmlElement( m_XmlLattweiteTraufe );
      AddXmlElement( m_XmlSchmalerZiegel );
      AddXmlElement( m_XmlKurzerziegel );
      AddXmlElement( m_XmlKlammerName );
      AddXmlElement( m_XmlKlammerLast );
      AddXmlElement( m_XmlZiegelKlammerTyp );
      AddXmlElement( m_XmlGewicht );
      AddXmlElement( m_XmlDoppeltBerechnen );
      AddXmlElement( m_XmlRegeldachneigung );
      AddXmlElement( m_XmlZiegelTyp );

      AddXmlElement( m_XmlPruefzeugniss_Verklammerung_1_1 );
      AddXmlElement( m_XmlAbhebewiderstand_1_1 );
      AddXmlElement( m_XmlCharacteristischeWiderstandBefestiger_1_1 );

      AddXmlElement( m_XmlPruefzeugniss_Verklammerung_1_2 );
      AddXmlElement( m_XmlAbhebewiderstand_1_2 );
      AddXmlElement( m_XmlCharacteristischeWiderstandBefestiger_1_2 );

      AddXmlElement( m_XmlPruefzeugniss_Verklammerung_1_3 );
      AddXmlElement( m_XmlAbhebewiderstand_1_3 );
      AddXmlElement( m_XmlCharacteristischeWiderstandBefestiger_1_3 );
    }

    /// <summary>
    /// Blank or whitespace-only manufacturer adds nothing to the list.
    /// </summary>
    public override void GetStrukturbaumZuordnung( List<string> Array )
    {
      if ( !string.IsNullOrWhiteSpace( m_Hersteller ) ) Array.Add( m_Hersteller );
    }

    public override int Compare( ICompareItem rhs )
    {
      // rhs must be a CWindsogSteildachZiegel, or the cast throws; the order follows m_ListItem
      // via CCompare.CompareNoCase.
      return CCompare.CompareNoCase( m_ListItem, ( ( CWindsogSteildachZiegel ) rhs ).m_ListItem );
    }

    /// <summary>
    /// Shared note appended to m_ListItem for tiles flagged as no longer available.
    /// </summary>
    private static string m_strNichtLieferbar = "nicht mehr lieferbar";

    /// <summary>
    /// Weight per square metre: the count (doubled when m_DoppeltBerechnen is set) times the single
    /// tile weight, e.g. about 28.01 × 4.5 ≈ 126.05.
    /// </summary>
    public double GetGewichtZiegel()
    {
      return GetAnzahlZiegelJeQM( true ) * m_Gewicht;
    }

    /// <summary>
    /// Multiplies the midpoints of the cover-width and batten-spacing ranges, e.g. 0.20–0.22 and
    /// 0.33–0.35 give 0.21 × 0.34 = 0.0714; with all four values at 0 the area is 0.
    /// </summary>
    public double GetZiegelFlaeche()
    {
      return
        ( ( m_DeckbreiteBis + m_DeckbreiteVon ) / 2 ) *
        ( ( m_LattweiteBis + m_LattweiteVon ) / 2 );
    }

    public double GetAnzahlZiegelJeQM( bool BeachteDoppeltBerechnen )
    {
      // 999999 is returned when the area is below 0.001, after CObject.ASSERT(false), so a missing
      // size yields a huge count instead of a division by zero.
      double AnzahlZiegelJeQM = 999999;
      double q = GetZiegelFlaeche();
      if ( q < 0.001 ) { CObject.ASSERT( false ); return AnzahlZiegelJeQM; }
      // With the 0.0714 area above, 1 / 0.0714 ≈ 14.01 tiles; doubling gives about 28.01, and the
      // value is then passed to CRunden.SicherAufrunden with 2.
      AnzahlZiegelJeQM = 1 / q;
      if ( BeachteDoppeltBerechnen && m_DoppeltBerechnen ) AnzahlZiegelJeQM *= 2;
      CRunden.SicherAufrunden( ref AnzahlZiegelJeQM, 2 );
      return AnzahlZiegelJeQM;
    }

    /// <summary>
    /// True as soon as any of the three certificate flags is set; the resistance values play no
    /// part.
    /// </summary>
    public bool HabeEinPruefzeugnis()
    {
      if ( m_Pruefzeugniss_Verklammerung_1_1 ) return true;
      if ( m_Pruefzeugniss_Verklammerung_1_2 ) return true;
      if ( m_Pruefzeugniss_Verklammerung_1_3 ) return true;
      return false;
    }

    public bool OhnePruefzeugnis()
    {
      return !HabeEinPruefzeugnis();
    }

    /// <summary>
    /// Default label: manufacturer and name, without the clip name.
    /// </summary>
    public string GetName()
    {
      return GetName( true, true, false );
    }

    /// <summary>
    /// Parts are joined with single spaces, and the clip name is bracketed only if text comes
    /// before it, so (false, false, true) returns the bare clip name. An empty manufacturer leaves
    /// no leading space before the name.
    /// </summary>
    public string GetName( bool MitHersteller, bool MitName, bool MitKlammerName )
    {
      StringBuilder b = new StringBuilder();
      if ( MitHersteller ) b.Append( m_Hersteller );
      if ( MitName )
      {
        if ( b.Length > 0 ) b.Append( " " );
        b.Append( m_Name );
      }
      if ( MitKlammerName )
      {
        bool Klammern = b.Length > 0;
        if ( Klammern ) b.Append( " (" );
        b.Append( m_KlammerName );
        if ( Klammern ) b.Append( ")" );
      }
      return b.ToString();
    }
  }
}
