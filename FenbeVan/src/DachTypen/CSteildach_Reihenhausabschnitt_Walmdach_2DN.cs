/*
 * Creates the row-house section variant of the two-slope Walmdach. The name becomes "Reihenhaus
 * Walmdach 2 DN", and the picture id gains "reihenhaus_" after "steildach_".
 */
using ObbeNex.Base;
using ObbeNex;
using FenbeVan.Assistenten;
using FenbeVan.Ausmittlung;
using FenbeVan.BasePolygon;
using SkiaSharp;

namespace FenbeVan.DachTypen
{
internal class CSteildach_Reihenhausabschnitt_Walmdach_2DN: CSteildach_Walmdach_2DN
    {
    public CSteildach_Reihenhausabschnitt_Walmdach_2DN()
        {
        m_bMitReihenhausAbschnitt=true;
        m_Name="Reihenhaus "+m_Name;
        m_PictID=m_PictID.Replace("steildach_", "steildach_reihenhaus_");
        }
    }
}
