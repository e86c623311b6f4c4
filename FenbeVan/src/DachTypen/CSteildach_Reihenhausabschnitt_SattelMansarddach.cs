/*
 * Creates the row-house section variant of the Sattel-Mansarddach. The name becomes "Reihenhaus
 * Sattel-Mansarddach", and the picture id "steildach_sattel_mansarddach.png" becomes
 * "steildach_reihenhaus_sattel_mansarddach.png".
 */
using ObbeNex.Base;
using ObbeNex;
using FenbeVan.Assistenten;
using FenbeVan.Ausmittlung;
using FenbeVan.BasePolygon;
using SkiaSharp;

namespace FenbeVan.DachTypen
{
internal class CSteildach_Reihenhausabschnitt_SattelMansarddach: CSteildach_SattelMansarddach
    {
    public CSteildach_Reihenhausabschnitt_SattelMansarddach()
        {
        m_bMitReihenhausAbschnitt=true;
        m_Name="Reihenhaus "+m_Name;
        m_PictID=m_PictID.Replace("steildach_", "steildach_reihenhaus_");
        }
    }
}
