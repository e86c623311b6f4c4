/*
 * Shows a frame whose body is a list view. The subclass supplies the items (GetGesamtArray) and
 * handles a tapped item (OnItemSelected). The list view is created once and rendered with the
 * given template, and OnDataChanged reloads its items.
 */
using System.Collections.Generic;
using ObbeNex.Base;
using ObbeNex.DocView;
using Xamarin.Forms;
using PlattformSpecific.NotificationImpl;

namespace ObbeNex.Controls
{
	public abstract class CFrameContent_RealListView<T> : CFrameContent where T : class
	{
		MFListView<T>		m_ListView = null;
		DataTemplate		m_DataTemplate;

		public CFrameContent_RealListView(Pages.PageBaseWithProgress _Parent, string _FrameTitle, DataTemplate _DataTemplate) : base(_Parent, _FrameTitle)
        {
			m_DataTemplate = _DataTemplate;
        }

		protected abstract List<T> GetGesamtArray();
		protected abstract void OnItemSelected(T item);

		/**
		*	CreateContent
		*/
		protected override View CreateContent()
        {
			// The view is reused across CreateContent calls, so the tap handler is attached only
			// once.
			if(m_ListView == null)
            {
				m_ListView = new MFListView<T>()
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
					ItemTemplate = m_DataTemplate,
					ItemsSource = GetGesamtArray(),
				};

				m_ListView.ItemTapped += OnItemTapped;
			}

			return m_ListView;
		}

		/**
		*	OnDataChanged
		*/
		public void OnDataChanged()
        {
			if( m_ListView != null)
            {
				// Clearing the source before assigning it again makes the list rebind even when
				// GetGesamtArray returns the same list instance.
				m_ListView.ItemsSource = null;
				m_ListView.ItemsSource = GetGesamtArray();
			}
        }

		/**
		*	OnItemTapped
		*/
		void OnItemTapped(object sender, ItemTappedEventArgs args)
		{
			// Taps on null items, or on items that are not a T, are ignored.
			if (args!=null && args.Item!=null && args.Item is T Item)
			{
				OnItemSelected(Item);
			}
		}
	}
}
