using System;
using System.Threading.Tasks;
using ObbeNex.Base;
using ObbeNex.Pages;
using Xamarin.Forms;

namespace ObbeNex.Controls
{
    /// <summary>
    /// Ein Tab von CTabHeaderCtrl: Kopf (Text in der Tab-Leiste oder Icon in der unteren
    /// Werkzeugleiste) und Inhalt m_Content, den Ableitungen in OnFirstEnterPage erzeugen.
    /// </summary>
    public abstract class CTabHeaderCtrlItem
    {
        public string m_Title;
        public string m_IconID;
        public View m_Content;
        public bool m_bFirstEnterPage = true;

        /// <summary>
        /// Wird beim Tippen auf den Kopf (Text oder Icon) ausgelöst; CTabHeaderCtrl wechselt dann
        /// auf diesen Tab.
        /// </summary>
        public event Action OnClick;

        protected LabelButton m_HeaderLabel;
        protected CShortcutImage m_HeaderIcon;
        protected LabelButton m_HeaderTextShortcut;
        private StackLayout m_ContentParent;

        public CTabHeaderCtrlItem(string _Title, string _IconID)
        {
            m_Title = _Title;
            m_IconID = _IconID;
        }

        protected void DoClick()
        {
            OnClick?.Invoke();
        }

        /// <summary>
        /// Der Kopf wird bei jedem Aufruf neu erzeugt, damit der Tab auch in einem neu gebauten
        /// Tab-Ctrl erscheinen kann.
        /// </summary>
        public virtual bool AddToTabCtrl(StackLayout Header)
        {
            if (Header == null)
                return false;

            m_HeaderLabel = CCommon.CreateTextLabelButton(m_Title, DoClick);
            m_HeaderLabel.HorizontalTextAlignment = TextAlignment.Center;
            m_HeaderLabel.Margin = new Thickness(5, 0, 5, 0);
            Header.Children.Add(m_HeaderLabel);
            return true;
        }

        /// <summary>
        /// Icon-Modus: der Tab erscheint als Icon (oder ohne Icon als Text) in der unteren
        /// Werkzeugleiste der Seite. Die Leiste wird bei jedem Aufbau geleert, daher neu erzeugen.
        /// </summary>
        public virtual bool AddToShortcutMenu(PageBaseWithProgress Parent)
        {
            if (Parent == null)
                return false;

            m_HeaderIcon = null;
            m_HeaderTextShortcut = null;
            if (string.IsNullOrEmpty(m_IconID))
                m_HeaderTextShortcut = Parent.AddShortcutTextButton(m_Title, DoClick);
            else
                m_HeaderIcon = Parent.AddShortcutImageButton(m_IconID, DoClick);
            return true;
        }

        public virtual void UpdateSelState(bool bSelected)
        {
            if (m_HeaderLabel != null)
            {
                m_HeaderLabel.TextColor = bSelected ? MFColors.m_MFBlau : MFColors.m_ColorForeground;
                m_HeaderLabel.FontAttributes = bSelected ? FontAttributes.Bold : FontAttributes.None;
                m_HeaderLabel.TextDecorations = bSelected ? TextDecorations.Underline : TextDecorations.None;
            }
            m_HeaderIcon?.ShowSelected(bSelected);
            if (m_HeaderTextShortcut != null)
                m_HeaderTextShortcut.TextDecorations = bSelected ? TextDecorations.Underline : TextDecorations.None;
        }

        /// <summary>
        /// Inhalt, der noch an einem anderen Layout hängt, wird gelöst, damit er neu eingefügt
        /// werden kann (eine View hat nur einen Parent).
        /// </summary>
        protected void LoeseContentVomParent(Layout<View> NeuerParent)
        {
            if (m_Content != null && m_Content.Parent is Layout<View> Alt && Alt != NeuerParent)
                Alt.Children.Remove(m_Content);
        }

        /// <summary>
        /// Vor dem Einfügen des Tab-Ctrl in einen Assistenten-Schritt: Inhalt, der inzwischen an
        /// einem fremden Layout hängt (nicht am Inhaltsbereich des Tab-Ctrl), wird gelöst.
        /// </summary>
        public virtual void PrepareAddContentToAssistent()
        {
            LoeseContentVomParent(m_ContentParent);
        }

        public virtual Task<CSuccessResult> CanLeave()
        {
            return Task.FromResult(CSuccessResult.OK());
        }

        public virtual void AddTabContent(StackLayout Main)
        {
            if (m_Content == null)
                return;
            m_ContentParent = Main;
            LoeseContentVomParent(Main);
            if (!Main.Children.Contains(m_Content))
                Main.Children.Add(m_Content);
        }

        public virtual View GetFocusViewOnAppearing()
        {
            return null;
        }

        public virtual void InitFocus()
        {
            GetFocusViewOnAppearing()?.Focus();
        }

        public virtual bool NeedsDataProcessingInBackground()
        {
            return false;
        }

        public virtual bool NeedsDataProcessingInBackground_ReEnterTab()
        {
            return false;
        }

        /// <summary>
        /// Läuft in einem Worker-Thread (siehe CTabHeaderCtrl.InitDataBk) und darf keine Views
        /// anfassen.
        /// </summary>
        public virtual void InitDataBk()
        {
        }

        /// <summary>
        /// Überschreibungen müssen base aufrufen, damit m_bFirstEnterPage zurückgesetzt wird.
        /// </summary>
        public virtual void OnFirstEnterPage()
        {
            m_bFirstEnterPage = false;
        }

        // wird aufgerufen wenn der Tab aktiviert wird
        public virtual void OnShow()
        {
        }

        public virtual void OnHide()
        {
        }

        public virtual void OnReEnter()
        {
        }

        public virtual void OnReload()
        {
        }

        public virtual void UpdateUI()
        {
        }

        public virtual bool IsVisible()
        {
            return true;
        }
    }
}
