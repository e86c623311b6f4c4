/*
 * Main "Eigenschaften" tab for a graphic object: edits the name, plus colour and x/y values when
 * AddCtrlFarbe or AddXY is called, through a value grid. Edits go into local copies. Each change
 * refreshes the labels and marks the parent dialog modified, and OnUpdateData writes the copies
 * back to the object.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DocView;
using ObbeNex.Pages;
using FenbeVan.BasePolygon;
using FenbeVan.DocView;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FenbeVan.Pages
{
    public class CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_MainTab : CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_BaseTab
    {
        protected CGridValueInput m_MainGrid = new CGridValueInput();
        string m_Name = "";
        protected Color m_Foreground;
        private CValueInputHelper m_CtrlFarbe;
        /// <summary>
        /// When set, AddInput and AddXY add no rows, leaving only rows added separately, such as
        /// the colour row.
        /// </summary>
        internal bool m_bNurFarbeStil;

        public CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_MainTab(ObbeNex.Pages.CTabbedDialogBaseView _Parent, CBaseGrafikObject _Selected, CPolygonSet _PolygonSet)
            : base(_Parent, _Selected, _PolygonSet, "Eigenschaften")
        {
            m_Name = m_Selected.Name;
            m_Foreground = m_Selected._ForegroundColor;
        }

        public override bool HasData(out string Fehlermeldung)
        {
            if (string.IsNullOrEmpty(m_Name))
            {
                Fehlermeldung = "Bitte Namen eingeben.";
                return false;
            }
            Fehlermeldung = "";
            return true;
        }
        /// <summary>
        /// The colour is written back only if the colour row was created, so tabs without it leave
        /// the object's colour untouched.
        /// </summary>
        public override void OnUpdateData()
        {
            m_Selected.Name = m_Name;
            if(m_CtrlFarbe!=null)
            {
                m_Selected._ForegroundColor = m_Foreground;
            }
        }
        /// <summary>
        /// Adds nothing; the tab's content is the grid assigned to m_Content in OnFirstEnterPage.
        /// </summary>
        protected override void GetFrameContentList(List<CFrameContent> content)
        {
        }


        string GetTextName()
        {
            return m_Name;
        }
        private void OnClickedName()
        {
            // The editor callback stores the text and reports success; an empty name is rejected
            // later by HasData.
            m_Parent.ShowDialog(new ObbeNex.Base.CDialogTextEditor(m_Name, "Name", Text =>
            {
                m_Name = Text;
                OnChanged();
                return Task.FromResult(CSuccessResult.OK());
            })
            );
        }

        protected virtual void AddInput()
        {
            if (m_bNurFarbeStil) return;
            m_MainGrid.AddInput("Name", GetTextName, OnClickedName);
        }
        /// <summary>
        /// Rows are built on first entry; AddInput is virtual, so derived tabs can extend the row
        /// set before the grid becomes the page content.
        /// </summary>
        public override void OnFirstEnterPage()
        {
            base.OnFirstEnterPage();
            AddInput();
            UpdateLabel();
            m_Content = m_MainGrid;
        }
        protected virtual void UpdateLabel()
        {
            m_MainGrid.UpdateLabel();
            // Paints the colour row with the current colour and picks a contrasting text colour so
            // its "..." stays readable.
            if(m_CtrlFarbe!=null)
            {
                 m_CtrlFarbe.m_Label.BackgroundColor = m_Foreground;
                m_CtrlFarbe.m_Label.TextColor = CCommon.ContrastColor(m_Foreground);
            }
        }

        /// <summary>
        /// Labels refresh at once and again on the main thread, where OnChangedNow also marks the
        /// dialog modified.
        /// </summary>
        public void OnChanged()
        {
            UpdateLabel();
            Device.BeginInvokeOnMainThread(OnChangedNow);
        }

        protected virtual void OnChangedNow()
        {
            UpdateLabel();
            m_Parent.m_OkCancelHelper.SetModified(true);
        }

        protected string GetTextMoveVal(double Val,bool bMitEinheit=true)
        {
            // Formats with at most 3 decimals and no trailing zeros, adding the unit " m" unless
            // bMitEinheit is false.
            var ret = ObbeNex.Base.CCommon.FormatLocale_OhneNullenAmEnde(Val,3,false);
            if(bMitEinheit) ret += " m";
            return ret;
        }

        protected delegate double T_GetValFct();
        protected delegate void T_SetValFct(double v);
        protected void OnClickedMoveVal(string Title,double Val,T_SetValFct SetValFct, int AnzahlNK=3)
        {
            var Curtext = GetTextMoveVal(Val, false);
            // A zero value opens the dialog with an empty field instead of "0".
            if (Curtext == "0") Curtext = "";
            var Vorgabe = new CDialogDoubleInputDirect(Title, Curtext, "", "Wert eingeben", false);
            Vorgabe.m_AnzahlNachkommastellen = AnzahlNK;
            // Allows a sign to be entered; each confirmed value goes through SetValFct and then
            // OnChanged.
            Vorgabe.DoSupportVorzeichen();
            Vorgabe.OnNewValue += (o, e) =>
            {
                SetValFct(e);
                OnChanged();
            };
            m_Parent.ShowDialog(Vorgabe); 
        }
        /// <summary>
        /// Adds "x" and "y" rows whose texts and dialogs read the values through the getters at
        /// call time, so they show the current values.
        /// </summary>
        protected void AddXY(T_GetValFct GetValX, T_SetValFct SetValX, T_GetValFct GetValY, T_SetValFct SetValY)
        {
            if (m_bNurFarbeStil) return;
            m_MainGrid.AddInput("x",()=>
            {
                return GetTextMoveVal(GetValX());
            },()=>
            {
                OnClickedMoveVal("x", GetValX(), SetValX);
            });
            m_MainGrid.AddInput("y", () =>
            {
                return GetTextMoveVal(GetValY());
            }, () =>
            {
                OnClickedMoveVal("y", GetValY(), SetValY);
            });
        }


        protected virtual void OnNeueFarbe(Color clr)
        {
            m_Foreground = clr;
        }
        private void OnClickedFarbe()
        {
            var pr = new ObbeNex.Base.CDialogColorPicker(m_Foreground, "Farbe");
            pr.OnSelItem += (o, e) => {
                OnNeueFarbe(e);
                OnChanged();
            };
            m_Parent.ShowDialog(pr);
        }

        protected void AddCtrlFarbe()
        {
            // Keeps the row so UpdateLabel can colour it and OnUpdateData knows colour editing is
            // active.
            m_CtrlFarbe = m_MainGrid.AddInput("Farbe", () =>
            {
                return "...";
            }, OnClickedFarbe);
            m_CtrlFarbe.m_Label.HorizontalOptions = LayoutOptions.FillAndExpand;

        }
    }
}
