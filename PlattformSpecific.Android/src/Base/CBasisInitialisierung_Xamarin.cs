/*
 * Runs Xamarin.Forms initialization through a private singleton. InitialisiereXamarin creates the
 * single instance only while the static field is still null, and the private constructor is where
 * Forms.Init is called with the given context and bundle.
 */
using Android.Content;
using Android.OS;
using PlattformSpecific.Android.Base;
using Xamarin.Forms;
using ObbeNex.Base;

namespace PlattformSpecific.Android.Base
{
    public class CBasisInitialisierung_Xamarin
    {
        private static CBasisInitialisierung_Xamarin m_BasisInitialisierungXamarin;

        #region Konstruktoren
        //---------------------------------------------------------------------------------------
        private CBasisInitialisierung_Xamarin(Context context, Bundle bundle) {
            Xamarin.Forms.Forms.Init(context, bundle);
        }
        #endregion

        #region StaticFunktionen
        //---------------------------------------------------------------------------------------
        /// <summary>
        /// erzeugt die statische InstanzXamarin-Variable, mit Xamarin.Forms.Forms.Init(by , bundle);
        /// Bundle darf nicht null sein !
        /// </summary>
        public static void InitialisiereXamarin(Context context, Bundle bundle = null) {
            // Once the field is set, later calls return without using the context or bundle.
            if (m_BasisInitialisierungXamarin == null) {
                // A missing bundle is replaced by an empty one, because the constructor needs a
                // non-null bundle.
                if (bundle == null)
                    bundle = new Bundle();
                m_BasisInitialisierungXamarin = new CBasisInitialisierung_Xamarin(context, bundle);
            }
        }


        #endregion


    }
}
