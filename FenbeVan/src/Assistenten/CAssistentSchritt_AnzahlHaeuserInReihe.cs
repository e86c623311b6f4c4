/*
 * Asks for the number of roofs in a roof row and writes it to the selected pitched roof. The step
 * shows only for pitched roofs marked as a roof row, and it takes values from 2 to 99. Every key
 * press parses the keypad text into the roof and redraws the preview. In that preview dimensions
 * are removed and each eave edge is labelled "Traufe".
 */
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using FenbeVan.DachTypen;
using Xamarin.Forms;

namespace FenbeVan.Assistenten
{
    /// <summary>
    /// Es wird die Anzahl Gebäude in einer Dachreihe
    /// abgefragt.
    /// </summary>
    public class CAssistentSchritt_AnzahlHaeuserInReihe : CAssistentSchritt_DachValueEingabeMitVorschau_Integer
    {
        public CAssistentSchritt_AnzahlHaeuserInReihe(CAssistentMainPage _Parent, CAssistentSchritt_DachtypWahl _DachtypWahl) : base(_Parent, _DachtypWahl, "Anzahl Dächer")
        {
        }

        protected override string GetValueText()
        {
            var Dach = GetSteildach();
            if (Dach != null)
                if (Dach.m_AnzahlDaecherInReihe > 0)
                {
                    return $"{Dach.m_AnzahlDaecherInReihe}";
                }
            return "";
        }

        protected override string GetValueExtension()
        {
            return "";
        }

        protected override void SetIntValue(int v)
        {
            var Dach = GetSteildach();
            // Without a pitched-roof selection the value is dropped.
            if (Dach != null)
                Dach.m_AnzahlDaecherInReihe = v;
        }

        protected override int GetMinIntValue()
        {
            return 2;
        }

        protected override int GetMaxIntValue()
        {
            return 99;
        }

        protected override string GetLabelText()
        {
            return "Anzahl Dächer";
        }

        protected override CPolygonSet GetPolygonSet()
        {
            if (GetSteildach() == null)
                return null;

            var Polygon = new CPolygonSet();

            {
                CSuccessResult sr;
                // The roof adds its own polygons into a fresh set, which is then reshaped for this
                // step.
                GetSteildach().Add(Polygon, out sr);

                // Dimension lines are cleared so only the outline and the eave labels remain.
                Polygon.Bemassung.Clear();
                foreach (var Edge in Polygon.Edges)
                {
                    if (CEigenschaftenNamen.IstTraufe(Edge))
                    {
                        CTextObject t = new CTextObject();
                        // The label is placed at the edge's midpoint.
                        Edge.GetCenter(out t.x, out t.y);
                        t.m_Text = $"Traufe";
                        Polygon.TextObjects.Add(t);
                    }
                }
            }

            return Polygon;
        }

        public override bool IsVisible()
        {
            var SlpD = GetSteildach();
            if (SlpD == null)
                return false;

            if (!SlpD.m_bIstDachreihe)
                 return false;

            return true;
        }

        protected override void OnKeyDown(object sender, string taste)
        {
            base.OnKeyDown(sender, taste);

            var Dach = GetSteildach();
            if (Dach != null)
            {
                // An empty field and text that does not parse both set the count to 1. For
                // example, "12" sets 12 and "" sets 1.
                if (string.IsNullOrEmpty(m_TastaturGridCtrl.m_ValueText))
                {
                    Dach.m_AnzahlDaecherInReihe = 1;
                }
                else if (!int.TryParse(m_TastaturGridCtrl.m_ValueText, out Dach.m_AnzahlDaecherInReihe))
                {
                    Dach.m_AnzahlDaecherInReihe = 1;
                }

                // The preview is rebuilt on every key so the drawing follows the typed count.
                m_SkiaCtrl.m_PolygonSet = GetPolygonSet();
            }
        }
    }
}
