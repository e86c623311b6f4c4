/*
 * Adds four pitch values, m_Neigung1 to m_Neigung4, to the inherited width and length.
 */
namespace DalbeBex.Berechnung
{
    public class CNormDachtypDialogWerteWalmdach : CNormDachtypDialogWerteBasisDialog
    {
        public double m_Neigung1;
        public double m_Neigung2;
        public double m_Neigung3;
        public double m_Neigung4;
    }
}
