/*
 * A horizontally scrolling toolbar: a horizontal StackLayout of shortcut views placed in a
 * horizontal ScrollView, both in the menu background colour. Text and image shortcuts are built
 * through CCommon, styled here and appended to the stack in call order, so they appear left to
 * right. Subclasses override GetMainView and Clear to put the same stack into a different layout.
 * Callers should therefore place whatever GetMainView returns rather than using the public fields
 * directly.
 */
using System;
using Xamarin.Forms;
using ObbeNex.Pages;

namespace ObbeNex.Base
{
    public class CToolbar
    {
        /// <summary>
        /// The ScrollView's Content is m_ShortcutContainer; both are public and are changed by
        /// subclasses.
        /// </summary>
        public ScrollView m_ScrollView;
        public StackLayout m_ShortcutContainer;
        public CToolbar()
        {
            m_ShortcutContainer = new StackLayout() { Orientation = StackOrientation.Horizontal, BackgroundColor = MFColors.m_MenuBk };
            m_ScrollView = new ScrollView() { Orientation = ScrollOrientation.Horizontal, BackgroundColor = MFColors.m_MenuBk, HorizontalOptions = LayoutOptions.FillAndExpand, Content = m_ShortcutContainer };
        }

        public virtual View GetMainView()
        {
            return m_ScrollView;
        }

        public virtual void Clear()
        {
            m_ShortcutContainer.Children.Clear();
        }
     
        /// <summary>
        /// Counts every child, hidden ones included; GetVisibleShortcutItemLength counts only
        /// children whose IsVisible is true.
        /// </summary>
        public int GetShortcutItemLength()
        {
            return m_ShortcutContainer.Children.Count;
        }

        public int GetVisibleShortcutItemLength()
        {
            int Count = 0;

            foreach (View vw in m_ShortcutContainer.Children)
            {
                if (vw.IsVisible)
                    Count++;
            }

            return Count;
        }

        public void AddShortcut(View vw)
        {
            m_ShortcutContainer.Children.Add(vw);
        }

        public LabelButton CreateShortcutTextButton(String Text, Action cmd = null)
        {
            var ctrl = CCommon.CreateTextLabelButton(Text, cmd);
            ctrl.TextColor = MFColors.m_MenuBtnText;
            // Scales the font size CCommon assigned by 1.5, so 14 becomes 21.
            ctrl.FontSize = ctrl.FontSize * 1.5;
            ctrl.FontAttributes = FontAttributes.Bold;
            ctrl.BackgroundColor = MFColors.m_MenuBk;
            return ctrl;
        }

        /// <summary>
        /// A new button is built only when Btn is null. This lets a caller keep one button in its
        /// own field and re-add it after Clear. Either way the button is appended.
        /// </summary>
        public void AddShortcutImageButton(ref CShortcutImage Btn, String _ImgRes, Action cmd = null)
        {
            if (Btn == null)
                Btn = CreateShortcutImageButton(_ImgRes, cmd);

            AddShortcut(Btn);
        }

        public void AddShortcutImageButton(ref CShortcutImage Btn, ImageSource _ImgSrc, Action cmd = null)
        {
            if (Btn == null)
                Btn = CreateShortcutImageButton(_ImgSrc, cmd);

            AddShortcut(Btn);
        }

        public CShortcutImage CreateShortcutImageButton(String _ImgRes, Action cmd = null)
        {
            var _Btn = CCommon.CreateShortcutImage(_ImgRes, cmd);

            return _Btn;
        }

        public CShortcutImage CreateShortcutImageButton(ImageSource _ImgRes, Action cmd = null)
        {
            var _Btn = CCommon.CreateShortcutImage(_ImgRes, cmd);

            return _Btn;
        }


        /// <summary>
        /// Returns the control so the caller can later change its text, visibility or command.
        /// </summary>
        public LabelButton AddShortcutTextButton(String Text, Action cmd = null)
        {
            var ctrl = CreateShortcutTextButton(Text, cmd);
            AddShortcut(ctrl);
            return ctrl;
        }

        public CShortcutImage AddShortcutImageButton(String ImgRes, Action cmd = null)
        {
            var ctrl = CreateShortcutImageButton(ImgRes, cmd);
            AddShortcut(ctrl);
            return ctrl;
        }

        public CShortcutImage AddShortcutImageButton(ImageSource ImgRes, Action cmd = null)
        {
            var ctrl = CreateShortcutImageButton(ImgRes, cmd);
            AddShortcut(ctrl);
            return ctrl;
        }

    }

}
