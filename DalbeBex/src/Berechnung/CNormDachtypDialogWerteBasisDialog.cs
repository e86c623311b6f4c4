/*
 * Width and length shared by the dialog values of every norm roof type.
 */
namespace DalbeBex.Berechnung
{
    public class CNormDachtypDialogWerteBasisDialog
    {
        public double m_Breite;
        public double m_Laenge;
    }
}
