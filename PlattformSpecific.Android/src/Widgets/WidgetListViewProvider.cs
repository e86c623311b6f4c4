/*
 * Supplies the rows of a home-screen list widget to Android's collection-widget adapter.
 * OnDataSetChanged rebuilds the whole row list: a permission check, then PrepareData, an optional
 * status row, and the subclass's items. Count and GetViewAt then serve that list. Each row becomes
 * a RemoteViews with capped text, optional bold styling, an optional icon and a fill-in intent.
 * That intent carries the item reference and this provider's type name. The helpers at the end
 * turn data items into rows, optionally sorted, with a separator and a heading row wherever the
 * heading text changes.
 */
using Android.Appwidget;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using ObbeNex;
using ObbeNex.Base;
using ObbeNex.Widgets;
using ObbeNex.XMLHelper;
using PlattformSpecific.Android;
using PlattformSpecific.Android.Base;
using Resource = PlattformSpecific.Android.Resource;
using System.Collections.Generic;

namespace PlattformSpecific.Android.Widgets
{
    public abstract class WidgetListViewProvider : Java.Lang.Object, RemoteViewsService.IRemoteViewsFactory
    {
        protected Context context;
        protected int appWidgetId;
        /// <summary>
        /// Replaced as a whole in OnDataSetChanged rather than changed in place, so readers never
        /// see a half-built list.
        /// </summary>
        List<WidgetListViewItem> listItemList = new List<WidgetListViewItem>();

        /// <summary>
        /// These extra keys are also read by CStartApplicationWithData_FromListViewWidget when a
        /// row tap launches the app.
        /// </summary>
        public const string EXTRA_ITEM_REFDATA = "EXTRA_ITEM_REFDATA";
        public const string EXTRA_ITEMPROVIDER_TYPE = "EXTRA_ITEMPROVIDER_TYPE";
        
        public WidgetListViewProvider(Context context, int appWidgetId)
        {
            this.context = context;
            this.appWidgetId = appWidgetId;
        }

        protected abstract void AddWidgetListViewItemArray(List<WidgetListViewItem> NewItemList);
        protected abstract bool HabeZugangsErlaubnis();
        protected abstract CDatenstandInfo GetDatenstandInfo();

        #region Properties
        public int Count
        {
            get
            {
                return listItemList?.Count ?? 0;
            }
        }

        /// <summary>
        /// Ids are the row positions from GetItemId, so a given id always names the same position.
        /// </summary>
        public bool HasStableIds
        {
            get
            {
                return true;
            }
        }

        public RemoteViews LoadingView
        {
            get
            {
                // Returning null lets the widget host show its default loading row.
                return null;
            }
        }

        public int ViewTypeCount
        {
            get
            {
                // Each provider uses one row layout, chosen by HasIcons.
                return 1;
            }
        }
        #endregion
        
        public long GetItemId(int position)
        {
            return position;
        }

        protected static int GetRemoteViewsID_OnlyText()
        {
            return Resource.Layout.widgetlistview_row;
        }

        protected static int GetRemoteViewsID_IconAndText()
        {
            return Resource.Layout.widgetlistview_row_textandicon;
        }
        
        protected virtual bool HasIcons()
        {
            return false;
        }

        protected virtual int GetRemoteViewsID()
        {
            if (!HasIcons())
                return GetRemoteViewsID_OnlyText();
            else
                return GetRemoteViewsID_IconAndText();
        }
        
        protected virtual RemoteViews GetRemoteViews()
        {
            return new RemoteViews(context.PackageName, this.GetRemoteViewsID());
        }

        public RemoteViews GetViewAt(int position) 
        {
            var listItem = listItemList[position];

            //https://developer.android.com/reference/android/widget/RemoteViews
            RemoteViews remoteView = GetRemoteViews();
            UpdateRemoteViews(remoteView, listItem);
            return remoteView;
        }
     
        protected void SetTextViewText(RemoteViews remoteView, SpannableString text)
        {
            //Note that RemoteViews just allow certain functions be called. 
            //Roughly you can see https://developer.android.com/reference/android/widget/RemoteViews.html#setDrawableParameters(int, boolean, int, int, android.graphics.PorterDuff.Mode, int). 
            //For SetTextExample, setTextViewText which is in the list collection should be called. 
            //And also setTextViewText() only allow SpannableString/CharSequence in the parameter list
            remoteView.SetTextViewTextSize(Resource.Id.text1, (int)ComplexUnitType.Sp, (float)CCommon.DefaultCtrlFontSize);
            remoteView.SetTextViewText(Resource.Id.text1, text);
        }
        protected void SetImageViewResource(RemoteViews remoteView, int ID)
        { 
            remoteView.SetImageViewResource(Resource.Id.img1, ID);
        }

        public virtual void UpdateRemoteViews(RemoteViews remoteView, WidgetListViewItem listItem)
        {
            var text = listItem.m_Data.Textzeile;
            const int MAX_LEN = 100;
            // Long text is cut to 95 characters plus "...". Example: a 150-character line becomes
            // 98 characters, while a line of exactly 100 is kept.
            if (text.Length > MAX_LEN)
                text = text.Left(MAX_LEN - 5) + "...";
            
            SpannableString spannablecontent = new SpannableString(text);
            if (listItem.m_Data.bBold)
                spannablecontent.SetSpan(new StyleSpan(global::Android.Graphics.TypefaceStyle.BoldItalic), 0, spannablecontent.Length(), SpanTypes.InclusiveExclusive);

            SetTextViewText(remoteView, spannablecontent);
            if (HasIcons())
                SetImageViewResource(remoteView, listItem.m_Data.m_IconID);

            Bundle extras = new Bundle();
            extras.PutString(WidgetListViewProvider.EXTRA_ITEM_REFDATA, listItem.m_Data.ItemRefData);
            // Uses the runtime type name of the concrete provider. The app side compares this with
            // typeof(T).Name to decide whether the tap belongs to it.
            extras.PutString(WidgetListViewProvider.EXTRA_ITEMPROVIDER_TYPE, GetType().Name);

            Intent fillInIntent = new Intent();
            fillInIntent.PutExtras(extras);
            // This fill-in intent is merged into the pending-intent template that the widget
            // layout sets on the list. Only the text view reacts to taps.
            remoteView.SetOnClickFillInIntent(Resource.Id.text1, fillInIntent);
        }
        
        public void OnCreate()
        {
            //nothing to do
        }
        
        protected virtual void PrepareData()
        {
        }
        
        protected virtual void BuildNewItemList(List<WidgetListViewItem> NewItemList)
        {
            // Without permission the list holds a single bold message row and no data is prepared.
            if (HabeZugangsErlaubnis())
            {
                PrepareData();
                var info = GetDatenstandInfo();
                if (info != null)
                    NewItemList.Add(new WidgetListViewItem(new CWidgetData("Stand: " + info.GetLastSuccessfulTryContent(), null, true)));
                
                AddWidgetListViewItemArray(NewItemList);
            }
            else
            {
                NewItemList.Add(new WidgetListViewItem(new CWidgetData("keine Zugangserlaubnis", null, true)));
            }
        }

        /// <summary>
        /// Android calls this after NotifyAppWidgetViewDataChanged, on a binder thread, before it
        /// asks again for Count and rows.
        /// </summary>
        public void OnDataSetChanged()
        {
            //can used for updating collection data
            //https://stackoverflow.com/questions/4333615/android-trying-to-update-gridview-in-appwidget-via-alarmmanager

            //Im WidgetEmpfang kann der Context natürlich null sein
            if (CGlobalContextVerwaltung_Android.GetLastContext() == null)
            {
                CObject.TraceRelease("OnDataSetChanged: kein Context");
                // The widget process may have no registered context yet, so this factory's own
                // context is registered as a fallback.
                if (context != null)
                    CGlobalContextVerwaltung_Android.AddContext(context);
            }
            
            var newItemList = new List<WidgetListViewItem>();
            this.BuildNewItemList(newItemList);
            listItemList = newItemList;
        }

        public void OnDestroy()
        {
            //nothing to do
        }

        /// <summary>
        /// Sorts a copy with CCommon.SortiereJungAlt, leaving the caller's list in its original
        /// order.
        /// </summary>
        protected List<WidgetListViewItem> GetListWidgetText_JungAlt<CITEMTYPE>(List<CITEMTYPE> _DataArray) where CITEMTYPE : XmlElementStammdatenMitZeitstempel,IItemMitWidgetView
        {
            var orderedlist = new List<CITEMTYPE>();
            orderedlist.AddRange(_DataArray);
            CCommon.SortiereJungAlt(orderedlist);

            return GetListWidgetText_NoSort<CITEMTYPE>(orderedlist);
        }
        
        protected List<WidgetListViewItem> GetListWidgetText_NoSort<CITEMTYPE>(List<CITEMTYPE> DataArray) where CITEMTYPE : XmlElementStammdatenMitZeitstempel,IItemMitWidgetView
        {
            var itemList = new List<WidgetListViewItem>();
            // Starts empty, so the first item gets a heading unless its own heading text is empty.
            string lastUeberschrift = "";
            foreach(var item in DataArray)
            {
                var newUeberschrift = item.m_UeberschriftText;
                // Headings are only compared with the previous item, so unsorted input repeats a
                // heading each time it comes back. Example: headings A, A, B give blank, *** A
                // ***, a1, a2, blank, *** B ***, b1.
                if (!newUeberschrift.Equals(lastUeberschrift))
                {
                    lastUeberschrift = newUeberschrift;
                    // An empty, non-bold row acts as a separator before each heading.
                    itemList.Add(new WidgetListViewItem(new CWidgetData("", "", false)));

                    var strTitleUeberschrift = "*** " + newUeberschrift + " ***";
                    itemList.Add(new WidgetListViewItem(new CWidgetData(strTitleUeberschrift, "", true) ));
                }
                var strInhalt = item.GetWidgetZeilenInfo(out bool bBold);
                itemList.Add(new WidgetListViewItem(new CWidgetData(strInhalt.ToString(), item.GetItemRefData(), bBold, item.GetWidgetItemIcon()) ));
            }
            return itemList;
        }
    }
}
