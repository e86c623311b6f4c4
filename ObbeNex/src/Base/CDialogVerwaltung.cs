/*
 * Manages a stack of dialog controls that are shown one at a time inside a single framed overlay
 * on a parent page. ShowDialog pushes a control. If the overlay is already visible it swaps the
 * frame content with a fade; otherwise it fills the frame and asks the parent page to show the
 * dialog area. The title bar's cancel and OK buttons first ask the top control whether it may
 * close. CloseDialog then pops it and either redisplays the next dialog on the stack or, when the
 * stack is empty, lets the parent show its data view again. Visibility is read and written through
 * the outer relative layout.
 */
namespace ObbeNex.Base
{
    using ObbeNex.Pages;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Xamarin.Forms;
    public class CDialogVerwaltung
    {
        protected RelativeLayout m_DialogParentContainer;
        StackLayout m_DialogChildContainer;
        protected StackLayout m_TitleBar;
        protected Label m_TitleLabel;
        CShortcutImage m_CancelButton, m_OKButton;
        protected Frame m_MainFrame;

        /// <summary>
        /// The top of the stack is the dialog currently displayed. Lower entries are shown again in
        /// turn as each dialog above them is closed.
        /// </summary>
        Stack<CDialogBaseCtrl> m_DialogStack = new Stack<CDialogBaseCtrl>();

        PageBaseWithProgress m_Parent;

        public CDialogVerwaltung( PageBaseWithProgress _Parent)
        {
            m_Parent = _Parent;
            m_CancelButton = CCommon.CreateShortcutImage("links.png");
            // Both commands go through the top dialog's CanCancelDialog or CanCloseDialogWithOK
            // check before anything is closed.
            m_CancelButton.Command    = new Command((object Item) => { EndDialog_Cancel(); });
            m_OKButton     = CCommon.CreateShortcutImage("ok.png");
            m_OKButton.Command = new Command((object Item) => { EndDialog_OK();     });

            m_TitleLabel   = CCommon.CreateLabel("");
            m_TitleLabel.BackgroundColor    = MFColors.m_MenuBk;
            m_TitleLabel.TextColor          = MFColors.m_MenuBtnText;
            m_TitleLabel.HorizontalOptions  = LayoutOptions.FillAndExpand;
            m_TitleLabel.HorizontalTextAlignment = TextAlignment.Center;
            m_TitleLabel.VerticalTextAlignment   = TextAlignment.Center;

            // SetContentNow adds the title bar again as the first child each time content is set,
            // so it stays above each dialog's own view.
            m_TitleBar = new StackLayout() { Orientation = StackOrientation.Horizontal, BackgroundColor = MFColors.m_MenuBk, Children = { m_CancelButton, m_TitleLabel, m_OKButton } };

            m_DialogChildContainer = new StackLayout() { Orientation = StackOrientation.Vertical, BackgroundColor = MFColors.m_ColorWindowBackground };
            m_MainFrame   = new Frame()
            {
                Content     = m_DialogChildContainer,
                BackgroundColor = MFColors.m_ColorWindowBackground,
                BorderColor = MFColors.m_MFBlau,
                HasShadow   = true,
                CornerRadius= 5,
                Margin      = new Thickness(8),
                Padding     = new Thickness(3)
            };

            m_DialogParentContainer = new RelativeLayout();
            // The frame starts a quarter of the parent width from the left, sits at the top, and
            // is three quarters wide and three quarters high. For an 800 by 600 parent that gives
            // x 200, width 600 and height 450.
            m_DialogParentContainer.Children.Add(m_MainFrame,
            /*Index=0*/Constraint.RelativeToParent((parent) => { return parent.Width/4;   }),
            /*Index=1*/Constraint.RelativeToParent((parent) => { return 0;               }),
            /*Index=2*/Constraint.RelativeToParent((parent) => { return 3*parent.Width/4;}),
            /*Index=3*/Constraint.RelativeToParent((parent) => { return 3*parent.Height/4;}));
        }

        /// <summary>
        /// Returns true at once when the overlay is hidden. Otherwise it tries to cancel the top
        /// dialog and reports success only if the stack is then empty, so a dialog that refuses to
        /// cancel blocks the page change.
        /// </summary>
        public async Task<bool> PrepareGotoDataPage() // wird vor dem Wechsel in die Dataseite aufgerufen
        {
            if (!IsVisible)
                return true; // Dialog ist noch gar nicht aktiv gewesen, kann also gewechselt werden

            if (m_DialogStack.Count > 0)
                await EndDialog_Cancel();

            return m_DialogStack.Count == 0; // kann gewechselt werden, wenn alle Dialoge ohne Änderung beendet werden konnten
        }

        public async Task CloseDialog(bool bImmediate = false)
        {
            if (m_DialogStack.Count == 0)
                return;

            // The popped control gets OnClose before the next dialog or the data view is shown.
            CDialogBaseCtrl ctrl = m_DialogStack.Pop();
            if(ctrl != null)
                ctrl.OnClose();

            if(m_DialogStack.Count == 0)// Dialog beenden
            {
                if( bImmediate)
                    m_Parent.ShowDataImmediate();
                else
                    await m_Parent.ShowData();
            }
            else                     //Dialoge im Stack in MainFrame umkopieren
            {
                // The next dialog is popped here because ShowDialog pushes it again, so the stack
                // ends one entry shorter than before the close.
                await ShowDialog(m_DialogStack.Pop());
            }
        }
        delegate  Task<CSuccessResult> T_CanCloseFct();

        /// <summary>
        /// Awaits the given check. On failure a non-blank error text is shown on the parent page; a
        /// blank one fails without a message.
        /// </summary>
        async Task<bool> CanClose(Task<CSuccessResult> CanCloseTask)
        {
            CSuccessResult  suc = await CanCloseTask;
            if(CSuccessResult.Success(suc))
                return true;

            if(!string.IsNullOrWhiteSpace(suc.Fehlermeldung))
                await CSuccessResult.ShowFehlermeldung(suc, m_Parent);

            return false;
        }

        public async Task EndDialog_Cancel()
        {
            // Peek throws on an empty stack, so this must only run while a dialog is on the stack.
            if (!await CanClose(m_DialogStack.Peek().CanCancelDialog()))
                return;

            CloseDialog();
        }

        public async void EndDialog_OK()
        {
            if (!await CanClose(m_DialogStack.Peek().CanCloseDialogWithOK()))
                return;

            CloseDialog();
        }

        public void UpdateOKCancelButtons()
        {
            // Same precondition as the end handlers: Peek needs at least one dialog on the stack.
            CDialogBaseCtrl ctrl = m_DialogStack.Peek();
            if (ctrl != null)
            {
                m_CancelButton.IsVisible = ctrl.HasCancelButton();
                m_OKButton.IsVisible = ctrl.HasOKButton();
            }
        }

        void SetContentNow(CDialogBaseCtrl dlg )
        {
            // Links the control back to this manager before its view is inserted.
            dlg.m_DialogVerwaltung = this;
            m_TitleLabel.Text = dlg.m_Title;

            m_CancelButton.IsVisible = dlg.HasCancelButton();
            m_OKButton.IsVisible     = dlg.HasOKButton();

            // Clearing first removes whatever the previous dialog put into the frame.
            m_DialogChildContainer.Children.Clear();
            m_DialogChildContainer.Children.Add(m_TitleBar);
            m_DialogChildContainer.Children.Add(dlg.GetMainView());
        }

        public async Task ShowDialog(CDialogBaseCtrl dlg)
        {
            if (m_DialogStack.Count > 0)
            {
                CDialogBaseCtrl old = m_DialogStack.Peek();
                if (old != null)
                    old.OnClose();
            }

            m_DialogStack.Push(dlg);
            // When the overlay is already visible, the frame fades out, gets the new content and
            // fades in. Otherwise the content is set before the parent reveals the dialog area.
            if (IsVisible)
            {
                await PageBaseWithProgress.FadeOut(m_MainFrame);
                SetContentNow(dlg);
                await PageBaseWithProgress.FadeIn(m_MainFrame);
            }
            else
            {
                SetContentNow(dlg);
                await m_Parent.ShowDialogCtrl();
            }
            // OnShow runs only after the dialog content is in place and shown.
            dlg.OnShow();
        }

        /// <summary>
        /// Reports and sets the visibility of the outer relative layout, which is the view the
        /// parent page shows or hides.
        /// </summary>
        public bool IsVisible
        {
            get {
                if (GetMainView() == null)
                    return false;
                return GetMainView().IsVisible; }
            set {
                if (GetMainView() != null) 
                    GetMainView().IsVisible = value; }
        }

        public View GetMainView() { return m_DialogParentContainer; }

        /// <summary>
        /// Drops all stacked dialogs without calling OnClose on any of them.
        /// </summary>
        public void ClearDialogStack() { m_DialogStack.Clear(); }
    }
}
