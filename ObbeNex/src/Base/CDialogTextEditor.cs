/*
 * Dialog with a multi-line editor whose text, on OK, is handed to an asynchronous callback; a
 * failed result is returned instead of OK. The editor gets focus shortly after the dialog is
 * shown.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObbeNex.Base
{
    public class CDialogTextEditor : CDialogBaseCtrl
    {

        public delegate Task<CSuccessResult> T_OnNewStringValue(string Text);

        protected Editor m_Editor;
        protected T_OnNewStringValue m_OnNewStringValue;

        public CDialogTextEditor(string _Text, string _Title, T_OnNewStringValue _OnNewStringValue) : base(_Title, false)
        {
            m_OnNewStringValue = _OnNewStringValue;
            m_Editor = CCommon.CreateEditor(_Text);
            m_ContentStackLayout.Children.Add(m_Editor);
        }
        public override async Task<CSuccessResult> CanCloseDialogWithOK()
        {
            if (m_OnNewStringValue != null)
            {
                // Awaited, so the callback can run asynchronous work before the close result is
                // known.
                CSuccessResult Res = await m_OnNewStringValue.Invoke(m_Editor.Text);
                if (!CSuccessResult.Success(Res))
                    return Res;
            }
            return CSuccessResult.OK();
        }
        public override void OnShow()
        {
            base.OnShow();
            // Focus is requested after 250 ms in a one-shot timer rather than immediately.
            Device.StartTimer(TimeSpan.FromMilliseconds(250), () => {
                m_Editor.Focus();
                return false;
            });
        }
    }
}
