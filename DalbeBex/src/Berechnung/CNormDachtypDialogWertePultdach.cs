/*
 * Adds one pitch value and a T_PultdachOrtgangOption to the inherited width and length.
 */
using DalbeBex.Types;

namespace DalbeBex.Berechnung
{
    public class CNormDachtypDialogWertePultdach : CNormDachtypDialogWerteBasisDialog
    {
        public double m_Neigung;
        public T_PultdachOrtgangOption m_OrtgangOption;
    }
}
