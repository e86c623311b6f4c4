/*
 * Creates the row-house section variant of the two-slope Satteldach. The name becomes "Reihenhaus
 * Satteldach 2 DN", and the picture id gains "reihenhaus_" after its "steildach_" prefix.
 */
using ObbeNex.Base;
using ObbeNex;
using FenbeVan.Assistenten;
using FenbeVan.Ausmittlung;
using FenbeVan.BasePolygon;
using SkiaSharp;

namespace FenbeVan.DachTypen
{
internal class CSteildach_Reihenhausabschnitt_Satteldach_2DN: CSteildach_Satteldach_2DN
    {
    public CSteildach_Reihenhausabschnitt_Satteldach_2DN()
        {
        m_bMitReihenhausAbschnitt=true;
        m_Name="Reihenhaus "+m_Name;
        m_PictID=m_PictID.Replace("steildach_", "steildach_reihenhaus_");
        }
    }
}
