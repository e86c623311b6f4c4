/*
 * Adds two pitch values, m_Neigung1 and m_Neigung2, to the inherited width and length.
 */
using DalbeBex.Types;

namespace DalbeBex.Berechnung
{
    public class CNormDachtypDialogWerteSatteldach : CNormDachtypDialogWerteBasisDialog
    {
        public double m_Neigung1;
        public double m_Neigung2;
    }
}
