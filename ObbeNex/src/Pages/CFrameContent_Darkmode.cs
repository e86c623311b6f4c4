using System.Collections.Generic;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.Controls.RadioButton;
using ObbeNex.DocView;
using Xamarin.Forms;

namespace ObbeNex.Pages
{
    /// <summary>
    /// Auswahl des Design-Modus (wie Betriebssystem / immer hell / immer dunkel). Die Wahl wird
    /// sofort gespeichert und gilt für jede Seite, die danach erscheint.
    /// </summary>
    public class CFrameContent_Darkmode : CFrameContent
    {
        private List<CBackgroundForegroundDesignModeItem> m_Liste;
        private MFRadioButtonGroup m_Radio;

        public CFrameContent_Darkmode(PageBaseWithProgress _Parent) : base(_Parent, "Design")
        {
            m_Liste = CBackgroundForegroundDesignModeItem.GetListe();
        }

        protected override View CreateContent()
        {
            m_Radio = new MFRadioButtonGroup();
            m_Radio.ItemsSource = m_Liste;
            m_Radio.SelectedIndex = m_Liste.FindIndex(Item => Item.m_Typ == CProgrammKonfigurationBase.m_BackgroundForegroundDesignMode);
            // Attached after the initial selection, so opening the tab saves nothing.
            m_Radio.CheckedChanged += OnCheckedChanged;
            return m_Radio;
        }

        private void OnCheckedChanged(object sender, int Index)
        {
            if (Index < 0 || Index >= m_Liste.Count)
                return;
            T_BackgroundForegroundDesignMode Neu = m_Liste[Index].m_Typ;
            if (Neu != CProgrammKonfigurationBase.m_BackgroundForegroundDesignMode)
            {
                // The setter saves the configuration at once.
                CProgrammKonfigurationBase.m_BackgroundForegroundDesignMode = Neu;
                COSDesignHelper.InitCurrentDesign();
            }
        }
    }
}
