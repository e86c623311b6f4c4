/*
 * Adds a search-enabled list view to a list tab and shows a line with the data's timestamp or a
 * load error. A private nested list-view subclass forwards sorting, extra filtering,
 * search-container creation and row execution back to the owning tab, so subclasses customise
 * behaviour by overriding the tab's virtual hooks. A Stammdaten variant loads its data
 * synchronously in InitDataBk and reports that load's result and timestamp.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ObbeNex.Base;
using ObbeNex.DocView;
using Xamarin.Forms;

namespace ObbeNex.Controls
{
    public abstract class CTabHeaderCtrlItem_ListViewMitSuche<T> : CTabHeaderCtrlItem_ListView<T> where T : IMatchSuchbegriff
    {
        private Label m_LblDatenstand;
        public MFListViewMitSuche<T> m_MFListViewMitSuche;
        
        public CTabHeaderCtrlItem_ListViewMitSuche(String _Title, String _IconID = null) : base(_Title, _IconID)
        {
        }

        /// <summary>
        /// Adapter that lets the list view call into the owning tab's overridable hooks.
        /// </summary>
        class CTabMFListViewMitSuche : MFListViewMitSuche<T>
        {
            CTabHeaderCtrlItem_ListViewMitSuche<T> m_Parent;

            public CTabMFListViewMitSuche(CTabHeaderCtrlItem_ListViewMitSuche<T> _Parent)
            {
                m_Parent = _Parent;
            }
            public CTabMFListViewMitSuche(CTabHeaderCtrlItem_ListViewMitSuche<T> _Parent, ListViewCachingStrategy cachingStrategy) : base(cachingStrategy)
            {
                m_Parent = _Parent;
            }
            protected override void AnwendenSortierung(List<T> Array, CancellationToken cancelToken)
            {
                m_Parent.AnwendenSortierung(Array, cancelToken);
            }

            protected override List<T> AnwendenZusatzfilter(List<T> Array, CancellationToken cancelToken)
            {
                return m_Parent.AnwendenZusatzfilter(Array, cancelToken);
            }

            protected override CSuchenContainer CreateSuchenContainer(CSuchenContainer.T_StarteSuche _StarteSuche)
            {
                CSuchenContainer ctr = m_Parent.CreateSuchenContainer(_StarteSuche);
                // A null from the tab means no custom container, so the list view's default is
                // used.
                if (ctr != null)
                {
                    return ctr;
                }
                return base.CreateSuchenContainer(_StarteSuche);
            }

            protected override void Execute(T Item)
            {
                m_Parent.Execute(Item);
            }
        }
		protected virtual MFListViewMitSuche<T> CreateListViewMitSuche()
		{
			return new CTabMFListViewMitSuche(this);
		}

		/// <summary>
		/// Created on first call and cached, so repeated calls return the same list view that
		/// StarteSuche later uses.
		/// </summary>
		protected override MFListView<T> CreateListView()
        {
            if (m_MFListViewMitSuche == null)
		    {
			    m_MFListViewMitSuche = CreateListViewMitSuche();
		    }
            return m_MFListViewMitSuche;
        }

        protected abstract IList<T> GetBaseDataArray();

        public void StarteSuche()
        {
            // Does nothing until the list view exists.
            if (m_MFListViewMitSuche != null)
            { 
                m_MFListViewMitSuche.StarteSuche();
            }
        }
        protected virtual string GetInitialValue()
        {
            return null;
        }
        protected virtual void ClearInitialValue()
        {
        }

        protected virtual void AnwendenSortierung(List<T> Array, CancellationToken cancelToken)
        {
        }
        /// <summary>
        /// The default passes every item through unchanged.
        /// </summary>
        protected virtual List<T> AnwendenZusatzfilter(List<T> Array, CancellationToken cancelToken)
        {
            return Array;
        }

        protected virtual CSuchenContainer CreateSuchenContainer(CSuchenContainer.T_StarteSuche _StarteSuche)
        {
            return null;
        }

        protected override void InitContent(StackLayout Content)
        {
            base.InitContent(Content);

            // This label exists only after InitContent, so UpdateUI must not run before it.
            m_LblDatenstand = CCommon.CreateTextLabel("");
            Content.Children.Add(m_LblDatenstand);
        }

        protected override void SetItemSource()
        {
            String InitialValue = GetInitialValue();
            // Cleared right after reading, so the initial search value is applied only on the
            // first item-source load.
            ClearInitialValue();
            m_ListView.SetGesamtArray(GetBaseDataArray(), InitialValue);
        }

        protected abstract CSuccessResult HabeDatenGeladen();
        
        protected virtual String GetDatenstand()
        {
            return null;
        }

        public override void UpdateUI()
        {
            base.UpdateUI();
            
            CSuccessResult Result = HabeDatenGeladen();
            // On success the label shows only when a non-blank timestamp is available; on failure
            // the list is hidden and the label shows the error text in the warning colour.
            if (CSuccessResult.Success(Result))
            {
                String DatenStand = GetDatenstand();
                if (String.IsNullOrWhiteSpace(DatenStand))
                {
                    m_LblDatenstand.IsVisible = false;
                }
                else
                {
                    m_LblDatenstand.IsVisible = true;
                    m_LblDatenstand.Text = "Datenstand: " + DatenStand;
                }
            }
            else
            {
                m_ListView.SetVisible(false);
                m_LblDatenstand.Text = "Daten nicht geladen:\n" + CSuccessResult.GetFehlermeldung(Result);
                m_LblDatenstand.TextColor = MFColors.m_Warnung;
            }
        }

        protected virtual void Execute(T Item)
        {
        }

        public override void OnReload()
        {
            base.OnReload();
            // Reruns the search after the base reload so the list reflects the current data.
            StarteSuche();
        }
    }

	public abstract class CTabHeaderCtrlItem_StammdatenListView<T> : CTabHeaderCtrlItem_ListViewMitSuche<T>
		where T : IMatchSuchbegriff, ICompareItem
	{
		protected IStammdatenBase m_Stammdaten;
		protected CSuccessResult m_ResultLadenStammdaten;

        public CTabHeaderCtrlItem_StammdatenListView(String _Title, String _IconID) : base(_Title, _IconID)
        {
        }
        public override bool NeedsDataProcessingInBackground()
        {
            return true;
        }
        protected abstract IStammdatenBase GetStammdaten();
		
		public override void InitDataBk()
		{
			// Loads only once. Waiting on the task blocks the calling thread until the load
			// finishes, which is why this tab reports that it needs background processing.
			if (m_Stammdaten == null)
			{
				m_Stammdaten = GetStammdaten();
                Task<CSuccessResult> tsk = m_Stammdaten.LadeStammdaten();
                tsk.Wait();
                m_ResultLadenStammdaten = tsk.Result;
			}
		}
		protected override CSuccessResult HabeDatenGeladen()
		{
			return m_ResultLadenStammdaten;
		}
		protected override string GetDatenstand()
		{
            // The timestamp is asked for only after a successful load; otherwise the base returns
            // null and the label stays hidden.
            if (CSuccessResult.Success(HabeDatenGeladen()))
            {
                return m_Stammdaten.GetDatenstand();
            }
            return base.GetDatenstand();
		}
	}
}
