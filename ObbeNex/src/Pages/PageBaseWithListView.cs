/*
 * A page base that shows a searchable list or, when there is nothing to show, a centered message.
 * Loading builds an item source through BuildList_CanBlock, records whether it has data, and sorts
 * its full array by the current column and direction. The UI step then hands the source to the
 * list control, and ShowData toggles which of the two controls is visible. The nested list control
 * forwards filtering, sorting and item activation back to the page. OnAppearing rebuilds the
 * available actions and the item template each time.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DataTemplates;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ObbeNex.Pages
{
    /// <summary>
    /// Holds no logic of its own; each override forwards to the owning page.
    /// </summary>
    public class PageBaseWithListView_MFListViewMitSucheCtrl<T> : MFListViewMitSuche<T> where T : IMatchSuchbegriff 
    {
        PageBaseWithListView<T> m_Parent;

        public PageBaseWithListView_MFListViewMitSucheCtrl(PageBaseWithListView<T> _Parent)
        {
            m_Parent = _Parent; 
        }

        protected override List<T> AnwendenZusatzfilter(List<T> Array, CancellationToken cancelToken)
        {
            return m_Parent.AnwendenZusatzfilter(Array, cancelToken);
        }

        protected override void AnwendenSortierung(List<T> Array, CancellationToken cancelToken)
        {
            m_Parent.AnwendenSortierung(Array, cancelToken);
        }

        protected override void Execute(T Item)
        {
            m_Parent.OnItemAction(Item);
        }
    }

    /// <summary>
    /// Seite mit einem ListView, bietet einen Ausgangspunkt für viele Seiten, die Daten darstellen und sowohl ListView wie
    /// die Daten nur nach Bedarf aktualisieren. 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class PageBaseWithListView<T> : PageBaseWithProgress where T : IMatchSuchbegriff 
    {
        /// <summary>
        /// Decides how several item actions are offered: as cell context actions when true, or as
        /// an option button in each cell when false.
        /// </summary>
        protected bool m_bUseMenuItemAction = true;
        /// <summary>
        /// Starts with no sort column and ascending order; SetSortierSpalte changes both.
        /// </summary>
        protected string m_CurrentSortierSpalte = "";
        protected bool m_CurrentSortierRichtungAufsteigend = true;

        private Label _EmptyLabel;
        /// <summary>
        /// Created on first access and then reused, like the container that wraps it.
        /// </summary>
        private Label m_EmptyLabel
        {
            get
            {
                if (_EmptyLabel == null)
                {
                    _EmptyLabel = CCommon.CreateLabel("");
                }
                return _EmptyLabel; 
            }
        }

        private StackLayout _EmptyCtrl;
        private StackLayout m_EmptyCtrl
        {
            get
            {
                if (_EmptyCtrl == null)
                {
                    _EmptyCtrl = new StackLayout
                    {
                        Orientation = StackOrientation.Vertical,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Children = { m_EmptyLabel }
                    };
                }
                return _EmptyCtrl; 
            }
        }

        private PageBaseWithListView_MFListViewMitSucheCtrl<T> _ListViewCtrl;
        /// <summary>
        /// Created lazily through the virtual CreateListView so a subclass can supply its own
        /// control. The fill options are set once on that instance.
        /// </summary>
        protected PageBaseWithListView_MFListViewMitSucheCtrl<T> m_ListViewCtrl
        {
            get
            {
                if (_ListViewCtrl == null)
                {
                    _ListViewCtrl = CreateListView();
                    _ListViewCtrl.HorizontalOptions = LayoutOptions.FillAndExpand;
                    _ListViewCtrl.VerticalOptions = LayoutOptions.FillAndExpand;
                }
                return _ListViewCtrl;
            }
        }

        protected List<CAction> m_VerfuegbareListenActions = new List<CAction>();

        /// <summary>
        /// Set by LadeDaten_CanBlock and read by ShowCtrls to choose between the list and the empty
        /// message.
        /// </summary>
        private bool m_bHasData;
        protected IListViewItemSource<T> m_ItemListSource;

        public PageBaseWithListView()
        {
        }

        protected virtual PageBaseWithListView_MFListViewMitSucheCtrl<T> CreateListView()
        {
            return new PageBaseWithListView_MFListViewMitSucheCtrl<T>(this);
        }

        protected virtual string GetTextEmptyList()
        {
            return "Keine Daten gefunden";
        }

        protected override void AddContent(bool bIsHoriz, StackLayout Parent)
        {
            // Both controls are added here; which one is visible is decided later in ShowCtrls.
            m_EmptyLabel.Text = GetTextEmptyList();
            Parent.Children.Add(m_EmptyCtrl);
            m_ListViewCtrl.AddTo(Parent);
        }

        /// <summary>
        /// Zeigt die Controls an - nachdem sie mit den Daten gefüllt worden sind. Wichtig auf iOS
        /// </summary>
        protected void ShowCtrls()
        {
            m_EmptyLabel.TextColor = MFColors.m_ColorForeground;
            m_EmptyLabel.BackgroundColor = MFColors.m_ColorWindowBackground;

            // The two controls are exclusive: without data only the message shows, and with data
            // only the list shows.
            m_EmptyCtrl.IsVisible = !m_bHasData;
            m_ListViewCtrl.SetVisible(m_bHasData);
        }

        public override Task ShowData()
        {
            ShowCtrls();
            return base.ShowData();
        }

        public override void ShowDataImmediate()
        {
            ShowCtrls();
            base.ShowDataImmediate();
        }

        protected override void LadeDaten_CanBlock()
        {
            // A null source, or one without data, leaves m_bHasData false and skips sorting, so
            // the empty message is shown.
            m_ItemListSource = BuildList_CanBlock();
            m_bHasData = m_ItemListSource != null && m_ItemListSource.HasData();
            if (m_bHasData)
            {
                // Sorts the full array once after loading, using the column and direction in
                // effect at that moment.
                AnwendenSortierung(m_ItemListSource.GetGesamtArray(), CancellationToken.None); 
            }
        }

        protected override void AfterLoadData_UITask()
        {
            // Only this UI step connects the source to the list control; with a null source
            // nothing is handed over.
            if (m_ItemListSource != null)
            {
                m_ItemListSource.SetItemSource(m_ListViewCtrl);
            }
        }


        protected abstract IListViewItemSource<T> BuildList_CanBlock();

        protected abstract View CreateMainItemView();

        protected virtual string GetSimpleItemText(string Text)
        {
            return Text;
        }

        protected virtual IValueConverter CreateListItemNameValueConverter()
        {
            return new CGetSimpleItemTextConverter(this);
        }

        protected virtual Binding CreateListItemNameBinding(string NameBinding)
        {
            return new Binding(NameBinding, converter: CreateListItemNameValueConverter());
        }

        protected DataTemplate CreateSimpleListeDataTemplate(string NameBinding)
        {
            return DataTemplate_SimpleText.Create(CreateListItemNameBinding(NameBinding));
        }

        protected virtual bool IstDefaultSortierRichtungAufsteigend(string Spalte)
        {
            return true;
        }

        protected virtual Label CreateMainItemLabel(string BindingName)
        {
            Label ret = ValteVioCell.CreateTransparentLabel("");
            ret.SetBinding(Label.TextProperty, CreateListItemNameBinding(BindingName));
            return ret;
        }

        protected DataTemplate CreateDataTemplate()
        {
            // The lambda runs for each created cell and reads m_bUseMenuItemAction and the action
            // list at that moment. With one action or none, a cell gets neither an option button
            // nor context actions. With more actions, true gives context actions and false gives
            // an option button.
            return new DataTemplate(() =>
            {
                View Content = CreateMainItemView();
                View ViewCellView;
                if (m_bUseMenuItemAction || m_VerfuegbareListenActions.Count <= 1)
                {
                    ViewCellView = Content;
                } else
                {
                    CShortcutImage OptionButton = CCommon.CreateOptionButton();
                    // Binding to "." makes the command parameter the cell's binding context, which
                    // is the list item itself.
                    OptionButton.SetBinding(MFImageButton.CommandParameterProperty, ".");
                    OptionButton.Command = new Command(((object Item) =>
                    {
                        // The tapped item becomes the list's selected item before OnItemOption
                        // offers its actions.
                        m_ListViewCtrl.SelectedItem = Item; 
                        OnItemOption(Item);
                    }));

                    StackLayout Main = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Spacing = 0,
                        Padding = 0,
                        Children = { Content, OptionButton }
                    };
                    ViewCellView = Main;
                }
                ValteVioCell ret = new ValteVioCell(ViewCellView);

                if (m_bUseMenuItemAction && m_VerfuegbareListenActions.Count > 1)
                {
                    InitContextActions(ret, OnItemOption);
                }
                return ret;
            });
        }

        protected virtual void InitVerfuegbareListenActions()
        {
        }

        protected override void OnAppearing()
        {
            // The list is cleared before the subclass refills it, so actions don't accumulate over
            // repeated appearances. The template is then rebuilt to match the new action count.
            m_VerfuegbareListenActions.Clear();
            InitVerfuegbareListenActions();
            m_ListViewCtrl.ItemTemplate = CreateDataTemplate();
            base.OnAppearing();
        }

        /// <summary>
        /// Hier wird unten jeweils die erste Action ausgeführt, sie sind vorher gefiltert, um die Items zu finden, die sichtbar sind. 
        /// </summary>
        /// <param name="_Item"></param>
        /// <returns></returns>
        protected virtual List<CAction> GetItemActions(object _Item)
        {
            return m_VerfuegbareListenActions;
        }
        protected virtual async void OnItemOption(object Item)
        {
            // With no actions nothing is offered, and a null result from SelectActionAlsoIfOne
            // also ends without running an action.
            List<CAction> Acts = GetItemActions(Item);
            if (Acts.Count == 0)
            {
                return;
            }
            CAction act = await CAction.SelectActionAlsoIfOne(Acts, this, "Option");
            if (act != null)
            {
                act.DoAction(Item);
            }
        }

        internal void OnItemAction_FromListView(object Item)
        {
            OnItemAction(Item);
        }

        /// <summary>
        /// Default-Implementierung, hier wird einfach die speziell gekennzeichnete Actionfunktion ausgeführt. 
        /// </summary>
        /// <param name="Item"></param>
        public virtual void OnItemAction(object Item)
        {
            // By default the first registered action is the one run for an activated item; with an
            // empty list nothing runs.
            if (m_VerfuegbareListenActions.Count <= 0)
            {
                return;
            }
            m_VerfuegbareListenActions[0].DoAction(Item);
        }

        private class CGetSimpleItemTextConverter : IValueConverter
        {
            private PageBaseWithListView<T> m_Parent; 
            public CGetSimpleItemTextConverter(PageBaseWithListView<T> _Parent)
            {
                m_Parent = _Parent; 
            }

            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // The bound value must be a string or null, because any other type makes the cast
                // throw InvalidCastException.
                return m_Parent.GetSimpleItemText((string)value);
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // No reverse of GetSimpleItemText is applied.
                return value;
            }
        }

        protected void OnChangedSortierung()
        {
            // Restarting the control's search is how changed sort settings reach the displayed
            // list.
            m_ListViewCtrl?.StarteSuche();
        }

        /// <summary>
        /// Setzt die neue Sortierspalte - oder ändert die Richtung, falls schon gesetzt. 
        /// </summary>
        /// <param name="Spalte"></param>
        protected virtual void SetSortierSpalte(string Spalte)
        {
            // Choosing the same column again flips the direction, while a new column takes its
            // default direction. For example, "Name" twice gives ascending and then descending
            // under the default. Spalte must not be null, since Equals is called on it.
            if (Spalte.Equals(m_CurrentSortierSpalte))
            {
                m_CurrentSortierRichtungAufsteigend =! m_CurrentSortierRichtungAufsteigend;
            } else
            {
                m_CurrentSortierSpalte = Spalte;
                m_CurrentSortierRichtungAufsteigend = IstDefaultSortierRichtungAufsteigend(Spalte);
            }
            OnChangedSortierung();
        }

        /// <summary>
        /// Standard-Implementierung, kann in abgeleiteter Klasse überschrieben werden. 
        /// 
        /// Hier kann ein Filter auf die Daten angewandt werden. Ist die Liste dann leer, wird eine entsprechende Meldung angezeigt, 
        /// im Unterschied zu der, die beim Laden der Daten angezeigt wird. 
        /// </summary>
        /// <param name="Array"></param>
        /// <returns></returns>
        public virtual List<T> AnwendenZusatzfilter(List<T> Array, CancellationToken cancelToken)
        {
            // The default keeps every item.
            return Array; 
        }

        public virtual void AnwendenSortierung(List<T> Array, CancellationToken cancelToken)
        {
            // Before loading, m_ItemListSource is null and this does nothing. Otherwise the source
            // receives the list with the current column and direction.
            m_ItemListSource?.AnwendenSortierung(Array, m_CurrentSortierSpalte, m_CurrentSortierRichtungAufsteigend);
        }
    }
}
