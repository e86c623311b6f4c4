/*
 * Base for wizard steps that preview the roof type chosen in the type-selection step.
 * BuildPolygonSet builds the preview and stores its build result, which CanLeave returns, so
 * leaving depends on the last build's outcome. UpdateLastPolygonSet caches the set in
 * m_LastPolygonSet and builds only when the cache is empty. A change of roof type clears the cache
 * through the subscribed event, so the next update rebuilds.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using ObbeNex.Controls.RadioButton;
using ObbeNex.AssistentBase;
using FenbeVan.DachTypen;
using System.Reflection.Emit;
using static SkiaSharp.Views.Forms.Helpers.PropertyConverters;
using Xamarin.Essentials;
using Microsoft.Win32.SafeHandles;
using FenbeVan.BasePolygon;
using Xamarin.Forms.Shapes;
using FenbeVan.Dachtypen;
using ObbeNex.Base;

namespace FenbeVan.Assistenten
{
    public abstract class CAssistentSchritt_VorschauPolygonSetBase : CAssistentSchritt
    {
        protected CAssistentSchritt_DachtypWahl m_DachtypWahl;
        protected CPolygonSet m_LastPolygonSet;
        /// <summary>
        /// Written by BuildPolygonSet; left as it was when no type is selected.
        /// </summary>
        protected CSuccessResult SuccessResultBuildPolygonSet;

        public CAssistentSchritt_VorschauPolygonSetBase(CAssistentMainPage _Parent, CAssistentSchritt_DachtypWahl _DachtypWahl, string _Name)
                                : base(_Parent, _Name)
        {
            m_DachtypWahl = _DachtypWahl;
            m_DachtypWahl.Event_DachtypChanged += DachtypWahl_Event_DachtypChanged;
        }

        private void DachtypWahl_Event_DachtypChanged(object sender, EventArgs e)
        {
            m_LastPolygonSet = null;
        }

        protected virtual CPolygonSet BuildPolygonSet()
        {
            var pFlaechenTyp = m_DachtypWahl.GetSelectedItem();
            if (pFlaechenTyp == null)
                return null;

            CPolygonSet pSet = new CPolygonSet();

            pFlaechenTyp.Add(pSet, out SuccessResultBuildPolygonSet);
            return pSet;
        }
        protected void UpdateLastPolygonSet()
        {
            if (m_LastPolygonSet == null)
                m_LastPolygonSet = BuildPolygonSet();

        }

        public override Task<CSuccessResult> CanLeave()
        {
            return Task.FromResult(SuccessResultBuildPolygonSet);
        }
    }
}
