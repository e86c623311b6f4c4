/*
 * Android renderer that gives the shared CMyEditor control native cursor handling. When the
 * renderer gets its element, it hands the editor two delegates bound to its own methods, so shared
 * code can read the caret from the native view's SelectionStart and move it.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using PlattformSpecific.Android.CustomRenderer;
using PlattformSpecific.Android.Base;


[assembly: ExportRenderer(typeof(ObbeNex.Base.CMyEditor), typeof(CMyEditor_CustomRenderer_Android))]
namespace PlattformSpecific.Android.CustomRenderer
{
    public class CMyEditor_CustomRenderer_Android : EditorRenderer
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="context"></param>
        public CMyEditor_CustomRenderer_Android(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            // Only the custom editor type gets the delegates; a plain Editor or a detach with a
            // null NewElement is left alone.
            if (e.NewElement is ObbeNex.Base.CMyEditor editor)
            {
                editor._GetCursorPosition = GetCursorPosition;
                editor._SetCursorPosition = SetCursorPosition;
            }
        }

        public int GetCursorPosition()
        {
            return this.Control.SelectionStart;
        }

        public void SetCursorPosition(int Position)
        {         
            try
            {
                // Start and end are equal, so the selection collapses to a caret; an out-of-range
                // position throws here and is swallowed.
                this.Control.SetSelection(Position, Position);
            }
            catch (System.Exception)
            {
            }
            // Focus is requested even when setting the position failed.
            this.Control.RequestFocus();
        }
    }
}
