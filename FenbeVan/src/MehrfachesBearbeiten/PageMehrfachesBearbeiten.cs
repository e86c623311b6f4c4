/*
 * Provides a tabbed dialog page for editing several graphic objects at once. The constructor lets
 * the first object's multi-edit setup build the tabs. Options then create the shared main and
 * Elemente tabs lazily through the GetOrCreate methods. AddTabs adds whichever tabs exist. On
 * confirm, OnUpdateData runs the base check, lets each tab write back to all objects, and calls
 * m_OnChanged only when some object really changed. GetFehlermeldungNichtsGemeinsames builds a
 * message counting the selected objects by type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using ObbeNex.Base;
using Xamarin.Forms;
using ObbeNex.DocView;
using FenbeVan.DocView;
using ObbeNex.Pages;
using ObbeNex.Controls;
using FenbeVan.BasePolygon;
using FenbeVan.Pages;
using CPolygon = FenbeVan.BasePolygon.CPolygon;
using static FenbeVan.BasePolygon.CPolygon;



namespace FenbeVan.MehrfachesBearbeiten
{
    public class PageMehrfachesBearbeiten : CTabbedDialogBaseView
    {
        internal CHerstellerDocCache m_HerstellerDocCache;
        public PageMehrfachesBearbeiten(List<CBaseGrafikObject> _BaseGrafikObjectArray,
            CHerstellerDocCache _HerstellerDocCache, Action _OnChanged) : base(new CEmptyDocument())
        {
            m_HerstellerDocCache = _HerstellerDocCache;
            m_OnChanged = _OnChanged;
            m_BaseGrafikObjectArray = _BaseGrafikObjectArray;
            // An empty selection builds no tabs at all.
            if(m_BaseGrafikObjectArray.Count > 0)
            {
                m_BaseGrafikObjectArray[0].GetMehrfachesBearbeiten().BuildTabs(this);
            }
        }

        Action m_OnChanged;

        internal List<CBaseGrafikObject> m_BaseGrafikObjectArray;

        /// <summary>
        /// Looks the option up on the main tab.
        /// </summary>
        internal T GetOption<T>() where T : CMehrfachesBearbeitenOptionBase
        {
            return m_MainTab.GetOption<T>();
        }

        CTabMehrfachesBearbeiten_MainTab m_MainTab;
        CTabMehrfachesBearbeiten_Elemente m_ElementeTab;

        /// <summary>
        /// The main tab comes before the Elemente tab, and tabs never created are left out.
        /// </summary>
        public void Init(IList<ITabbedDialogBaseTab> Array)
        {
            if(m_MainTab != null)
            {
                Array.Add(m_MainTab);
            }
            if(m_ElementeTab != null)
            {
                Array.Add(m_ElementeTab);
            }
        }


        protected override ITabbedDialogBaseTab AddTabs(IList<ITabbedDialogBaseTab> Array)
        {
            Init(Array);
            return null;
        }

        /// <summary>
        /// Created on first use, so every option that asks shares one main tab.
        /// </summary>
        public CTabMehrfachesBearbeiten_MainTab GetOrCreateMainTab()
        {
            if(m_MainTab == null)
            {
                m_MainTab = new CTabMehrfachesBearbeiten_MainTab(this);
            }
            return m_MainTab;
        }

        /// <summary>
        /// RefObject is used only on the first call; later calls return the existing tab and ignore
        /// the argument.
        /// </summary>
        public CTabMehrfachesBearbeiten_Elemente GetOrCreateElementeTab(CBaseGrafikObject RefObject)
        {
            if (m_ElementeTab == null)
            {
                m_ElementeTab = new CTabMehrfachesBearbeiten_Elemente(RefObject, this);
            }
            return m_ElementeTab;
        }

        protected async override Task<CSuccessResult> OnUpdateData()
        {
            // If the base update fails, its result is returned and no object is modified.
            CSuccessResult Res = await base.OnUpdateData();
            if (!CSuccessResult.Success(Res))
            {
                return Res;
            }

            bool bChanged = false;
            if(m_MainTab != null)
            {
                if(m_MainTab.OnUpdateData(m_BaseGrafikObjectArray))
                {
                    bChanged = true;
                }
            }
            if (m_ElementeTab != null)
            {
                if(m_ElementeTab.OnUpdateData(m_BaseGrafikObjectArray))
                {
                    bChanged = true;
                }
            }
            // The caller's callback runs only when at least one tab reported a real change.
            if(bChanged)
            {
                m_OnChanged();
            }
            return Res;
        }

        public string GetFehlermeldungNichtsGemeinsames()
        {
            StringBuilder Res = new StringBuilder();
            Res.AppendFormat("Die selektierten {0} Elemente haben keinerlei gemeinsame Optionen zum Bearbeiten.\n", m_BaseGrafikObjectArray.Count);
            UInt32 nBema = 0;
            UInt32 nText = 0;
            UInt32 nVertex = 0;
            UInt32 nEdge = 0;
            UInt32 nPolygon = 0;
            UInt32 nOthers = 0;

            // Each object is counted once, in the first type check it matches, in the order shown.
            foreach (CBaseGrafikObject ojt in m_BaseGrafikObjectArray)
            {
                if (ojt is CBemassung)
                {
                    ++nBema;
                }
                else if (ojt is CTextObject)
                {
                    ++nText;
                }
                else if (ojt is CVertex)
                {
                    ++nVertex;
                }
                else if (ojt is CEdge)
                {
                    ++nEdge;
                }
                else if (ojt is CPolygon)
                {
                    ++nPolygon;
                }
                else
                {
                    ++nOthers;
                }
            }
            AddDavon(Res, nBema, "Bemaßungen");
            AddDavon(Res, nText, "Texte/FotoDoku");
            AddDavon(Res, nVertex, "Punkte");
            AddDavon(Res, nEdge, "Linien");
            AddDavon(Res, nPolygon, "Flächen");
            return Res.ToString();
        }
        /// <summary>
        /// Types with a zero count add nothing; 3 edges append "\nDavon Linien: 3".
        /// </summary>
        static void AddDavon(StringBuilder sb, UInt32 Count, string Text)
        {
            if (Count == 0)
            {
                return;
            }
            sb.AppendFormat("\nDavon {0}: {1}", Text, Count);
        }
    }
}
