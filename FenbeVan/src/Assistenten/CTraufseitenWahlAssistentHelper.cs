/*
 * One radio choice for the eave side: ToString gives m_Name as the shown text, and m_SetRadioValue
 * is the action the eave-side step invokes when this choice is checked.
 */
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using ObbeNex.Controls.RadioButton;
using FenbeVan.BasePolygon;
using FenbeVan.DachTypen;
using Xamarin.Forms;

namespace FenbeVan.Assistenten
{
    public class CTraufseitenWahlAssistentHelper
    {
        public string m_Name;
        public int m_RadioValue;

        public delegate int T_GetRadioValue();
        public delegate void T_SetRadioValue();

        public T_SetRadioValue m_SetRadioValue;

        public CTraufseitenWahlAssistentHelper(string _Name, T_SetRadioValue _SetRadioValue, int _RadioValue)
        {
            m_Name = _Name;
            m_SetRadioValue = _SetRadioValue;
            m_RadioValue = _RadioValue;
        }

        public override string ToString()
        {
            return m_Name;
        }
    }
}
