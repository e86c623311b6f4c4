/*
 * Builds an action sheet as a stacked dialog: optional extra views, one menu button per choice,
 * and an optional destruction button added last. DisplayActionSheet shows it on the main thread
 * and waits on a background task for an AutoResetEvent. The event is set when a button is tapped
 * or the dialog is cancelled, and the chosen text is then returned.
 */
namespace ObbeNex.Base
{
    using ObbeNex.Pages;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Xamarin.Forms;
    public class CDisplayActionSheetReplacementDialog : CDialogBaseCtrl
    {
        PageBaseWithProgress Parent;
        string m_Cancel;
        /// <summary>
        /// Stays empty until Done stores either the tapped button text or the cancel text.
        /// </summary>
        internal string Result = "";
        internal AutoResetEvent m_Event = new AutoResetEvent(false);

        CDisplayActionSheetReplacementDialog(PageBaseWithProgress _Parent, List<View> Zusatz, string _Title, string _Cancel, params string[] _Buttons) : base(_Title, true)
        {
            Parent = _Parent;
            m_Cancel = _Cancel;
            if (Zusatz != null)
            {
                foreach( View v in Zusatz)
                {
                    Add(v);
                }
            }

            foreach( string str in _Buttons)
            {
                AddButton(str);
            }
        }

        void AddButton(string str)
        {
            // A tap closes the dialog immediately, without the fade, then records the button text
            // and releases the waiting caller.
            Add(PageBaseWithProgress.CreateMenuButton(str, () => { Parent.CloseDialog(bImmediate: true); Done(str); }));
        }

        void Done(string _Result)
        {
            Result = _Result;
            m_Event.Set();
        }

        public override Task<CSuccessResult> CanCancelDialog()
        {
            // Cancelling yields the cancel text as the result and always allows the close.
            Done(m_Cancel);
            return Task.FromResult(CSuccessResult.OK());
        }

        public override bool HasCancelButton()
        {
            // The title-bar cancel button appears only when a cancel text was given.
            return !string.IsNullOrEmpty(m_Cancel);
        }

        public override bool HasOKButton()
        {
            return false;
        }

        public static Task<string> DisplayActionSheet(PageBaseWithProgress Parent, string title, string cancel, string destruction, params string[] buttons)
        {
            List<View> Zusatz = new List<View>();
            return DisplayActionSheet(Parent, Zusatz, title, cancel, destruction, buttons);
        }

        public static async Task<string> DisplayActionSheet(PageBaseWithProgress Parent, List<View> Zusatz, string title, string cancel, string destruction, params string[] buttons)
        {
            CDisplayActionSheetReplacementDialog Dlg = new CDisplayActionSheetReplacementDialog(Parent, Zusatz, title, cancel, buttons);
            if (!string.IsNullOrEmpty(destruction))
            {
                Dlg.AddButton(destruction);
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                Parent.ShowDialog(Dlg);
            });


            // The blocking WaitOne runs on a pool thread, so the UI thread stays free to show the
            // dialog and handle the tap.
            await Task.Run(() => { Dlg.m_Event.WaitOne(); });
            return Dlg.Result;
        }
    }
}
