/*
 * Abstract base for wizard steps that pair a live polygon preview with an input control. On first
 * entry it creates the preview canvas and a grid that fills the page. AddContent lays the grid out
 * as two equal columns in landscape or two equal rows in portrait, with the preview first and the
 * subclass's input control second. It then loads the subclass's polygon set into the canvas and
 * enables touch, which leaving the page removes again. Helpers return the roof selected in the
 * roof-type step cast to one roof kind, or null.
 */
using ObbeNex.AssistentBase;
using FenbeVan.BasePolygon;
using FenbeVan.Dachtypen;
using Xamarin.Forms;
using FenbeVan.DachTypen;

namespace FenbeVan.Assistenten
{
    /// <summary>
    /// Eine Basisklasse für Eingabe von Maßen mit Livevorschau
    /// </summary>
    public abstract class CAssistentSchritt_BaseEingabeMitVorschau : CAssistentSchritt
    { 
        /// <summary>
        /// May be null; GetDach handles that case.
        /// </summary>
        protected CAssistentSchritt_DachtypWahl m_DachtypWahl;

        protected Grid m_MainGridCtrl;
        protected PolygonSetCanvas m_SkiaCtrl;

        /// <summary>
        /// Read when the canvas is created, so it must be set before OnFirstEnterPage.
        /// </summary>
        protected bool m_bSupportDarkMode;

        protected abstract CPolygonSet GetPolygonSet();

        protected abstract View GetDlgCtrl();

        public CAssistentSchritt_BaseEingabeMitVorschau(CAssistentMainPage _Parent, CAssistentSchritt_DachtypWahl _DachtypWahl, string _Name) : base(_Parent, _Name)
        {
            m_DachtypWahl = _DachtypWahl;
        }

        /// <summary>
        /// Subclasses can override this to supply another canvas, and the base fills in the
        /// dark-mode flag.
        /// </summary>
        public virtual PolygonSetCanvas CreatePolygonSetCanvas()
        {
            return new PolygonSetCanvas(T_ShowBemassung.AutoPos, GetUeberschriftLabel())
            {
                m_bSupportDarkMode = m_bSupportDarkMode
            };
        }

        public override void OnFirstEnterPage()
        {
            base.OnFirstEnterPage();

            m_SkiaCtrl = CreatePolygonSetCanvas();
            m_MainGridCtrl = new Grid()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
        }

        protected virtual bool DarfPolygonSetDrehenZumEinpassen()
        {
            return false;
        }

        public override void OnPreLeaved()
        {
            // Removes the touch effect that AddContent added.
            m_SkiaCtrl.RemoveTouchEffekt();
        }

        public override void AddContent(bool bIsHorizontal, StackLayout Parent)
        {
            // The grid is rebuilt on every call, so it follows the orientation passed in.
            MakeMainGrid(bIsHorizontal);
            Parent.Children.Add(m_MainGridCtrl);

            m_SkiaCtrl.m_bDarfPolygonSetDrehenZumEinpassen = DarfPolygonSetDrehenZumEinpassen();

            m_SkiaCtrl.m_PolygonSet = GetPolygonSet();

            // Touch is enabled last, once the polygon set is in place.
            m_SkiaCtrl.AddTouchEffekt();
        }

        protected virtual View GetSkiaCtrl()
        {
            return m_SkiaCtrl; 
        }

        private void MakeMainGrid(bool bIsHorizontal)
        {
            // Clearing first lets the same grid be reused when AddContent runs again.
            m_MainGridCtrl.ColumnDefinitions.Clear();
            m_MainGridCtrl.RowDefinitions.Clear();
            m_MainGridCtrl.Children.Clear();
            if (bIsHorizontal)
            {
                m_MainGridCtrl.ColumnDefinitions.Add(
                    new ColumnDefinition()
                    {
                        Width = new GridLength(1, GridUnitType.Star)
                    }
                    );
                m_MainGridCtrl.ColumnDefinitions.Add(
                    new ColumnDefinition()
                    {
                        Width = new GridLength(1, GridUnitType.Star)
                    }
                    );
                // Landscape puts the preview in column 0 and the input in column 1.
                m_MainGridCtrl.Children.Add(GetSkiaCtrl(), 0, 0);
                m_MainGridCtrl.Children.Add(GetDlgCtrl(), 1, 0);
            }
            else
            {
                m_MainGridCtrl.RowDefinitions.Add(new RowDefinition()
                {
                    Height = new GridLength(1, GridUnitType.Star)
                });
                m_MainGridCtrl.RowDefinitions.Add(new RowDefinition()
                {
                    Height = new GridLength(1, GridUnitType.Star)
                });
                // Portrait puts the preview in the top row and the input below it.
                m_MainGridCtrl.Children.Add(GetSkiaCtrl(), 0, 0);
                m_MainGridCtrl.Children.Add(GetDlgCtrl(), 0, 1);
            }
        }

        public override bool BehandleOrientationChange()
        {
            return true;
        }

        protected CBaseFlaechenTyp GetDach()
        {
            // Returns null when no roof-type step was given.
            return m_DachtypWahl?.GetSelectedItem();
        }

        protected CBaseSteildachFlaechenTyp GetSteildach()
        {
            CBaseFlaechenTyp Dach = GetDach();
            if (Dach == null)
                return null;

            if (!(Dach is CBaseSteildachFlaechenTyp))
                return null;

            return (CBaseSteildachFlaechenTyp)Dach;
        }

        protected CBaseSteildachFlaechenTypMitAusmittlung GetSteildachMitAusmittlung()
        {
            // Follows the same pattern as GetSteildach, for the
            // CBaseSteildachFlaechenTypMitAusmittlung kind.
            var Dach = GetDach();
            if (Dach == null)
                return null;

            if (!(Dach is CBaseSteildachFlaechenTypMitAusmittlung))
                return null;

            return (CBaseSteildachFlaechenTypMitAusmittlung)Dach;
        }

        protected CBaseFlachdachFlaechenTyp GetFlachdach()
        {
            CBaseFlaechenTyp Dach = GetDach();
            if (Dach == null)
                return null;

            if (!(Dach is CBaseFlachdachFlaechenTyp))
                return null;

            return (CBaseFlachdachFlaechenTyp)Dach;
        }
    }
}
