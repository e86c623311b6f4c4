/*
 * Collects a main server URL, an optional alternative URL, and an optional certificate fingerprint
 * for each, as one step of a wizard. The nested URL frame checks the URL scheme per platform. It
 * also calls back into the owning step whenever an edit changes the https classification of its
 * text. That callback runs UpdateControls, which shows or hides the fingerprint frames. CanLeave
 * then checks the frames in a fixed order via DDX and returns the first failure; it checks only
 * the fingerprint frames that are currently visible.
 */
using ObbeNex;
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.Download;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using WebServerBase.Zugangsdaten;


namespace WebServerBase.Assistenten
{
    //###################################################

    public class CAssistentSchritt_Zugangsdaten_WebServer_URL : CAssistentSchritt_BaseDialog
    {

        //##############################################################
        public class CDialogFrame_EingabeURL : CDialogFrame_EingabeString
        {

            //##############################################################
            public CDialogFrame_EingabeURL(
                CAssistentSchritt_Zugangsdaten_WebServer_URL _Parent,
                String _FrameTitle,
                bool _bHabeLeereEingabe)
            : base("", _FrameTitle, _bHabeLeereEingabe)
            {
                // Kept so the text-change handler can call OnChangedHttps on the owning step.
                m_Parent = _Parent;
            }

            //##############################################################
            private CAssistentSchritt_Zugangsdaten_WebServer_URL m_Parent;

            //##############################################################
            protected override void OnTextChangedListener(object sender, TextChangedEventArgs e)
            {
                // Comparing the old and new classification means the parent refreshes only when an
                // edit moves the text into or out of the https class, not on every keystroke.
                bool oldIsHttps = CDownloadImmediate.IsHttps(e.OldTextValue);
                bool newIsHttps = CDownloadImmediate.IsHttps(e.NewTextValue);
                if( oldIsHttps != newIsHttps)
                {
                    m_Parent.OnChangedHttps();
                }
            }

            //##############################################################
            public override CSuccessResult IsValid(String Val)
            {
                // When empty input is allowed, as for the alternative URL, a null or empty value
                // passes before any scheme check. The main URL is built with false, so its empty
                // value goes on to the scheme checks.
                if(m_bHabeLeereEingabe)
                {
                    if(string.IsNullOrEmpty(Val) == true)
                    {
                        return CSuccessResult.OK();
                    }
                }

                bool bIsHttp = CDownloadImmediate.IsHttp(Val);
                bool bIsHttps = CDownloadImmediate.IsHttps(Val);

                // On iOS an https URL is rejected and only http is accepted; on every other
                // platform either scheme passes.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    if( bIsHttps == true)
                    {
                        return CSuccessResult.Fehler("Verbindungen über https werden unter iOS nicht unterstützt.");
                    }
                    else if( bIsHttp == false)
                    {
                        return CSuccessResult.Fehler("Bitte Url beginnend mit http:// eingeben.");
                    }
                }
                else if (bIsHttp == false && bIsHttps == false)
                {
                    return CSuccessResult.Fehler("Bitte Url beginnend mit http:// oder https:// eingeben.");
                }

                return CSuccessResult.OK();
            }
        }

        //##############################################################
        public class CDialogFrame_EingabeFingerprint : CDialogFrame_EingabeString
        {
            /// <summary>
            /// The label is "Fingerabdruck für " plus the connection title. The third base argument
            /// is true, which is the position where the URL frame passes its empty-input flag.
            /// </summary>
            public CDialogFrame_EingabeFingerprint(String strFuer) 
            : base("Fingerabdruck für " + strFuer, "", true)
            {
                // Lays the frame's main stack out horizontally, unlike the base layout.
                m_Main.Orientation = StackOrientation.Horizontal;
            }
        }

        //##########
        public CDialogFrame_EingabeURL m_URL1 = null;
        /// <summary>
        /// Optional second URL; it accepts empty input (see the constructor).
        /// </summary>
        public CDialogFrame_EingabeURL m_URL2 = null;

        /// <summary>
        /// The hint and both fingerprint frames are shown or hidden by UpdateControls according to
        /// the URL schemes.
        /// </summary>
        public CDialogFrame_SimpleText m_HinweistextFingerprint = null;
        public CDialogFrame_EingabeFingerprint m_URL1Fingerprint = null;
        public CDialogFrame_EingabeFingerprint m_URL2Fingerprint = null;

        /// <summary>
        /// Reused in the URL titles and the fingerprint labels, so matching pairs share the same
        /// wording.
        /// </summary>
        private const String strTitleURL1 = "Hauptverbindung";
        private const String strTitleURL2 = "alternative Verbindung";


        private CAssistentMainPage_Zugangsdaten m_PageZugangsdaten = null;

        //##########
        public CAssistentSchritt_Zugangsdaten_WebServer_URL(CAssistentMainPage_Zugangsdaten _Parent)
        : base(_Parent, "URL")
        {
            //##########
            m_URL1 = new CDialogFrame_EingabeURL(this, "URL "+ strTitleURL1, false);
            // The main URL is built with false and the alternative with true, so only the
            // alternative may stay empty.
            m_URL2 = new CDialogFrame_EingabeURL(this, "URL "+ strTitleURL2, true);
            {
                //##########
                m_HinweistextFingerprint = new CDialogFrame_SimpleText(
                    "Optional Fingerabdruck Zertifikat",
                    "Falls das Zertifikat des Servers nicht automatisch akzeptiert wird, können Sie den Fingerabdruck nachfolgend hinterlegen.");
                m_URL1Fingerprint = new CDialogFrame_EingabeFingerprint(strTitleURL1);
                m_URL2Fingerprint = new CDialogFrame_EingabeFingerprint(strTitleURL2);
            }

            //##########
            m_PageZugangsdaten = _Parent;
        }

        //##########
        protected override void GetContentList(List<CDialogFrame> content)
        {
            // Frames are added in display order: both URLs first, then the hint, then each
            // fingerprint.
            content.Add(m_URL1);
            content.Add(m_URL2);

            content.Add(m_HinweistextFingerprint);
            content.Add(m_URL1Fingerprint);
            content.Add(m_URL2Fingerprint);
        }

        //##########
        protected override void UpdateControls()
        {
            //##########
            bool bURL1HatCert = CDownloadImmediate.IsHttps(m_URL1.m_Value);
            // Visibility follows each frame's m_Value. For example, https for URL1 and http for
            // URL2 shows the hint and the URL1 fingerprint and hides the URL2 fingerprint.
            bool bURL2HatCert = CDownloadImmediate.IsHttps(m_URL2.m_Value);
            {
                //##########
                m_HinweistextFingerprint.IsVisible = bURL1HatCert || bURL2HatCert;
                {
                    //##########
                    m_URL1Fingerprint.IsVisible = bURL1HatCert;
                    m_URL2Fingerprint.IsVisible = bURL2HatCert;
                }
            }
        }

        //##########
        public void OnChangedHttps()
        {
            // Recomputes all fingerprint visibility from both URLs, not just the one that changed.
            UpdateControls();
        }

        //##########
        public override bool IsVisible()
        {
            // The step is offered only when the connection type chosen on the page is WebServer.
            return  m_PageZugangsdaten.m_Type.m_TypeEingabe.m_Typ == T_VerbindungsTyp.WebServer;
        }

        //##########
        public override async Task<CSuccessResult> CanLeave()
        {
            //##########
            CSuccessResult res = m_URL1.DDX();
            {
                //##########
                if(CSuccessResult.Success(res) == false)
                {
                    // Returns the first failure, so later frames are not checked until the main
                    // URL is valid.
                    return res;
                }

                //##########
                res = m_URL2.DDX();
                // The alternative URL is checked after the main one; empty passes because of its
                // empty-input flag.
                if (CSuccessResult.Success(res) == false)
                {
                    return res;
                }

                //##########
                if (m_URL1Fingerprint.IsVisible == true)
                {
                    // A hidden fingerprint frame, meaning its URL is not https, is skipped
                    // entirely, whatever it holds.
                    res = m_URL1Fingerprint.DDX();
                    if (CSuccessResult.Success(res) == false)
                    {
                        return res;
                    }
                }

                //##########
                if (m_URL2Fingerprint.IsVisible == true)
                {
                    res = m_URL2Fingerprint.DDX();
                    if (CSuccessResult.Success(res) == false)
                    {
                        return res;
                    }
                }
              
            }

            //##########
            return await base.CanLeave();
        }
    }
}
