/*
 * Adds m_Attika, which the flat roof returns as extra effective height.
 */
namespace DalbeBex.Berechnung
{
    public class CNormDachtypDialogWerteFlachdach : CNormDachtypDialogWerteBasisDialog
    {
        public double m_Attika;
    }
}
