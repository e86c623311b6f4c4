/*
 * Creates the row-house section variant of the inherited Pultdach type. After the base constructor
 * has run, it sets the row-house flag, prefixes the name and inserts "reihenhaus_" into the
 * picture id.
 */
using ObbeNex.Base;
using ObbeNex;
using FenbeVan.Assistenten;
using FenbeVan.Ausmittlung;
using FenbeVan.BasePolygon;
using SkiaSharp;

namespace FenbeVan.DachTypen
{
internal class CSteildach_Reihenhausabschnitt_Pultdach: CSteildach_Pultdach
    {
    public CSteildach_Reihenhausabschnitt_Pultdach()
        {
        m_bMitReihenhausAbschnitt=true;
        m_Name="Reihenhaus "+m_Name;
        m_PictID=m_PictID.Replace("steildach_", "steildach_reihenhaus_");
        }
    }
}
