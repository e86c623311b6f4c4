/*
 * A toolbar laid out as a one-row grid with three columns. The left column holds the inherited
 * shortcut stack, the middle column is an empty vertical stack for subclasses to fill, and the
 * right column holds a stack that starts with the menu button. GetMainView returns this grid
 * instead of the inherited ScrollView. Clear empties both sides but puts the menu button back.
 * Taps on the menu button are forwarded to the parent page's MenuButton_Clicked.
 */
using System;
using Xamarin.Forms;
using ObbeNex.Pages;

namespace ObbeNex.Base
{
    public class CToolbarWithMenu : CToolbar
    {
        protected Grid m_MainContainer;
        protected StackLayout m_CenterContainer;
        protected CShortcutImage m_MenuButton;
        protected StackLayout m_RightShortcutContainer;
        protected PageBaseWithProgress m_Parent;

        private bool _bHasMenuOption;
        /// <summary>
        /// Starts false, so the menu button stays hidden until this is set to true; the setter
        /// shows or hides it at once.
        /// </summary>
        public bool m_bHasMenuOption
        {
            set
            {
                _bHasMenuOption = value;
                m_MenuButton.IsVisible = _bHasMenuOption;
            }
            get
            {
                return _bHasMenuOption;
            }
        }

        public CToolbarWithMenu(PageBaseWithProgress _Parent)
        {
            m_Parent = _Parent;
            // The cast picks the CCommon overload that takes a Command. The real command is
            // assigned on the next line, and its lambda calls MenuButton_Clicked on the parent
            // page for each tap.
            m_MenuButton = CCommon.CreateShortcutImage("menu.png", (Command)null);
            m_MenuButton.Command = new Command(() => m_Parent.MenuButton_Clicked());
            m_MenuButton.IsVisible = m_bHasMenuOption;


            //Rechte Shortcuts
            m_RightShortcutContainer = new StackLayout() { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.End, BackgroundColor = MFColors.m_MenuBk };
            // The menu button is at first the only right-hand child. AddRightShortcut places items
            // after it, and AddAsFirstRightShortcut places them before it.
            m_RightShortcutContainer.Children.Add(m_MenuButton);

            m_CenterContainer = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                BackgroundColor = MFColors.m_MenuBk,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Fill
            };

            m_MainContainer = new Grid();

            m_MainContainer.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

            // The widths Auto, Star and Auto let the centre column take all the width left between
            // the two sides.
            m_MainContainer.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            m_MainContainer.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Star });
            m_MainContainer.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });

            m_MainContainer.BackgroundColor = MFColors.m_MenuBk;
            m_MainContainer.HorizontalOptions = LayoutOptions.FillAndExpand;

            m_MainContainer.Children.Add(m_ShortcutContainer, 0, 0);
            m_MainContainer.Children.Add(m_CenterContainer, 1, 0);
            m_MainContainer.Children.Add(m_RightShortcutContainer, 2, 0);

            m_ShortcutContainer.Margin = new Thickness(10, 0, 0, 0);
            m_RightShortcutContainer.Margin = new Thickness(0, 0, 10, 0);
        }

        public override View GetMainView()
        {
            return m_MainContainer;
        }

        public override void Clear()
        {
            m_ShortcutContainer.Children.Clear();
            // The right side is reset through the virtual method, so an override of
            // ClearRightShortcutContainer applies here too.
            ClearRightShortcutContainer();
        }

        public virtual void ClearRightShortcutContainer()
        {
            m_RightShortcutContainer.Children.Clear();
            // The menu button is added back after clearing so it survives Clear; overrides should
            // keep this step.
            m_RightShortcutContainer.Children.Add(m_MenuButton);
        }

        public virtual void AddRightShortcut(View vw)
        {
            m_RightShortcutContainer.Children.Add(vw);
        }

        public virtual void AddAsFirstRightShortcut(View vw)
        {
            // Index 0 places the view before the menu button and before earlier inserts. Inserting
            // A and then B gives B, A, menu.
            m_RightShortcutContainer.Children.Insert(0, vw);
        }

        public LabelButton AddRightShortcutTextButton(String Text)
        {
            // Right-side text buttons are created with no command, so the caller must attach
            // behaviour to the returned LabelButton.
            var ctrl = CreateShortcutTextButton(Text, null);
            AddRightShortcut(ctrl);
            return ctrl;
        }

        public LabelButton AddAsFirstRightShortcutTextButton(String Text)
        {
            var ctrl = CreateShortcutTextButton(Text, null);
            AddAsFirstRightShortcut(ctrl);
            return ctrl;
        }

        public CShortcutImage AddRightShortcutImageButton(String ImgRes, Action cmd = null)
        {
            var ctrl = CreateShortcutImageButton(ImgRes, cmd);
            AddRightShortcut(ctrl);
            return ctrl;
        }

        public CShortcutImage AddAsFirstRightShortcutImageButton(String ImgRes, Action cmd = null)
        {
            var ctrl = CreateShortcutImageButton(ImgRes, cmd);
            AddAsFirstRightShortcut(ctrl);
            return ctrl;
        }

    }
}
