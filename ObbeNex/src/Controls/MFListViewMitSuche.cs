/*
 * Extends the list view with a search box and with a progress view that stands in for the list
 * while filtering runs. Each search cancels any earlier one and clears the list. It then filters
 * the full list on a worker task by each item's Match, and applies optional extra filtering and
 * sorting before the result becomes the current list. The search box is created on first use and
 * calls back into StarteSuche. It is shown only when the full list has at least
 * m_MinAnzahlElementeFuerSuche items and m_bBenoetigeSuchenContainer is set.
 */
using System.Collections.Generic;
using System;
using Xamarin.Forms;
using ObbeNex.Base;
using System.Threading.Tasks;
using System.Threading;

namespace ObbeNex.Controls
{
    public class MFListViewMitSuche<T> : MFListView<T> where T : IMatchSuchbegriff
    {

        CProgressControl m_Progress;
        CSuchenContainer _SuchenContainer;

        /// <summary>
        /// Source for the search running now. It is replaced on each new search so that older runs
        /// can see they were superseded.
        /// </summary>
        CancellationTokenSource cancelTokenSource;

        public bool m_bBenoetigeSuchenContainer = true;      
        /// <summary>
        /// Example: a list of 39 items shows no search box, while one of 40 does.
        /// </summary>
        public UInt32 m_MinAnzahlElementeFuerSuche = 40;

        public MFListViewMitSuche() : base()
        {
            m_Progress = new CProgressControl(true, "Bitte warten...");
            m_Progress.IsVisible = false;
        }

        public MFListViewMitSuche(ListViewCachingStrategy cachingStrategy) : base(cachingStrategy)
        {
            m_Progress = new CProgressControl(true, "Bitte warten...");
            m_Progress.IsVisible = false;
        }

        protected virtual CSuchenContainer CreateSuchenContainer(CSuchenContainer.T_StarteSuche _StarteSuche)
        {
            return new CSuchenContainer(_StarteSuche);
        }

        public CSuchenContainer m_SuchenContainer
        {
            get
            {
                if (_SuchenContainer == null)
                {
                    _SuchenContainer = CreateSuchenContainer(new CSuchenContainer.T_StarteSuche(async () =>
                        {
                            await StarteSuche();
                        }));
                }
                return _SuchenContainer;
            }
        }

        /// <summary>
        /// Places the search box, then the progress view, then the list.
        /// </summary>
        public override void AddTo(StackLayout Parent)
        {
            View _View = m_SuchenContainer.GetMainView();
            Parent.Children.Add(_View);
            Parent.Children.Add(m_Progress.GetMainView());
            base.AddTo(Parent);
        }

        /// <summary>
        /// False while no full list is set.
        /// </summary>
        bool BenoetigeSuchenContainer()
        {
            if (m_GesamtArray == null) return false;
            if (!m_bBenoetigeSuchenContainer) return false;
            else return (UInt32)m_GesamtArray.Count >= m_MinAnzahlElementeFuerSuche;
        }

        public void SetVisible_SuchenContainer(bool bIsVisible)
        {
            m_SuchenContainer.IsVisible = (BenoetigeSuchenContainer() ? bIsVisible : false);
        }

        public override void SetVisible(bool bIsVisible)
        {
            base.SetVisible(bIsVisible);
            m_Progress.IsVisible = false;
            SetVisible_SuchenContainer(bIsVisible);
        }

        /// <summary>
        /// Passes null on, so the base ignores InitialValue. Here it selects the first item whose
        /// Match accepts it, and nothing if none does.
        /// </summary>
        public override void SetGesamtArray(IList<T> _GesamtArray, string InitialValue=null)
        {
            base.SetGesamtArray(_GesamtArray, null);
            m_SuchenContainer.IsVisible = BenoetigeSuchenContainer();
            if(!string.IsNullOrEmpty(InitialValue))
            {
                foreach(var o in m_GesamtArray)
                {
                    if(o.Match(InitialValue))
                    {
                        SelectedItem = o;
                        return;
                    }
                }
            }
        }

        public async Task StarteSuche()
        {
             
            string Suchbegriff = m_SuchenContainer.GetSuchbegriff();

            // Stops an older filter run. That run then either throws out of its loop or finds its
            // token cancelled, and returns without touching the list or the views.
            cancelTokenSource?.Cancel();

            cancelTokenSource = new CancellationTokenSource();
            CancellationToken token = cancelTokenSource.Token;

            if (ItemsSource != null)
            {
                // The list is emptied while filtering so that stale results are not shown or
                // tapped.
                SetCurrentArray(null);
                SelectedItem = null;
            }

            // Queued on the main thread because the views are changed there.
            Device.BeginInvokeOnMainThread(() =>
            {
                ShowProgress();
            });

            try
            {
                // After a failure the list stays null for this call. The progress view is still
                // swapped back below. A cancelled call leaves both to the newer call.
                List<T> result = await GetFilteredList(token, Suchbegriff);
                if (token.IsCancellationRequested) return;
                SetCurrentArray(result);
            }
            catch (OperationCanceledException)
            {

            }
            catch (Exception)
            {

            }

            if (token.IsCancellationRequested) return;
            Device.BeginInvokeOnMainThread(() =>
            {
                ShowListView();
            });
        }


        /// <summary>
        /// An empty search term keeps every item. The token is checked before each match, so
        /// cancelling throws OperationCanceledException, which StarteSuche catches.
        /// </summary>
        protected virtual Task<List<T>> GetFilteredList(CancellationToken cancelToken, string Suchbegriff)
        {
            return Task.Run(() =>
            {
                List<T> NewArray = new List<T>();

                if (string.IsNullOrEmpty(Suchbegriff))
                {
                    NewArray.AddRange(m_GesamtArray);
                }
                else
                {
                    foreach (var o in m_GesamtArray)
                    {
                        cancelToken.ThrowIfCancellationRequested();
                        if (o.Match(Suchbegriff)) NewArray.Add(o);
                    }
                }

                // Hooks for subclasses. Both run on the worker thread and receive the token.
                NewArray = AnwendenZusatzfilter(NewArray, cancelToken);
                AnwendenSortierung(NewArray, cancelToken);
              
                return NewArray;
            });
        }

        protected virtual List<T> AnwendenZusatzfilter(List<T> Array, CancellationToken cancelToken)
        {
            return Array;
        }

        protected virtual void AnwendenSortierung(List<T> Array, CancellationToken cancelToken) { }

        /// <summary>
        /// Swaps views only when the list is showing, so a hidden list does not bring up the
        /// progress view.
        /// </summary>
        public void ShowProgress()
        {
            if (IsVisible)
            {
                IsVisible = false;
                m_Progress.IsVisible = true;
            }
        }

        /// <summary>
        /// Shows the list even if it was hidden before the search began.
        /// </summary>
        public void ShowListView()
        {
            m_Progress.IsVisible = false;
            IsVisible = true;
        }

    }
}
