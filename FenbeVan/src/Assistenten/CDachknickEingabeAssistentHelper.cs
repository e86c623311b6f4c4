/*
 * Value helpers for roof-break inputs in the "Sonstiges" group, in metres from 0.1 to 99.99. A
 * given preview replaces the default one; the eave-height variant uses this to supply its own.
 */
using FenbeVan.BasePolygon;
using Xamarin.Forms;
using FenbeVan.DachTypen;

namespace FenbeVan.Assistenten
{
    internal class CDachknickEingabeAssistentHelper : CValueEingabeAssistentHelper
    {
        public CDachknickEingabeAssistentHelper(string _Name, T_SetValue _SetValue, T_GetValue _GetValue, CPolygonSet pVorschau = null) :
            base("Sonstiges", _Name, "m", 0.1, 99.99, _SetValue, _GetValue, pVorschau == null ? CreateVorschauDachknickEingabe() : pVorschau)
        {
        }
    }

    internal class CHoeheWalmtraufeEingabeAssistentHelper : CDachknickEingabeAssistentHelper
    {
        public CHoeheWalmtraufeEingabeAssistentHelper(string _Name, T_SetValue _SetValue, T_GetValue _GetValue) :
            base(_Name, _SetValue, _GetValue, CreateVorschauHoeheWalmtraufeEingabe())
        {
        }
    }
}
