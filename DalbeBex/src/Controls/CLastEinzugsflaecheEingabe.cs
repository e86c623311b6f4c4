/*
 * Radio-button dialog for the load catchment area, combined with a numeric field for a manual
 * area. The constructor stacks the radio buttons above the numeric field, and CreateContent
 * returns that stack. UpdateControls shows the numeric field only while Manuell is selected. DDX
 * checks the selection and, for Manuell, the entered area.
 */
using ObbeNex;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.Pages;
using DalbeBex.Base;
using DalbeBex.Types;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DalbeBex.Controls
{
    public class CLastEinzugsflaecheEingabe : CDialogFrame_Radiobuttons<T_WindsogSteildachLastEinzugsflaeche, CLastEinzugsflaecheItem>
    {
        StackLayout Main;

        /// <summary>
        /// Created in the constructor before Main, because Main embeds its view.
        /// </summary>
        CDialogFrame_EingabeDouble m_ManuelleLasteinzugsflaecheEingabe;

        public CLastEinzugsflaecheEingabe(PageBaseWithProgress _MainParent)
            : base(T_WindsogSteildachLastEinzugsflaeche.EinQuadratmeter, "Lasteinzugsfläche")
        {
            m_ManuelleLasteinzugsflaecheEingabe = new CDialogFrame_EingabeDouble(_MainParent, "Fläche", "m²", "feste Lasteinzugsfläche", 2);

            Main = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    m_Radio,
                    m_ManuelleLasteinzugsflaecheEingabe.GetMainView()
                }
            };
        }

        protected override List<CLastEinzugsflaecheItem> GetData()
        {
            return CLastEinzugsflaecheItem.GetListe();
        }

        protected override T_WindsogSteildachLastEinzugsflaeche GetType(CLastEinzugsflaecheItem Item)
        {
            return Item.m_Typ;
        }

        protected override bool IsEqual(T_WindsogSteildachLastEinzugsflaeche e1, T_WindsogSteildachLastEinzugsflaeche e2)
        {
            return e1 == e2;
        }

        /// <summary>
        /// Forwards to the numeric entry. The getter returns 0 if the entry is null. The setter
        /// stores the value and then calls UpdateEntryText so the field shows it.
        /// </summary>
        public double m_ManuelleLasteinzugsflaeche
        {
            get
            {
                if (m_ManuelleLasteinzugsflaecheEingabe != null)
                {
                    return m_ManuelleLasteinzugsflaecheEingabe.m_Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (m_ManuelleLasteinzugsflaecheEingabe != null)
                {
                    m_ManuelleLasteinzugsflaecheEingabe.m_Value = value;
                    m_ManuelleLasteinzugsflaecheEingabe.UpdateEntryText();
                }
            }
        }

        protected override View CreateContent()
        {
            return Main;
        }

        bool HabeManuelleEingabe()
        {
            return m_Typ == T_WindsogSteildachLastEinzugsflaeche.Manuell;
        }

        /// <summary>
        /// Hides the manual area field unless Manuell is selected.
        /// </summary>
        protected override void UpdateControls()
        {
            m_ManuelleLasteinzugsflaecheEingabe.IsVisible = HabeManuelleEingabe();
        }

        /// <summary>
        /// Rejects any selection whose integer value lies outside 1 to 3. When Manuell is selected,
        /// it passes the manual area to CCommon.DDX_Double with 1.01 and 10.0 and returns that
        /// result unchanged if it fails. In every other case it returns OK with null.
        /// </summary>
        public CSuccessResult DDX()
        {
            int Typ = (int)m_Typ;
            if (Typ < 1 || Typ > 3)
            {
                return CSuccessResult.Fehler("Bitte wählen Sie die Lasteinzugsfläche");
            }

            if (HabeManuelleEingabe() == true)
            {
                CSuccessResult Result;

                Result = CCommon.DDX_Double(m_ManuelleLasteinzugsflaeche, 1.01, 10.0, "");
                if (CSuccessResult.Success(Result) == false)
                {
                    return Result;
                }
            }
            return CSuccessResult.OK(null);
        }
    }
}
