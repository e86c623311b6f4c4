using ObbeNex.Base;
using Xamarin.Forms;

namespace ObbeNex.Pages
{
    /// <summary>
    /// Nimmt die Start-Views (Texte und Start-Buttons) einer PageWithStartButtons auf.
    /// </summary>
    public abstract class PageWithStartButtonsHelper
    {
        /// <summary>
        /// Both follow the display size setting, e.g. 10 and 20 at 100 %.
        /// </summary>
        public static int DefaultFramePadding
        {
            get { return CProgrammKonfigurationBase.GetAnzeigeGroesse(10); }
        }

        public static int DefaultButtonFontSize
        {
            get { return CProgrammKonfigurationBase.GetAnzeigeGroesse(20); }
        }

        public abstract void AddToStartViews(View vw);
        public abstract View GetLastStartViews();
    }
}
