/*
 * Describes one metal roofing strip as master data kept in XML value elements. From the strip's
 * cut width, seam loss and maximum clip spacing it derives how far apart fasteners may sit.
 * m_ListItem builds the display text that Match searches and Compare sorts by. GetBefAbstand and
 * GetBefJeQM share one spacing calculation: the first returns the capped spacing, the second the
 * rate per square metre that the cap forces.
 */
using System;
using System.Text;
using System.Collections.Generic;

using ObbeNex.XMLHelper;
using ObbeNex;
using ObbeNex.Base;

namespace DalbeBex.Stammdaten
{
  public class CWindsogSteildachMetalldeckung : CStammdatenListViewItem
  {
    private XmlElementDataValueDouble m_XmlBemLast = new XmlElementDataValueDouble( "B", -1, 0.0 );
    private XmlElementDataValueDouble m_XmlDicke = new XmlElementDataValueDouble( "D", -1, 0.0 );
    private XmlElementDataValueDouble m_XmlGewicht = new XmlElementDataValueDouble( "G", -1, 0.0 );
    private XmlElementDataValueString m_XmlMaterial = new XmlElementDataValueString( "M" );
    private XmlElementDataValueInteger m_XmlBreiteZuschnitt = new XmlElementDataValueInteger( "Z", 0 );
    private XmlElementDataValueInteger m_XmlFalzverlust = new XmlElementDataValueInteger( "V", 0 );
    private XmlElementDataValueInteger m_XmlMaxHaftAbstand = new XmlElementDataValueInteger( "A", 0 );

    public double m_BemLast { get { return m_XmlBemLast.Value; } }
    public double m_Dicke { get { return m_XmlDicke.Value; } }
    public double m_Gewicht { get { return m_XmlGewicht.Value; } }
    public string m_Material { get { return m_XmlMaterial.Value; } }
    public int m_BreiteZuschnitt { get { return m_XmlBreiteZuschnitt.Value; } }
    public int m_Falzverlust { get { return m_XmlFalzverlust.Value; } }
    public int m_MaxHaftAbstand { get { return m_XmlMaxHaftAbstand.Value; } }


    /// <summary>
    /// Example: material M, cut width 600 and seam loss 70 give M, the formatted thickness, then
    /// "600 / 530 mm"; with a seam loss of 0 the " / ..." part is left out.
    /// </summary>
    public string m_ListItem
    {
      get
      {
        StringBuilder b = new StringBuilder();
        b.Append( m_Material );
        b.Append( string.Format( " {0}", CCommon.FormatLocale( m_Dicke, 2, true ) ) );
        b.Append( string.Format( " {0}", m_BreiteZuschnitt ) );
        if ( m_Falzverlust != 0 )
          b.Append( string.Format( " / {0}", m_BreiteZuschnitt - m_Falzverlust ) );
        b.Append( " mm" );
        return b.ToString();
      }
    }

    public CWindsogSteildachMetalldeckung( string _Name ) : base( _Name ) { }
    public CWindsogSteildachMetalldeckung() : this( "IT" ) { }

    public override bool Match( string Suchbegriff )
    {
      if ( CCommon.Contains( m_ListItem, Suchbegriff ) ) return true;
      return false;
    }

    protected override void UpdateComponentsForLoadOrSave( bool bSave, int Version )
    {
      AddXmlElement( m_XmlBemLast );
      AddXmlElement( m_XmlDicke );
      AddXmlElement( m_XmlGewicht );
      AddXmlElement( m_XmlMaterial );
      AddXmlElement( m_XmlBreiteZuschnitt );
      AddXmlElement( m_XmlFalzverlust );
      AddXmlElement( m_XmlMaxHaftAbstand );
    }

    public override void GetStrukturbaumZuordnung( List<string> Array )
    {
      // Blank or whitespace-only material adds nothing to the list.
      if ( !string.IsNullOrWhiteSpace( m_Material ) ) Array.Add( m_Material );
    }

    public override int Compare( ICompareItem rhs )
    {
      // rhs must be a CWindsogSteildachMetalldeckung, or the cast throws; the order follows the
      // display text via CCompare.CompareNoCase.
      return CCompare.CompareNoCase( m_ListItem, ( ( CWindsogSteildachMetalldeckung ) rhs ).m_ListItem );
    }


    /// <summary>
    /// Spacing in mm along one strip of net width (cut width minus seam loss) and 1 m length. For
    /// example, 530 mm net and 4 per m² give 1000 / (0.53 * 4) = 471.7, truncated to 471. The
    /// result is then capped at m_MaxHaftAbstand when that is above 0.
    /// </summary>
    public int GetBefAbstand( double BefJeQM_Soll )
    {
      // Metall-Deckung, Fläche ist immer 1 Bahnenbreite * 1.0m
      double BreiteGesamt = ( double ) ( m_BreiteZuschnitt - m_Falzverlust ) / 1000;
      int BefAbstand = ( int ) ( 1000.0 / ( BreiteGesamt * BefJeQM_Soll ) );
      if ( m_MaxHaftAbstand > 0 )
        BefAbstand = Math.Min( BefAbstand, m_MaxHaftAbstand );
      return BefAbstand;
    }

    public double GetBefJeQM( double BefJeQM_Soll )
    {
      // Metall-Deckung, Fläche ist immer 1 Bahnenbreite * 1.0m
      double BreiteGesamt = ( double ) ( m_BreiteZuschnitt - m_Falzverlust ) / 1000;
      int BefAbstand = ( int ) ( 1000.0 / ( BreiteGesamt * BefJeQM_Soll ) );
      // The rate stays as requested when no cap is set or the spacing already fits it. Otherwise
      // it is raised to what the capped spacing yields: with cap 400, 0.53 m and a requested 4
      // (spacing 471), 1000 / 400 / 0.53 ≈ 4.72 before CRunden.SicherAufrunden is applied with 2.
      if ( m_MaxHaftAbstand == 0 || BefAbstand <= m_MaxHaftAbstand ) return BefJeQM_Soll;
      double BefJeQM = 1000.0 / m_MaxHaftAbstand / BreiteGesamt;
      CRunden.SicherAufrunden( ref BefJeQM, 2 );
      return BefJeQM;
    }
  }
}
