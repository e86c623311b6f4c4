/*
 * Start button whose label shows one entry of a string list, chosen by m_SelectedIndex.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Essentials;

using PlattformSpecific;

namespace ObbeNex.Base
{
    public class CPicker : CStartButton
    {
        public int m_SelectedIndex;
        List<string> m_Values = new List<string>();

        public event EventHandler SelectedIndexChanged;

        public CPicker(List<string> _ValuesBezeichnung) : base("")
        {
            m_Values = _ValuesBezeichnung;
            UpdateText();
        }

        protected override void OnStartAction()
        {
        }

        private void UpdateText()
        {
            // An index outside the list, including a negative one, gives an empty label. With the
            // initial index 0 and a non-empty list, the first entry is shown.
            if ((m_SelectedIndex >= 0) && (m_SelectedIndex < m_Values.Count))
            {
                m_Bezeichnung = m_Values[m_SelectedIndex];
            }
            else
            {
                m_Bezeichnung = "";
            }
        }
    }
}
