/*
 * Provides a search field: a text entry and a search icon in a horizontal row inside a rounded,
 * bordered Frame. The Frame is built on the first GetMainView call, and only then does
 * m_CtrlSuchbegriff exist, so GetMainView or IsVisible must run before GetSuchbegriff,
 * SetSuchbegriff or StarteSucheBeiBedarf. Each text change and each Completed event calls the
 * delegate passed to the constructor. RemoveTemporaryEntry and ReAddTemporaryRemovedEntry take the
 * entry out of the row and put it back in front of the icon.
 */
using ObbeNex.Base;
using Xamarin.Forms;

namespace ObbeNex.Controls
{
    public class CSuchenContainer
    {
        View m_SuchenContainer;
        CMyEntry m_CtrlSuchbegriff;
        /// <summary>
        /// Stored at construction and called from both entry handlers, so a search runs on every
        /// keystroke and again when input is completed.
        /// </summary>
        readonly T_StarteSuche StarteSuche;
        public delegate void T_StarteSuche();

        public CSuchenContainer(T_StarteSuche _StarteSuche)
        {
            StarteSuche = _StarteSuche;
        }

        /// <summary>
        /// Must assign m_CtrlSuchbegriff, because the other members use it; the temporary remove
        /// and re-add methods act only when the returned view is a StackLayout inside the Frame.
        /// </summary>
        protected virtual StackLayout CreateSuchenView()
        {
            m_CtrlSuchbegriff = CCommon.CreateEntry("");

            m_CtrlSuchbegriff.TextChanged += (o, e) =>
            {
                StarteSuche();
            };

            m_CtrlSuchbegriff.Completed += (o, e) =>
            {
                StarteSuche();
            };

            // Used as an icon only; no tap handler is attached here. Its size matches the default
            // control font size so it lines up with the entry text.
            CShortcutImage Btn = CCommon.CreateShortcutImage("suchen_2.png");
            Btn.HeightRequest = CCommon.DefaultCtrlFontSize;
            Btn.WidthRequest = CCommon.DefaultCtrlFontSize;
            Btn.BackgroundColor = Color.Transparent;

            StackLayout Result = new StackLayout { Orientation = StackOrientation.Horizontal};
            Result.Children.Add(m_CtrlSuchbegriff);
            Result.Children.Add(Btn);

            return Result;
        }

        /// <summary>
        /// Both getter and setter go through GetMainView, so reading IsVisible also builds the
        /// view.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return GetMainView().IsVisible;
            }
            set
            {
                GetMainView().IsVisible = value;
                if (value)
                {
                    m_CtrlSuchbegriff.TextColor = MFColors.m_ColorForeground;
                    m_CtrlSuchbegriff.BackgroundColor = MFColors.m_ColorWindowBackground;
                }
            }
        }

        /// <summary>
        /// Returns the text without surrounding spaces, e.g. "  abc " gives "abc".
        /// </summary>
        public string GetSuchbegriff()
        {
            return m_CtrlSuchbegriff.Text.Trim();
        }

        /// <summary>
        /// When the new value differs from the current text, the entry raises TextChanged, which
        /// starts a search.
        /// </summary>
        public void SetSuchbegriff(string str)
        {
            m_CtrlSuchbegriff.Text = str;
        }

        /// <summary>
        /// Built once and cached; every later call returns the same Frame.
        /// </summary>
        public View GetMainView()
        {
            if (m_SuchenContainer == null)
            {
                m_SuchenContainer = new Frame
                {
                    BorderColor = MFColors.m_MFBlau,
                    BackgroundColor = Color.Transparent,
                    HasShadow = true,
                    CornerRadius = 5,
                    Margin = 0,
                    Padding = 3,
                    Content = CreateSuchenView(),
                };
            }
            return m_SuchenContainer;
        }

        /// <summary>
        /// Does nothing before GetMainView, since m_SuchenContainer is still null then.
        /// </summary>
        public void RemoveTemporaryEntry()
        {
            if (m_SuchenContainer is Frame && (m_SuchenContainer as Frame).Content is StackLayout)
            {
                StackLayout Cont = (m_SuchenContainer as Frame).Content as StackLayout;
                if (Cont.Children.Contains(m_CtrlSuchbegriff))
                {
                    Cont.Children.Remove(m_CtrlSuchbegriff);
                }
            }
        }

        public void ReAddTemporaryRemovedEntry()
        {
            if (m_SuchenContainer is Frame && (m_SuchenContainer as Frame).Content is StackLayout)
            {
                StackLayout Cont = (m_SuchenContainer as Frame).Content as StackLayout;
                if (!Cont.Children.Contains(m_CtrlSuchbegriff))
                {
                    // Index 0 puts the entry back in front of the icon, where CreateSuchenView
                    // placed it.
                    Cont.Children.Insert(0, m_CtrlSuchbegriff);
                }
            }
        }

        /// <summary>
        /// Checks the untrimmed text, so a term of only spaces still starts a search even though
        /// GetSuchbegriff would return "".
        /// </summary>
        public void StarteSucheBeiBedarf()
        {
            if (!string.IsNullOrEmpty(m_CtrlSuchbegriff.Text))
            {
                StarteSuche?.Invoke();
            }
        }
    }
}
