/*
 * Creates the row-house section variant of the Satteldach. The name becomes "Reihenhaus
 * Satteldach", and the picture id "steildach_satteldach.png" becomes
 * "steildach_reihenhaus_satteldach.png".
 */
using ObbeNex.Base;
using ObbeNex;
using FenbeVan.Assistenten;
using FenbeVan.Ausmittlung;
using FenbeVan.BasePolygon;
using SkiaSharp;

namespace FenbeVan.DachTypen
{
internal class CSteildach_Reihenhausabschnitt_Satteldach: CSteildach_Satteldach
    {
    public CSteildach_Reihenhausabschnitt_Satteldach()
        {
        m_bMitReihenhausAbschnitt=true;
        m_Name="Reihenhaus "+m_Name;
        m_PictID=m_PictID.Replace("steildach_", "steildach_reihenhaus_");
        }
    }
}
