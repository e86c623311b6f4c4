using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ObbeNex.Base;
using ObbeNex.Pages;
using WebServerBase.Assistenten;
using WebServerBase.Datenaktualisierung;
using WebServerBase.Zugangsdaten;

namespace VelviRex.Droid
{
    /// <summary>
    /// Menü "Aktualisieren": öffnet die Seite der Datenaktualisierung mit den Aufgaben der App und endet, wenn sie
    /// geschlossen wurde (eine Dokumentansicht lädt ihr Dokument danach neu), und speichert den Datenstand.
    /// </summary>
    public class CAktualisierungDirect : IAktualisierungDirect
    {
        public async Task Starten(PageBaseWithProgress Parent, bool _bResetAll, bool _bIgnoreMeteredOderAusgeschaltet)
        {
            var Page = new CAssistentMainPage_Aktualisierung(p => new CAssistentSchritt_Datenaktualisierung_VelviRex(p), _bResetAll, _bIgnoreMeteredOderAusgeschaltet);
            var Geschlossen = new TaskCompletionSource<bool>();
            Page.CloseNowCompletedHandler += (s, e) => Geschlossen.TrySetResult(true);
            await Parent.StartNewPage(Page);
            // Nicht geöffnet (CanOpenPage) oder schon wieder geschlossen: nichts abzuwarten.
            if (Parent.Navigation.NavigationStack.Contains(Page))
                await Geschlossen.Task;
            // Der Datenstand, den die Aufgaben gemeldet haben, überdauert einen Neustart.
            await CInfoUeberDatenstandBase.SaveModifiedAsync(CInfoUeberDatenstand.Current);
        }

        /// <summary>
        /// Nur mit eingerichtetem WebServer (Zugangsdaten-Assistent).
        /// </summary>
        public bool KannAktualisieren()
        {
            return CZugangsdaten.IstVerbindungsTypWebServer;
        }

        /// <summary>
        /// Alle Aufgaben der App laufen in jedem Netz (CDatenaktualisierungNetworkProperty.Always): keine wartet
        /// auf ein kostenfreies Netz, keine ist ausgeschaltet.
        /// </summary>
        public void GetCount(out int CountGesamt, out int CountMetered, out int CountgenerellAusgeschaltet)
        {
            var Array = new List<CDatenaktualisierungBase>();
            CAssistentSchritt_Datenaktualisierung_VelviRex.ErzeugeAktualisierungen(null, Array);
            CountGesamt = Array.Count;
            CountMetered = 0;
            CountgenerellAusgeschaltet = 0;
        }
    }
}
