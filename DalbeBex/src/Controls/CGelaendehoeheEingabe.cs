/*
 * Integer entry dialog for terrain height above sea level in metres, titled "Geländehöhe".
 */
using ObbeNex.Controls;
using ObbeNex.Pages;
using DalbeBex.Base;
using DalbeBex.Berechnung;
using DalbeBex.Types;
using Xamarin.Forms;

namespace DalbeBex.Controls
{
    public class CGelaendehoeheEingabe : CDialogFrame_EingabeInt
    {
        public CGelaendehoeheEingabe(PageBaseWithProgress _MainParent)
            : base(_MainParent, "Höhe ü.d.M.", "m", "")
        {
            // Appended after the base constructor has created m_Lbl. It adds a second label line
            // noting that the entry applies above 800 m.
            m_Lbl.Text += "\n(falls > 800 m)";
        }

        protected override string GetTitle()
        {
            return "Geländehöhe";
        }
    }
}
