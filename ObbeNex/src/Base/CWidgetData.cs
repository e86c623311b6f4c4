/*
 * A plain data holder for one line of widget content: its text, a reference string, a bold flag
 * and an icon ID, which is 0 when the caller gives none.
 */
using System;
using Acr.IO;
using Xamarin.Essentials;
using Xamarin.Forms;
using ObbeNex.Pages;

namespace ObbeNex.Base
{
    public class CWidgetData
    {
        public String Textzeile { get; set; }
        public String ItemRefData { get; set; }
        public bool bBold { get; set; }
        public int m_IconID { get; set; }

        public CWidgetData(String _Textzeile, String _ItemRefData, bool _bBold, int _IconID = 0)
        {
            Textzeile = _Textzeile;
            ItemRefData = _ItemRefData;
            bBold = _bBold;
            m_IconID = _IconID;
        }
    }
}
