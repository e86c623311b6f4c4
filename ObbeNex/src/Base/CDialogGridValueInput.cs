/*
 * Dialog that hosts a CGridValueInput list of labelled values and opens a numeric keypad dialog
 * for editing one of them. OnClickedMoveVal formats the current number and shows a
 * CDialogDoubleInputDirect with three decimals and a sign toggle. When a new value arrives, it is
 * written back through the caller's setter and the grid labels are refreshed. Cancel and OK run
 * the optional caller actions and always let the dialog close.
 */
using System;
using Xamarin.Forms;
using ObbeNex.Pages;
using System.Threading.Tasks;
using ObbeNex.Controls;
using Xamarin.Forms.PlatformConfiguration;
using ObbeNex.ValueConverter;
using ObbeNex.Base;

namespace ObbeNex.Base
{
    public class CDialogGridValueInput : CDialogBaseCtrl
    {
        public delegate void T_SetValFct(double NewVal);
        PageBaseWithProgress m_MainParent;
        protected CGridValueInput m_MainGrid = new CGridValueInput();
        public Action m_OnCancelAction, m_OnOKAction;

        public CDialogGridValueInput(PageBaseWithProgress _MainParent, string _Title, bool bEmbedInScrollView = true) : base(_Title, bEmbedInScrollView)
        {
            m_MainParent = _MainParent;
            m_MainGrid = new CGridValueInput();
            Add(m_MainGrid);
        }
        public CValueInputHelper AddInput(string _TitleLabel, T_GridValueInput_GetTextFct GetTextFct, T_StartAction OnClickedFct, T_GridValueInput_ShowInputFct _ShowInputFct = null, View OtherMainContent = null)
        {
            return m_MainGrid.AddInput(_TitleLabel, GetTextFct, OnClickedFct, _ShowInputFct, OtherMainContent);
        }
        /// <summary>
        /// Formats Val with 3 decimals via CCommon.FormatLocale_OhneNullenAmEnde and appends
        /// Einheit, which defaults to " m".
        /// </summary>
        public string GetTextMoveVal(double Val, string Einheit = " m")
        {
            return CCommon.FormatLocale_OhneNullenAmEnde(Val, 3) + Einheit;
        }
        public void OnClickedMoveVal(string Title, double Val, T_SetValFct SetValFct)
        {
            string StrVal = GetTextMoveVal(Val, "");
            // A zero value opens the keypad empty instead of pre-filled with "0".
            if (StrVal == "0") 
                StrVal = "";
            CDialogDoubleInputDirect CtrlDlg = new CDialogDoubleInputDirect(Title, StrVal, "");
            CtrlDlg. m_AnzahlNachkommastellen = 3;
            CtrlDlg.DoSupportVorzeichen();
            CtrlDlg.OnNewValue += (object o, double e) =>
              {
                  // The setter runs first and the label refresh second, so the grid shows the
                  // value just stored.
                  SetValFct.Invoke(e);
                  OnChanged();
              };
            m_MainParent.ShowDialog(CtrlDlg);
        }
        protected void OnChanged()
        {
            m_MainGrid.UpdateLabel();
        }

        public override Task<CSuccessResult> CanCancelDialog()
        {
            m_OnCancelAction?.Invoke();
            return Task.FromResult(CSuccessResult.OK());
        }
        public override Task<CSuccessResult> CanCloseDialogWithOK()
        {
            m_OnOKAction?.Invoke();
            return Task.FromResult(CSuccessResult.OK());
        }
    }
}
