/*
 * Contract for an update run started from a progress page, with two option flags, a readiness
 * check, and three counts returned through out parameters.
 */
using ObbeNex.Pages;
using System.Threading.Tasks;
using Xamarin.Forms;
using ObbeNex.Base;

namespace ObbeNex.Base
{
    public interface IAktualisierungDirect
    {
        Task Starten(PageBaseWithProgress Parent, bool _bResetAll, bool _bIgnoreMeteredOderAusgeschaltet);

        bool KannAktualisieren();

        void GetCount(out int CountGesamt, out int CountMetered, out int CountgenerellAusgeschaltet);
    }
}
