/*
 * Provides one shared help reader per help text file, created once as static fields; every file is
 * resolved under the DalbeBex.Hilfedateien namespace returned by GetResourceNamespace.
 */
using ObbeNex.Base;
using ObbeNex.DocView;
using ObbeNex.Pages;
using DalbeBex.Assistenten;
using DalbeBex.Base;
using DalbeBex.Berechnung;
using DalbeBex.Types;

namespace DalbeBex
{
    class CHilfe_DalbeBex : CDlgHelpReader
    {

        /// <summary>
        /// Each field passes only the file name, umlauts included as written, and the namespace
        /// prefix is supplied by GetResourceNamespace.
        /// </summary>
        public static CHilfe_DalbeBex Berechnungsgrundlage = new CHilfe_DalbeBex("Berechnungsgrundlage.txt");
        public static CHilfe_DalbeBex Bereichsoptimierung = new CHilfe_DalbeBex("Bereichsoptimierung.txt");
        public static CHilfe_DalbeBex Deckunterlage = new CHilfe_DalbeBex("Deckunterlage.txt");
        public static CHilfe_DalbeBex DominanteSeite = new CHilfe_DalbeBex("DominanteSeite.txt");
        public static CHilfe_DalbeBex Gebäudeöffnungen = new CHilfe_DalbeBex("Gebäudeöffnungen.txt");
        public static CHilfe_DalbeBex Geländehöhe = new CHilfe_DalbeBex("Geländehöhe.txt");
        public static CHilfe_DalbeBex Geländekategorie = new CHilfe_DalbeBex("Geländekategorie.txt");
        public static CHilfe_DalbeBex Lasteinzugsfläche = new CHilfe_DalbeBex("Lasteinzugsfläche.txt");
        public static CHilfe_DalbeBex Windzone = new CHilfe_DalbeBex("Windzone.txt");
        public CHilfe_DalbeBex(string _FileName)
                    : base(_FileName)
        {
        }

        protected override string GetResourceNamespace()
        {
            return "DalbeBex.Hilfedateien";
        }
    }
}
