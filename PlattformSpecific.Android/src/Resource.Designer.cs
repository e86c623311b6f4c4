#pragma warning disable 1591
//------------------------------------------------------------------------------
// Resource-Ids der Bibliothek (Layouts und Ids der Widgets, XML unter Resources/layout).
// Bibliotheks-Ids sind nicht const: die App überschreibt sie beim Start über UpdateIdValues().
//------------------------------------------------------------------------------

[assembly: global::Android.Runtime.ResourceDesignerAttribute("PlattformSpecific.Android.Resource", IsApplication=false)]

namespace PlattformSpecific.Android {
    
    
    /// <summary>
    ///  Class containing all library resources.
    /// </summary>
    public partial class Resource {
        
        public partial class Id {
            
            // aapt resource value: 0x7f080000
            public static int img1 = 2131230720;
            
            // aapt resource value: 0x7f080001
            public static int listView = 2131230721;
            
            // aapt resource value: 0x7f080002
            public static int listViewTitle = 2131230722;
            
            // aapt resource value: 0x7f080003
            public static int text1 = 2131230723;
            
            // aapt resource value: 0x7f080004
            public static int textViewEmpty = 2131230724;
            
            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id() {
            }
        }
        
        public partial class Layout {
            
            // aapt resource value: 0x7f0b0000
            public static int listen_widget = 2131427328;
            
            // aapt resource value: 0x7f0b0001
            public static int widgetlistview_row = 2131427329;
            
            // aapt resource value: 0x7f0b0002
            public static int widgetlistview_row_textandicon = 2131427330;
            
            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Layout() {
            }
        }
    }
}
#pragma warning restore 1591
