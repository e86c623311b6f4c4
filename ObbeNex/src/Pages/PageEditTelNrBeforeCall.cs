/*
 * Lets the user correct a phone number before dialling when characters that don't belong to a
 * phone number were found. The page shows a notice, the original text and an editable field with a
 * phone keyboard. Pressing the start button checks the field through the telephone action item.
 */
using ObbeNex.Base;
using ObbeNex.DocView;
using Xamarin.Forms;

namespace ObbeNex.Pages
{
    public class PageEditTelNrBeforeCall : CBaseView
    {
        private const string MainMessage = "Es wurden " +
                                           "nicht zu einer Telefonnummer gehörende " +
                                           "Zeichen entdeckt.";

        private Entry m_Input;
        private string m_Original;

        public PageEditTelNrBeforeCall(string _TelNr, string _Original)
        {
            m_Input = CCommon.CreateEntry(_TelNr);
            m_Input.Keyboard = Keyboard.Telephone;
            m_Original = _Original;
        }

        protected override void AddContent(bool bIsHoriz, StackLayout Parent)
        {
            Parent.Children.Add(CCommon.CreateTextLabel(MainMessage));
            Parent.Children.Add(CCommon.CreateTextLabel(m_Original));
            Parent.Children.Add(new BoxView { HeightRequest = CCommon.DefaultCtrlFontSize });

            Parent.Children.Add(m_Input);

            Parent.Children.Add(new CStartButton("Anruf starten", OnAnrufStarten, null).GetMainView(null));
        }

        /// <summary>
        /// A non-null result from GetGueltigenTelNrAnfang replaces the input, shows the notice as a
        /// toast and starts no call, so the user must press again. Null runs the call action and
        /// closes the page.
        /// </summary>
        private void OnAnrufStarten()
        {
            var RealContent = new CFrameContent_ActionListItem_Tel(this, "", m_Input.Text);

            var ProposedTelNr = RealContent.GetGueltigenTelNrAnfang();

            if (ProposedTelNr != null)
            {
                m_Input.Text = ProposedTelNr;

                PlattformSpecific.NotificationImpl.CNotificator.DoShowToast(MainMessage,
                    PlattformSpecific.NotificationImpl.ToastNotificatorDuration.Short);
            }
            else
            {
                RealContent.DoAction();
                OnPageSchliessen();
            }
        }
    }
}
