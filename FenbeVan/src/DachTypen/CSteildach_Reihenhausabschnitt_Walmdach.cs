/*
 * Creates the row-house section variant of the Walmdach. The name becomes "Reihenhaus Walmdach",
 * and the picture id "steildach_walmdach.png" becomes "steildach_reihenhaus_walmdach.png".
 */
using ObbeNex.Base;
using ObbeNex;
using FenbeVan.Assistenten;
using FenbeVan.Ausmittlung;
using FenbeVan.BasePolygon;
using SkiaSharp;

namespace FenbeVan.DachTypen
{
internal class CSteildach_Reihenhausabschnitt_Walmdach: CSteildach_Walmdach
    {
    public CSteildach_Reihenhausabschnitt_Walmdach()
        {
        m_bMitReihenhausAbschnitt=true;
        m_Name="Reihenhaus "+m_Name;
        m_PictID=m_PictID.Replace("steildach_", "steildach_reihenhaus_");
        }
    }
}
