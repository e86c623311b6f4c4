/*
 * Half-hip roof flagged as a row-house section; after the base constructor runs, it prefixes the
 * name and inserts "reihenhaus_" into the picture id, giving
 * "steildach_reihenhaus_krueppelwalmdach.png".
 */
using System;
using System.Windows;
using FenbeVan.Ausmittlung;
using FenbeVan.Assistenten;
using FenbeVan.BasePolygon;
using FenbeVan.Dachtypen;

namespace FenbeVan.DachTypen
{
    /// <summary>
    /// Krüppelwalmdach mit Reihenhausabschnitt.
    /// </summary>
    class CSteildach_Reihenhausabschnitt_Krueppelwalmdach : CSteildach_Krueppelwalmdach
    {
        public CSteildach_Reihenhausabschnitt_Krueppelwalmdach()
        {
            m_bMitReihenhausAbschnitt = true;
            m_Name = "Reihenhaus " + m_Name;
            m_PictID = m_PictID.Replace("steildach_", "steildach_reihenhaus_");
        }
    }
}
