/*
 * Renders the document's m_BaseWindsogData as one text block of label and value lines, with blank
 * lines after the norm line and after the Befestigung line. It also offers one edit action that
 * opens the parameter assistant. Several lines appear only for certain settings: the chosen norm,
 * a positive Attikahöhe, and m_OffenArt being Offen with no dominant side and non-zero openings.
 */
using ObbeNex.Base;
using ObbeNex.DocView;
using ObbeNex.Pages;
using DalbeBex.Assistenten;
using DalbeBex.Base;
using DalbeBex.Types;
using System.Collections.Generic;

namespace DalbeBex
{
    public class CFrameContent_Benutzereingabe : CFrameContent_SimpleText
    {
        private CBaseWindsogDocument m_Doc;

        public CFrameContent_Benutzereingabe(PageBaseWithProgress _Parent, CBaseWindsogDocument _Doc) : base(_Parent, "Basisdaten", "")
        {
            m_Doc = _Doc;
        }

        protected override string GetText()
        {
            System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();
            CCommon.AddValue(sBuilder, "Norm", m_Doc.m_BaseWindsogDaten.GetZeileNormSpezifikation());
            sBuilder.Append("\n");
            CCommon.AddValue(sBuilder, "Eindeckung", m_Doc.m_BaseWindsogDaten.GetCurrentEindeckungAlsText());
            CCommon.AddValue(sBuilder, "Befestigung", m_Doc.m_BaseWindsogDaten.GetCurrentBefestigungAlsText());
            sBuilder.Append("\n");
            CCommon.AddValue(sBuilder, "Höhe ü. d. M", m_Doc.m_BaseWindsogDaten.m_HoeheNN, "m");
            CCommon.AddValue(sBuilder, "Windzone", CWindzoneItem.GetAsText(m_Doc.m_BaseWindsogDaten.m_Windzone));
            CCommon.AddValue(sBuilder, "Geländekategorie", CGelaendekategorieItem.GetAsText(m_Doc.m_BaseWindsogDaten.m_Gelaendekategorie));
            CCommon.AddValue(sBuilder, "Gebäudehülle", CGebaeudeOffenTypItem.GetAsText(m_Doc.m_BaseWindsogDaten.m_OffenArt));
            // Deckunterlage is listed only under FachRegel_2009, and Lasteinzugsfläche further
            // down only under EUROCODE2005, so no norm shows both.
            if (m_Doc.m_BaseWindsogDaten.m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.FachRegel_2009)
            {
                CCommon.AddValue(sBuilder, "Deckunterlage", CDeckunterlageTypItem.GetAsText(m_Doc.m_BaseWindsogDaten.m_DeckunterlageTyp));
            }
            CCommon.AddValue(sBuilder, "Traufhöhe", m_Doc.m_BaseWindsogDaten.m_TraufHoehe, 2, "m");
            // The 0.001 threshold keeps zero and tiny values out: 0.0005 is omitted, while 0.30 is
            // listed.
            if (m_Doc.m_BaseWindsogDaten.m_GewuenschteAttikaHoehe > 0.001)
            {
                CCommon.AddValue(sBuilder, "Attikahöhe", m_Doc.m_BaseWindsogDaten.m_GewuenschteAttikaHoehe, 2, "m");
            }

            // The document fills each list, and all its values go into a single line joined by ",
            // " with the unit, however many values there are.
            List<double> DoubleArray = new List<double>();
            m_Doc.GetWirksameHoehen(DoubleArray);
            CCommon.AddValue(sBuilder, "wirksame Höhe", CCommon.GetDoubleArrayAlsTextliste(DoubleArray, 2, ", ", " m"));

            List<double> DoubleArray_D = new List<double>();
            m_Doc.GetDachneigungen(DoubleArray_D);
            CCommon.AddValue(sBuilder, "Dachneigung", CCommon.GetDoubleArrayAlsTextliste(DoubleArray_D, 2, ", ", "°", true));

            // Openings are listed only for an Offen envelope whose dominant side is Keine, and
            // each only when non-zero; because of Math.Abs, a negative value also counts as
            // non-zero.
            if (m_Doc.m_BaseWindsogDaten.m_OffenArt == T_WindsogSteildachGebaeudeOffenTyp.Offen)
            {
                CCommon.AddValue(sBuilder, "dominante Seite", CDominanteSeiteInnendruckItem.GetAsText(m_Doc.m_BaseWindsogDaten.m_DominanteSeiteInnendruck));
                if (m_Doc.m_BaseWindsogDaten.m_DominanteSeiteInnendruck == T_WindsogSteildachDominanteSeiteInnendruck.Keine)
                {
                    if (System.Math.Abs(m_Doc.m_BaseWindsogDaten.m_GebaeudeoeffnungLuv) > 0.0)
                    {
                        CCommon.AddValue(sBuilder, "LUV-seitige Gebäudeöffnungen", m_Doc.m_BaseWindsogDaten.m_GebaeudeoeffnungLuv, 2, "m²");
                    }
                    if (System.Math.Abs(m_Doc.m_BaseWindsogDaten.m_GebaeudeoeffnungGesamt) > 0.0)
                    {
                        CCommon.AddValue(sBuilder, "Gebäudeöffnungen gesamt", m_Doc.m_BaseWindsogDaten.m_GebaeudeoeffnungGesamt, 2, "m²");
                    }
                }
            }
            if (m_Doc.m_BaseWindsogDaten.m_Steildach_Windsognorm == T_WindsogSteildach_Windsognorm.EUROCODE2005)
            {
                CCommon.AddValue(sBuilder, "Lasteinzugsfläche", CLastEinzugsflaecheItem.GetAsText(m_Doc.m_BaseWindsogDaten.m_LasteinzugArt));
            }
            return sBuilder.ToString();
        }

        /// <summary>
        /// The assistant page is created while the action list is built, not when the action fires.
        /// </summary>
        protected override void AddOptionActions(List<CAction> Liste)
        {
            // Bearbeiten
            Liste.Add(CAction.CreateAction_Bearbeiten(CreateCommand_ShowPage(new CAssistentMainPage_BearbeiteWindsogParameter(m_Doc))));
        }
    }
}
