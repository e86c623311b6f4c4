/*
 * Named overhang inputs labelled "Überstand Ortgang", "Überstand Pultfirst" and "Überstand
 * Traufe". Each one fixes only its label and passes the edge delegate and value accessors to the
 * shared base, which supplies the range, the zero text and the preview.
 */
using FenbeVan.BasePolygon;
using Xamarin.Forms;
using ObbeNex.AssistentBase;
using static FenbeVan.BasePolygon.CPolygonSet;
using ObbeNex.Base;
using ObbeNex.Controls.RadioButton;
using FenbeVan.DachTypen;
using static FenbeVan.Assistenten.CUeberstandEingabeAssistentHelper;

namespace FenbeVan.Assistenten
{
    /// <summary>
    /// Adds nothing beyond the label, so changes to the range or the preview belong in
    /// CUeberstandEingabeAssistentHelper.
    /// </summary>
    public class CUeberstandOrtgangEingabeAssistentHelper : CUeberstandEingabeAssistentHelper
    {
        public CUeberstandOrtgangEingabeAssistentHelper(T_GetUeberstandEdges _GetUeberstandEdges, T_SetValue _SetValue, T_GetValue _GetValue) :
            base("Überstand Ortgang", _GetUeberstandEdges, _SetValue, _GetValue)
        {
        }
    }

    public class CUeberstandPultfirstEingabeAssistentHelper : CUeberstandEingabeAssistentHelper
    {
        public CUeberstandPultfirstEingabeAssistentHelper(T_GetUeberstandEdges _GetUeberstandEdges, T_SetValue _SetValue, T_GetValue _GetValue) :
            base("Überstand Pultfirst", _GetUeberstandEdges, _SetValue, _GetValue)
        {
        }
    }

    public class CUeberstandTraufeEingabeAssistentHelper : CUeberstandEingabeAssistentHelper
    {
        public CUeberstandTraufeEingabeAssistentHelper(T_GetUeberstandEdges _GetUeberstandEdges, T_SetValue _SetValue, T_GetValue _GetValue) :
            base("Überstand Traufe", _GetUeberstandEdges, _SetValue, _GetValue)
        {
        }
    }    
}
