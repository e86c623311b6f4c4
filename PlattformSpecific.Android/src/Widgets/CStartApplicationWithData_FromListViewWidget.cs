/*
 * Recognizes intents that come from a tap on a list-widget row and extracts the row's reference
 * data. The row's fill-in intent carries the provider's runtime type name and the item's reference
 * text. GehoertZu compares that name with the name of the type argument T. On a match it keeps the
 * reference in m_ItemRefData for the subclass to act on.
 */
using ObbeNex.Base;
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using PlattformSpecific.Android.Jobs;
using PlattformSpecific.Android.Widgets;
using Java.Lang;
using PlattformSpecific.Android;
using PlattformSpecific.Android.Base;
using ObbeNex;
using PlattformSpecific.Shared;
using Random = System.Random;
using Uri = Android.Net.Uri;
using ContentUris = Android.Content.ContentUris;

namespace PlattformSpecific.Android.Widgets
{
    public abstract class CStartApplicationWithData_BaseAndroid : CStartApplicationWithData
    {
        public abstract bool GehoertZu(Intent intent);
    }
    
    public abstract class CStartApplicationWithData_FromListViewWidget<T> : CStartApplicationWithData_BaseAndroid where T : class
    {
        string m_ItemProviderType;
        protected string m_ItemRefData = "";
        
        public CStartApplicationWithData_FromListViewWidget()
        {
            // Only the simple type name is compared, so T must be the concrete provider class,
            // without its namespace.
            m_ItemProviderType = typeof(T).Name;
        }
        
        public override bool GehoertZu(Intent intent)
        {
            var _type = intent.GetStringExtra(WidgetListViewProvider.EXTRA_ITEMPROVIDER_TYPE);
            if (!m_ItemProviderType.Equals(_type))
                return false;
            
            // Set only when the intent matches; otherwise it keeps its previous value.
            m_ItemRefData = intent.GetStringExtra(WidgetListViewProvider.EXTRA_ITEM_REFDATA);

            return true;
        }
    }
}
