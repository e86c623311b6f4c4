/*
 * Keeps the server's list of other files as one newline-joined string in the app properties under
 * "SonstDat", loaded once on the first use of Current. SetDateien replaces the list and saves it
 * at once; GetDateien splits the string back into an XML value list.
 */
using System;
using System.Collections.Generic;
using ObbeNex.Data;
using ObbeNex.XMLHelper;

namespace VelviRex.Droid
{
    /// <summary>
    /// Die zuletzt vom Server geholte Liste der sonstigen Dateien, in den App-Einstellungen unter "SonstDat".
    /// </summary>
    public class CSonstigeDateienListe : CAppProperties
    {
        private CAppPropertyString m_PropDateien;

        private static Lazy<CSonstigeDateienListe> _Current = new Lazy<CSonstigeDateienListe>(CreateCurrent);

        public static CSonstigeDateienListe Current => _Current.Value;

        private static CSonstigeDateienListe CreateCurrent()
        {
            var Liste = new CSonstigeDateienListe();
            Liste.LoadNow();
            return Liste;
        }

        private CSonstigeDateienListe() : base("SonstDat")
        {
            m_PropDateien = new CAppPropertyString(this, "L", "");
        }

        public void SetDateien(List<string> Dateien)
        {
            // Example: ["a.pdf", "", "b.pdf"] is stored as "a.pdf\n\nb.pdf" and read back as two
            // names, because GetDateien drops empty entries; a name that contains a newline comes
            // back as several names.
            m_PropDateien.m_Value = string.Join("\n", Dateien);
            SaveNow();
        }

        public XmlElementValueList_String GetDateien()
        {
            var Dateien = new XmlElementValueList_String("SonstDat");
            foreach (var Datei in m_PropDateien.m_Value.Split('\n', StringSplitOptions.RemoveEmptyEntries))
                Dateien.GetList().Add(Datei);
            return Dateien;
        }
    }
}
