/*
 * Defines the list entries and list-view frames for the element (material) tab of the
 * graphic-object edit dialog. Each entry builds its display text by appending to a StringBuilder
 * through AddText. There are three kinds of entry: the current material, an available item from a
 * manufacturer document that may be a virtual directory, and a plain per-manufacturer list with
 * checkboxes. The two frames take their rows straight from the element tab's m_CurSelected and
 * m_PlainList and pass every tapped item back to that tab's OnItemSelected.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DataTemplates;
using ObbeNex.Pages;
using FenbeVan.BasePolygon;
using FenbeVan.DocView;
using FenbeVan.XMLElement;
using System;
using System.Collections.Generic;
using System.Text;
using Xamarin.Forms;

namespace FenbeVan.Pages
{
    /// <summary>
    /// GetText builds a new StringBuilder on every call, so the text always reflects the entry's
    /// current fields.
    /// </summary>
    public abstract class CListViewElementeEntry_BaseData : CSimpleListEntry
    {
        protected virtual bool IsDirectory() { return false; }
        protected abstract void AddText(StringBuilder sb);

        public CListViewElementeEntry_BaseData() : base()
        {
        }
        /// <summary>
        /// Read-only property form of the virtual IsDirectory, which defaults to false here.
        /// </summary>
        public bool m_IsDirectory { get { return IsDirectory(); } }
        protected override String GetText()
        {
            StringBuilder sb = new StringBuilder();
            AddText(sb);
            return sb.ToString();
        }

    }

    public class CListViewElementeEntry_CurSelected : CListViewElementeEntry_BaseData
    {
        internal XMLElementBaseGrafikObjectMaterial m_Material;

        internal CListViewElementeEntry_CurSelected(XMLElementBaseGrafikObjectMaterial _Material)
        {
            m_Material = _Material;
        }

        /// <summary>
        /// The text is manufacturer, then material name, each appended with " " given as separator.
        /// </summary>
        protected override void AddText(StringBuilder sb)
        {
            CCommon.AppendText(sb, m_Material.m_XmlHersteller.Value, " ");
            CCommon.AppendText(sb, m_Material.m_XmlName.Value, " ");

        }
    }

    /// <summary>
    /// Describes one available item, whose material and extra text may each be null.
    /// </summary>
    class CListViewElementeEntry_Verfuegbar : CListViewElementeEntry_BaseData
    {
        internal CVerfuegbarBaseItem m_VerfuegbarBaseItem;
        internal CHerstellerDoc m_Hersteller;
        internal XMLElementBaseHerstellerMaterial m_Material;
        internal String m_ZusatzText;

        internal CListViewElementeEntry_Verfuegbar(CHerstellerDoc _Hersteller, XMLElementBaseHerstellerMaterial _Material, String _ZusatzText, CVerfuegbarBaseItem _VerfuegbarBaseItem) : base()
        {
            m_VerfuegbarBaseItem = _VerfuegbarBaseItem;
            m_Hersteller = _Hersteller;
            m_Material = _Material;
            m_ZusatzText = _ZusatzText;
        }

        /// <summary>
        /// Counts as a directory only when its base item is a virtual directory; a null item gives
        /// false, because "is" fails on null.
        /// </summary>
        protected override bool IsDirectory()
        {
            return m_VerfuegbarBaseItem is CVerfuegbarItem_VirtualDirectory;
        }

        /// <summary>
        /// Each row is a horizontal stack with the directory/file image on the left and a
        /// word-wrapped label on the right, wrapped in a ValteVioCell.
        /// </summary>
        public static DataTemplate CreateDataTemplate()
        {
            return new DataTemplate(() => {
                Label l = CSimpleListBaseEntry.CreateLabelMitBindings(LineBreakMode.WordWrap, CSimpleListBaseEntry.T_TextSrcMode.Text);
                Image img = PageDateiListeBase.CreateDirFileImageMitBindings();
                StackLayout s = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                s.Children.Add(img);
                s.Children.Add(l);
                return new ValteVioCell(s);
            });
        }

        /// <summary>
        /// Extra text comes first, then the material name; when both are null the text is empty.
        /// </summary>
        protected override void AddText(StringBuilder sb)
        {
            if (m_ZusatzText != null)
            {
                CCommon.AppendText(sb, m_ZusatzText, " ");
            }

            if (m_Material != null)
            {
                CCommon.AppendText(sb, m_Material.m_XmlName.Value, " ");
            }
        }

        /// <summary>
        /// Entries with no material are drawn bold, while entries with a material keep the base
        /// font.
        /// </summary>
        protected override FontAttributes GetFontAttributes()
        {
            if (m_Material != null)
            {
                return base.GetFontAttributes();
            }
            else
            {
                return FontAttributes.Bold;
            }
        }

    }

    /// <summary>
    /// Describes one row of the plain list: either a manufacturer row (m_Material null) or a
    /// material row of that manufacturer.
    /// </summary>
    public class CListViewElementeEntry_PlainList : CListViewElementeEntry_BaseData
    {
        protected CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_ElementeTab m_ElementeTab;
        internal string m_strHersteller;
        internal XMLElementBaseHerstellerMaterial m_Material;

        internal CListViewElementeEntry_PlainList(CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_ElementeTab _ElementeTab, 
            string _strHersteller, XMLElementBaseHerstellerMaterial _Material) : base()
        {
            m_ElementeTab = _ElementeTab;
            m_strHersteller = _strHersteller;
            m_Material = _Material;
        }
        /// <summary>
        /// Manufacturer rows use the blue colour and material rows use the normal foreground
        /// colour.
        /// </summary>
        protected override Color GetTextColor()
        {
            if (m_Material == null)
            {
                return ObbeNex.Base.MFColors.m_MFBlau;
            }
            else
            {
                return ObbeNex.Base.MFColors.m_ColorForeground;
            }
        }

        public static DataTemplate CreateDataTemplate()
        {
            return DataTemplate_SimpleTextMitCheckbox.Create();
        }

        /// <summary>
        /// For a material row, the manufacturer prefix is cut from the name, then a leading
        /// underscore, then the first letter is upper-cased. For example, manufacturer "abc" with
        /// name "abc_tile" gives "_tile", then "tile", then "Tile". A name that does not start with
        /// the manufacturer is shown unchanged. A name equal to the manufacturer becomes empty.
        /// </summary>
        protected override void AddText(StringBuilder sb)
        {
            if (m_Material != null)
            {
                string Name = m_Material.m_XmlName.Value;
                if (Name.StartsWith(m_strHersteller))
                {
                    Name = Name.Remove(0, m_strHersteller.Length);
                    if (Name.Length > 0)
                    {
                        if (Name[0] == '_')
                        {
                            Name = Name.Remove(0, 1);
                        }
                    }
                    if (!String.IsNullOrEmpty(Name))
                    {
                        // Upper-cases the first character; Remove(0, 1) keeps the rest of the
                        // string.
                        Name = $"{Char.ToUpper(Name[0])}{Name.Remove(0, 1)}";
                    }
                }
                CCommon.AppendText(sb, Name, " ");
            }
            else
            {
                // Without a material the row shows only the manufacturer name, centred, blue and
                // without a checkbox.
                CCommon.AppendText(sb, m_strHersteller, " ");
            }

        }

        public void SetCheck(T_SelectAll Mode)
        {
            // dummy
        }
        /// <summary>
        /// Rebuilt through GetText on each read.
        /// </summary>
        public string m_ListItemText
        {
            get
            {
                return GetText();
            }
        }
        /// <summary>
        /// The checked state is not stored in the entry; it is asked from the element tab on every
        /// read.
        /// </summary>
        public bool m_ListItemChecked
        {
            get
            {
                return m_ElementeTab.IsSelected(this);
            }
        }
        /// <summary>
        /// Only material rows get a checkbox.
        /// </summary>
        public bool m_CheckBoxIsVisible
        {
            get
            {
                return m_Material != null;
            }
        }
        public TextAlignment m_HorizontalTextAlignment
        {
            get
            {
                if (m_Material == null)
                {
                    return TextAlignment.Center;
                }
                else
                {
                    return TextAlignment.Start;
                }
            }
        }



    }




    /// <summary>
    /// Generic frame that binds a list view of entries to the element tab; the tab's m_Parent
    /// dialog is passed to the list-view base.
    /// </summary>
    public abstract class CFrameContent_ListView_Elemente_BaseData<T> : CFrameContent_RealListView<T> where T : CListViewElementeEntry_BaseData
    {
        protected CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_ElementeTab m_ElementeTab;

        public CFrameContent_ListView_Elemente_BaseData(CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_ElementeTab _ElementeTab,
            string _FrameTitle, DataTemplate _DataTemplate)
            : base(_ElementeTab.m_Parent, _FrameTitle, _DataTemplate)
        {
            m_ElementeTab = _ElementeTab;
        }

    }
    /// <summary>
    /// Shows m_CurSelected in a simple non-wrapping text template.
    /// </summary>
    class CFrameContent_ListView_Elemente_CurSelected : CFrameContent_ListView_Elemente_BaseData<CListViewElementeEntry_CurSelected>
    {
        public CFrameContent_ListView_Elemente_CurSelected(CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_ElementeTab _ElementeTab, string _FrameTitle) :
            base(_ElementeTab, _FrameTitle, CSimpleListEntry.CreateDataTemplate(LineBreakMode.NoWrap, null, null))
        {
        }

        /// <summary>
        /// Returns the tab's own list rather than a copy.
        /// </summary>
        protected override List<CListViewElementeEntry_CurSelected> GetGesamtArray()
        {
            return m_ElementeTab.m_CurSelected;
        }

        /// <summary>
        /// Selection handling stays in the element tab; the frame only forwards the tapped item.
        /// </summary>
        protected override void OnItemSelected(CListViewElementeEntry_CurSelected Item)
        {
            m_ElementeTab.OnItemSelected(Item);
        }

    }



    public class CFrameContent_ListView_Elemente_PlainList : CFrameContent_ListView_Elemente_BaseData<CListViewElementeEntry_PlainList>
    // hat noch FrameHeader, wegen der Farbe
    {
        public CFrameContent_ListView_Elemente_PlainList(CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_ElementeTab _ElementeTab,
            string _FrameTitle) :
            base(_ElementeTab, _FrameTitle, CListViewElementeEntry_PlainList.CreateDataTemplate())
        {
        }

        /// <summary>
        /// Same list object as the tab's m_PlainList, so the tab owns its contents.
        /// </summary>
        protected override List<CListViewElementeEntry_PlainList> GetGesamtArray()
        {
            return m_ElementeTab.m_PlainList;
        }

        /// <summary>
        /// Forwards to the tab's overload for plain-list entries.
        /// </summary>
        protected override void OnItemSelected(CListViewElementeEntry_PlainList Item)
        {
            m_ElementeTab.OnItemSelected(Item);
        }

    }


}
