/*
 * A tab of the roof-type picker that lists roof types with icon and name and passes the tapped
 * item to the owning roof-type step. Callers fill m_Array, which becomes the list's item source.
 */
using System.Collections.Generic;
using ObbeNex.Controls;
using ObbeNex.DataTemplates;
using FenbeVan.Dachtypen;
using FenbeVan.ValueConverter;
using Xamarin.Forms;

namespace FenbeVan.Assistenten
{
    /// <summary>
    /// Ein TabHeaderControl Item für Dachtypen
    /// </summary>
    public class CTabHeaderCtrlItem_Dachtyp : CTabHeaderCtrlItem_ListView<CBaseFlaechenTyp>
    {
        private CAssistentSchritt_DachtypWahl m_Parent;
        public List<CBaseFlaechenTyp> m_Array = new List<CBaseFlaechenTyp>();

        public CTabHeaderCtrlItem_Dachtyp(CAssistentSchritt_DachtypWahl _Parent, string _Title) : base(_Title, null)
        {
            m_Parent = _Parent;
        }

        protected override DataTemplate CreateDataTemplate()
        {
            // Binds the icon, at size 32, to m_PictID through the roof-type image converter, and
            // binds the text to m_Name.
            return DataTemplate_ResIconAndText.Create(32, "m_Name", "m_PictID", new GetDachtypImageSourceFromResID());
        }

        protected override void OnItemSelected(CBaseFlaechenTyp Item)
        {
            m_Parent.OnItemSelected(Item);
        }

        public override void OnFirstEnterPage()
        {
            base.OnFirstEnterPage();

            // Set after the base call, which must have created the list view first.
            m_ListView.HasUnevenRows = true;
            m_ListView.bShowAlternatingItemBKColor = false;
        }

        protected override void SetItemSource()
        {
            m_ListView.ItemsSource = m_Array;
        }
    }
}
