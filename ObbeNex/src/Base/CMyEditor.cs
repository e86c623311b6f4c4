/*
 * Editor that can delay setting its text until after it has been laid out, plus a wrapper,
 * CMyEditorMantel, that owns one such editor and exposes its text, focus and change events. Text
 * passed to SetTextLater is written by a one-shot 250 ms timer, which starts on the first size
 * allocation after the call. PrepareForAddContent instead removes the existing text and puts it
 * back after 250 ms, together with focus. Cursor access goes through delegates attached from
 * outside; without them, reading gives -1 and setting does nothing.
 */
using Xamarin.Forms;
using System;

namespace ObbeNex.Base
{
    public class CMyEditor : Editor
    {
        public delegate int T_GetCursorPosition();
        public delegate void T_SetCursorPosition(int Position);
        public bool m_bHideKeyboardWhenFocused;
        string m_Text_FromSetLater;
        public T_GetCursorPosition _GetCursorPosition;
        public T_SetCursorPosition _SetCursorPosition;

        public bool m_bSetCursorToBeginWhenFocused = true;
        /// <summary>
        /// Starts true so that the first layout pass applies any deferred text; SetTextLater sets
        /// it true again.
        /// </summary>
        bool bFirstCallToOnSizeAllocated = true;

        /// <summary>
        /// Instances can only be made through CreateObject.
        /// </summary>
        private CMyEditor()
        {
            FontSize = (double)CCommon.DefaultCtrlFontSize;
            VerticalOptions = LayoutOptions.FillAndExpand;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            AutoSize = EditorAutoSizeOption.Disabled;
        }

        public static CMyEditor CreateObject()
        {
            return new CMyEditor();
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            return base.OnMeasure(widthConstraint, heightConstraint);
        }

        public void SetTextLater(string Text)
        {
            m_Text_FromSetLater = Text;
            // Re-arming the flag makes the next OnSizeAllocated apply this text, even if the
            // editor was already laid out before.
            bFirstCallToOnSizeAllocated = true;
        }

        public void PrepareForAddContent()
        {
            CObject.TraceDebug("PrepareForAddContent");
            // Acts only when no deferred text is pending (null or empty), so it does not compete
            // with the timer started in OnSizeAllocated.
            if ((string.IsNullOrEmpty(m_Text_FromSetLater)))
            {
                if(!string.IsNullOrEmpty(Text))
                {
                    string tempText = Text;
                    Text = "";
                    Device.StartTimer(TimeSpan.FromMilliseconds(250), () =>
                    {
                        Text = tempText;
                        Focus();
                        if (m_bSetCursorToBeginWhenFocused)
                        {
                            SetCursorPosition(0);
                        }
                        // Returning false makes Device.StartTimer run the callback only once.
                        return false;
                    });
                }
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            CObject.TraceDebug("OnSizeAllocated");
            base.OnSizeAllocated(width, height);
            if (bFirstCallToOnSizeAllocated)
            {
                bFirstCallToOnSizeAllocated = false;
                // Null means nothing is pending; an empty string still counts and clears the text
                // when it is applied.
                if ((m_Text_FromSetLater != null))
                {
                    Device.StartTimer(TimeSpan.FromMilliseconds(250), () =>
                    {
                        this.Text = m_Text_FromSetLater;
                        // Cleared so that later checks, such as the one in PrepareForAddContent,
                        // see no pending text.
                        m_Text_FromSetLater = null;

                        if (m_bSetCursorToBeginWhenFocused)
                        {
                            SetCursorPosition(0);
                        }
                        return false;
                    });
                }
            }
        }

        public int GetCursorPosition()
        {
            if ((_GetCursorPosition != null))
            {
                return _GetCursorPosition();
            }
            return -1;
        }
        public void SetCursorPosition(int Position)
        {
            if ((_SetCursorPosition != null))
            {
                _SetCursorPosition(Position);
            }
        }
    }

    public class CMyEditorMantel
    {
        /// <summary>
        /// One editor is created per wrapper, and GetView hands out that same instance to be added
        /// to a layout.
        /// </summary>
        CMyEditor m_Editor = CMyEditor.CreateObject();

        public CMyEditor GetView()
        {
            return m_Editor;
        }

        public void SetTextLater(string Text)
        {
            m_Editor.SetTextLater(Text);
        }

        public void PrepareForAddContent()
        {
            m_Editor.PrepareForAddContent();
        }

        public string GetText()
        {
            return m_Editor.Text;
        }

        public void SetCursorToBeginWhenFocused(bool bValue)
        {
            m_Editor.m_bSetCursorToBeginWhenFocused = bValue;
        }

        public void AddTextChanged(EventHandler<TextChangedEventArgs> handler)
        {
            m_Editor.TextChanged += handler;
        }

        public bool Focus()
        {
            return m_Editor.Focus();
        }
    }
}
