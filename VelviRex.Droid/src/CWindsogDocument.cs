/*
 * Defines the wind-suction calculation document: its folder, extension, title, a view with the
 * app's update menu, every roof type, and the new-document assistant. The assistant comes from
 * CreateNewDocumentAssistent, and InitDataFromNewAssistent_CanBlock later reads it back to fill
 * the new document.
 */
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using ObbeNex.DocView;
using FenbeVan.Assistenten;
using DalbeBex;

namespace VelviRex.Droid
{
    /// <summary>
    /// Das Windsog-Dokument der App: Dateien "*.wsog" im Ordner "Windsog", Ansicht CBaseWindsogView,
    /// angelegt über CAssistentMainPage_NeueWindsogberechnung.
    /// </summary>
    public class CWindsogDocument : CBaseWindsogDocument
    {
        public override CView CreateView()
        {
            return new CWindsogView(this);
        }

        public override string GetProjektFilesBasePath()
        {
            return "Windsog";
        }

        public override string GetProjektFilesExtension()
        {
            return "wsog";
        }

        public override string GetProjektTitle()
        {
            return "Windsogberechnung";
        }

        public override CAssistentSchritt_DachtypWahl.DachtypArt GetDachtypArt()
        {
            return CAssistentSchritt_DachtypWahl.All_Dachtypen;
        }

        protected override CAssistentMainPage_NewDocument CreateNewDocumentAssistent()
        {
            return new CAssistentMainPage_NeueWindsogberechnung(this);
        }

        /// <summary>
        /// BV aus dem Basisschritt, dann die Windsogparameter, zuletzt der Dachtyp (er setzt Flachdachmodus und Reihenhauswerte).
        /// </summary>
        public override CSuccessResult InitDataFromNewAssistent_CanBlock(CAssistentMainPage_NewDocument _Assistent)
        {
            // If the base step fails, its result is returned at once, and neither the parameters
            // nor the roof type are applied.
            var Result = base.InitDataFromNewAssistent_CanBlock(_Assistent);
            if (!CSuccessResult.Success(Result))
                return Result;
            // The cast expects the assistant from CreateNewDocumentAssistent; any other assistant
            // type throws InvalidCastException.
            var Assistent = (CAssistentMainPage_NeueWindsogberechnung)_Assistent;
            m_BaseWindsogDaten.InitDataFromAssistent(Assistent.m_WindsogParameter);
            // The result of SetDachTyp becomes the result of the whole initialisation.
            return SetDachTyp(Assistent.m_DachtypWahl.GetSelectedItem());
        }
    }
}
