/*
 * Describes the penetration case for wind suction. Areas are laid out by a shared Fachregel2009
 * routine, and each area's cpe is looked up the same way as for the verge of a mono-pitch or gable
 * roof, from the object's roof pitch and two G90 tables.
 */
using System;

namespace DalbeBex.Berechnung.Eurocode2005
{
    public class CWindsogBerechnungsTyp_Durchdringung : CWindsogBerechnungsTyp_PultdachOrtgang_Base
    {
        public CWindsogBerechnungsTyp_Durchdringung()
            : base("Durchdringung EC2005", "Durchdringung", "FachregelEC2005_Durchdringung")
        {
        }
        public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
            // Area creation is handed over whole, together with this instance, so the strip logic
            // of the base class is not called here.
            DalbeBex.Berechnung.Fachregel2009.CWindsogBerechnungsTyp_Base_Fachregel2009.WindsogBerechnungsTyp_Fachregel2009_Durchdringung_AnlegenBereiche(this, WindsogBerechnung, pKantenBerechnung);
        }

        public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
        {
            double DachNeigung = pBereich.pKantenBerechnung.pBerechnungsObject.DachNeigung;
            pBereich.LastUndBeiwerte.cpe = DalbeBex.Berechnung.Fachregel2009.CWindsogBerechnungsTyp_Base_Fachregel2009.BerechneCPE_WieOrtgangPultOderSatteldach(WindsogBerechnung, DachNeigung, CWindsogBerechnungsTyp_Base_Eurocode2005_Satteldach.InitTabellenCPEWertArray_G90_Satteldach, CWindsogBerechnungsTyp_Base_Eurocode2005_Pultdach.InitTabellenCPEWertArray_G90);
        }

        protected override void GetFNamen(double z1, double z2, out String NameF1, out String NameF2)
        {
            // Both names are $G$ whatever z1 and z2 are.
            NameF1 = NameF2 = "$G$";
        }
    }
}
