/*
 * Describes one zone by its name and two cpe values, for load areas of 1 m² and 10 m², taken from
 * a value table at a given roof pitch and stored with the sign flipped. The values come from a
 * CWindsogBerechnung run on a throwaway document subclass, so no project is needed.
 */
namespace DalbeBex.Berechnung
{
    public class CModus_AnlegenBereiche_Item
    {
        public string Name;
        public double cpe10;
        public double cpe1;

        /// <summary>
        /// Leaves Name null, so such an item is skipped by AddToUsedItemArray.
        /// </summary>
        public CModus_AnlegenBereiche_Item()
        { }
        public CModus_AnlegenBereiche_Item(
            string _Name,
            CTabellenCPEWertArray.T_InitTabellenCPEWertArray WerteTabelle,
            double Dachneigung)
        {
            this.Name = _Name;
            this.cpe10 = 0;
            this.cpe1 = 0;
            // Without a table both values stay 0.
            if (WerteTabelle != null)
            {
                CTempBaseWindsogDocument doc = new CTempBaseWindsogDocument();
                CWindsogBerechnung l_WindsogBerechnung = new CWindsogBerechnung(doc);
                // The same table and pitch are passed both times; only the load area type set on
                // the document before each call differs between the two results.
                doc.m_BaseWindsogDaten.m_LasteinzugArt = DalbeBex.Types.T_WindsogSteildachLastEinzugsflaeche.EinQuadratmeter;
                this.cpe1 = -l_WindsogBerechnung.BerechneCPE(Dachneigung, WerteTabelle);
                doc.m_BaseWindsogDaten.m_LasteinzugArt = DalbeBex.Types.T_WindsogSteildachLastEinzugsflaeche.ZehnQuadratmeter;
                this.cpe10 = -l_WindsogBerechnung.BerechneCPE(Dachneigung, WerteTabelle);
            }
        }
        public void CopyFrom(CModus_AnlegenBereiche_Item Other)
        {
            this.Name = Other.Name;
            this.cpe10 = Other.cpe10;
            this.cpe1 = Other.cpe1;
        }

        /// <summary>
        /// Minimal document: every override returns null, and only m_BaseWindsogDaten is used, to
        /// configure the calculation.
        /// </summary>
        private class CTempBaseWindsogDocument : CBaseWindsogDocument
        {
            public override ObbeNex.DocView.CView CreateView()
            {
                return null;
            }

            public override string GetProjektFilesBasePath()
            {
                return null;
            }

            public override string GetProjektFilesExtension()
            {
                return null;
            }

            public override string GetProjektTitle()
            {
                return null;
            }
            protected override ObbeNex.AssistentBase.CAssistentMainPage_NewDocument CreateNewDocumentAssistent()
            {
                return null;
            }
        }

    }

}
