/*
 * Holds one fastener master-data record whose values live in XML value elements with short tags
 * and are read through getter properties. The stored integer schema code is turned into the schema
 * enum and from there into display text. Match searches the three text fields, and
 * UpdateComponentsForLoadOrSave registers every element with the base for loading and saving.
 */
using System;

using ObbeNex.XMLHelper;
using ObbeNex.Base;

namespace DalbeBex.Stammdaten
{
  public class CWindsogSteildachEinzelnerBefestigerItem : XmlElementComplexData, IMatchSuchbegriff
  {
    /// <summary>
    /// Each element is built with its tag and, for numbers, a further argument; the public
    /// properties below only read these elements' Value and offer no setters.
    /// </summary>
    private XmlElementDataValueString m_XmlArtNrSchraube = new XmlElementDataValueString( "AS" );
    private XmlElementDataValueString m_XmlArtNrTeller = new XmlElementDataValueString( "AT" );
    private XmlElementDataValueString m_XmlBefTyp = new XmlElementDataValueString( "BT" );
    private XmlElementDataValueInteger m_XmlSchema = new XmlElementDataValueInteger( "S", 0 );
    private XmlElementDataValueDouble m_XmlLast = new XmlElementDataValueDouble( "L", -1, 0 );
    private XmlElementDataValueInteger m_XmlMindestBefInNaht = new XmlElementDataValueInteger( "MN", 0 );
    private XmlElementDataValueInteger m_XmlMindestBefLinear = new XmlElementDataValueInteger( "ML", 0 );
    private XmlElementDataValueInteger m_XmlMindestLinenAbstand = new XmlElementDataValueInteger( "MA", 0 );
    private XmlElementDataValueInteger m_XmlMindestBefFeld = new XmlElementDataValueInteger( "MB", 0 );
    private XmlElementDataValueInteger m_XmlMindestFeldLinenAbstand = new XmlElementDataValueInteger( "MF", 0 );

    public string m_ArtNrSchraube { get { return m_XmlArtNrSchraube.Value; } }
    public string m_ArtNrTeller { get { return m_XmlArtNrTeller.Value; } }
    public string m_BefTyp { get { return m_XmlBefTyp.Value; } }
    public Types.T_WindsogSteildachBefestigungsSchema m_Schema {
      get {
        // Stored codes 0, 1 and 2 map to Naht, Linie and Feld; any other value, e.g. 3 or -1,
        // yields Unbekannt rather than an exception.
        switch ( m_XmlSchema.Value )
        {
          case 0: return Types.T_WindsogSteildachBefestigungsSchema.Naht;
          case 1: return Types.T_WindsogSteildachBefestigungsSchema.Linie;
          case 2: return Types.T_WindsogSteildachBefestigungsSchema.Feld;
        }
        return Types.T_WindsogSteildachBefestigungsSchema.Unbekannt;
      }
    }
    public double m_Last { get { return m_XmlLast.Value; } }
    public int m_MindestBefInNaht { get { return m_XmlMindestBefInNaht.Value; } }
    public int m_MindestBefLinear { get { return m_XmlMindestBefLinear.Value; } }
    public int m_MindestLinenAbstand { get { return m_XmlMindestLinenAbstand.Value; } }
    public int m_MindestBefFeld { get { return m_XmlMindestBefFeld.Value; } }
    public int m_MindestFeldLinenAbstand { get { return m_XmlMindestFeldLinenAbstand.Value; } }

    public CWindsogSteildachEinzelnerBefestigerItem() : base( "BBIT" )
    {
    }

    /// <summary>
    /// True when CCommon.Contains finds the term in the screw article number, the washer article
    /// number or the fastener type, checked in that order; the numeric fields are not searched.
    /// </summary>
    public bool Match( string Suchbegriff )
    {
      if ( CCommon.Contains( m_ArtNrSchraube, Suchbegriff ) ) return true;
      if ( CCommon.Contains( m_ArtNrTeller, Suchbegriff ) ) return true;
      if ( CCommon.Contains( m_BefTyp, Suchbegriff ) ) return true;
      return false;
    }

    public string GetBefSchemaAlsText()
    {
      return GetBefSchemaAlsText( m_Schema );
    }

    /// <summary>
    /// Static so that callers holding only a schema value can get the label; Unbekannt and any
    /// value without a case fall through to "&lt;Unbekannt&gt;".
    /// </summary>
    public static string GetBefSchemaAlsText( Types.T_WindsogSteildachBefestigungsSchema Schema )
    {
      switch ( Schema )
      {
        case Types.T_WindsogSteildachBefestigungsSchema.Naht: return "Nahtbefestigung";
        case Types.T_WindsogSteildachBefestigungsSchema.Linie: return "Linien-/Linearbefestigung";
        case Types.T_WindsogSteildachBefestigungsSchema.Feld: return "Feldbefestigung";
      }
      return "<Unbekannt>";
    }


    /// <summary>
    /// Registers all ten elements the same way whether loading or saving, ignoring bSave and
    /// Version; a new field needs its own AddXmlElement call here to be handed to the base.
    /// </summary>
    protected override void UpdateComponentsForLoadOrSave( bool bSave, int Version )
    {
      AddXmlElement( m_XmlArtNrSchraube );
      AddXmlElement( m_XmlArtNrTeller );
      AddXmlElement( m_XmlBefTyp );
      AddXmlElement( m_XmlSchema );
      AddXmlElement( m_XmlLast );
      AddXmlElement( m_XmlMindestBefInNaht );
      AddXmlElement( m_XmlMindestBefLinear );
      AddXmlElement( m_XmlMindestLinenAbstand );
      AddXmlElement( m_XmlMindestBefFeld );
      AddXmlElement( m_XmlMindestFeldLinenAbstand );
    }
  }
}
