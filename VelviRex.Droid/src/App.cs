using ObbeNex.App;
using ObbeNex.Base;
using Xamarin.Forms;

namespace VelviRex.Droid
{
    /// <summary>
    /// Die Xamarin.Forms-Anwendung: Programmname und Version zuerst (CProgrammInformation.Get liest sie), dann das
    /// Design, dann die Startseite.
    /// </summary>
    public class App : Application
    {
        public const string PrgName = "VelviRex";
        public const string PrgVersion = "1.0";

        public App()
        {
            CProgrammInformation.Set(this, PrgName, PrgVersion);
            COSDesignHelper.InitCurrentDesign();
            MainPage = new NavigationPage(new PageStart());
        }
    }
}
