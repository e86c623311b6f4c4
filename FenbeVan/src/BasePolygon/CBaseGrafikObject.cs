/*
 * Base type for drawable objects: it holds colour, name, selection state, a material list and a
 * list of named numeric properties, and supplies the virtual hooks that subclasses override for
 * hit testing, info text, copying and edit pages. The properties sit in two parallel lists, names
 * and values, which stay aligned by index; the methods that add, remove or load entries keep both
 * in step. Edit dialogs are assembled by AddBearbeitenTabs through the overridable Create...
 * factories, so a subclass changes its tabs by overriding those.
 */
using ObbeNex;
using ObbeNex.Base;
using ObbeNex.Pages;
using ObbeNex.XMLHelper;
using FenbeVan.DocView;
using FenbeVan.MehrfachesBearbeiten;
using FenbeVan.Pages;
using FenbeVan.XMLElement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace FenbeVan.BasePolygon
{
    //------------------------------------------------------
    public class CBaseGrafikObject
    {
        public Color _ForegroundColor = Color.Black;

        public string     Name = "";
        public bool       bWurdeGezeichnet;

        /// <summary>
        /// Property names; _EigenschaftenValue holds the value for the name at the same index.
        /// </summary>
        List<string>                                                   _Eigenschaften       = new List<string>();
        List<double>                                                   _EigenschaftenValue  = new List<double>();

        public  XMLElementBaseGrafikObjectMaterialArray                m_MaterialArray      = new XMLElementBaseGrafikObjectMaterialArray();


        public bool                                                    m_bSelected;
        /// <summary>
        /// Static, so one selection colour is shared by all objects.
        /// </summary>
        public static Color                                            m_SelectedColor    = Color.Magenta;


        /// <summary>
        /// Selected objects draw in m_SelectedColor; _ForegroundColor is left untouched, so
        /// deselecting restores the own colour.
        /// </summary>
        public Color                                                   m_CurrentDrawForegroundColor     { get { return m_bSelected?m_SelectedColor:_ForegroundColor; } }

        public CBaseGrafikObject  m_IstTempUndGehoertZuBemassung;

        public virtual CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_MainTab CreateMainBearbeitenTab(
                CTabbedDialogBaseView         Parent, 
                CPolygonSet                _PolygonSet)
        {
            return new CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_MainTab(
                Parent, 
                this,
                _PolygonSet);
        }




        public virtual CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_ElementeTab CreateElementeBearbeitenTab(
                    CHerstellerDocCache  HerstellerDocCache,
                    CTabbedDialogBaseView         Parent, 
                    CPolygonSet                _PolygonSet)
        {
            return new CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_ElementeTab(
                    HerstellerDocCache,
                    Parent, 
                    this,
                    _PolygonSet,
                    "Elemente");
        }



        public virtual void AddBearbeitenTabs(
                    CHerstellerDocCache  HerstellerDocCache,
                    CTabbedDialogBaseView         Parent, 
                    CPolygonSet                _PolygonSet,
                    List<CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_BaseTab> Array)
        {
            // A factory override may return null to drop a tab; the Elemente tab is also left out
            // when its available count is 0.
            CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_MainTab MainTab   = CreateMainBearbeitenTab(Parent, _PolygonSet);
            if (MainTab != null)
                Array.Add(MainTab);

            CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_ElementeTab EleTab   = CreateElementeBearbeitenTab(HerstellerDocCache, Parent, _PolygonSet);
            if (EleTab != null  &&  EleTab.GetVerfuegbarCount() > 0)
                Array.Add(EleTab);
        }


        public virtual PageBearbeiteGrafikObjectBase CreatePageBearbeiten(
                    CHerstellerDocCache  HerstellerDocCache,
                    CPolygonSet                _PolygonSet, System.Action _OnChanged)
        {
            return new PageBearbeiteGrafikObjectBase(HerstellerDocCache, this, _PolygonSet, _OnChanged);
        }


        public int CountEigenschaften()
        {
            return _Eigenschaften.Count;
        }

        /// <summary>
        /// Base objects are never hit; subclasses with geometry override this.
        /// </summary>
        public virtual bool PointInObject(double xKoord, double yKoord, double QuadratAbstand, CPolygonSet pPolygonSet)
        {
            return false;
        }


        public virtual void CopyEigenschaftenFrom(CBaseGrafikObject Other)
        {
            // Materials are copied one by one with CreateCopy, so later changes to this list do
            // not alter Other's list; selection and draw state are not copied.
            m_MaterialArray.GetList().Clear();
            foreach(XMLElementBaseGrafikObjectMaterial el in Other.m_MaterialArray.GetList())
            {
                m_MaterialArray.GetList().Add(el.CreateCopy());
            }


            this._ForegroundColor = Other._ForegroundColor;
            this.Name             = Other.Name;


            this._Eigenschaften.Clear();
            this._Eigenschaften.AddRange(Other._Eigenschaften);
            this._EigenschaftenValue.Clear();
            this._EigenschaftenValue.AddRange(Other._EigenschaftenValue);
        }

        //-----------------------------------------
        public int GetIndexEigneschaft(string Name)
        {
            // Linear search with string.CompareTo, which compares culture-sensitively; if a name
            // was added twice, the first match wins.
            for (int i=0; i < _Eigenschaften.Count; i++)
            {
                if (_Eigenschaften[i].CompareTo(Name) == 0)
                    return i; 
            }

            return -1;
        }

        //-----------------------------------------
        public bool IstEigenschaft(int Index, string Name, out double Val)
        {
            // Checks the name stored at a known Index instead of searching; when the name matches,
            // the value is read from the parallel list at that index.
            if (Index >= 0  &&  Index < _Eigenschaften.Count  &&  _Eigenschaften[Index].CompareTo(Name) != 0)
            {
                Val = 0;
                return false;
            }

            if (Index >= 0  &&  Index < _EigenschaftenValue.Count)
                Val = _EigenschaftenValue[Index];
            else
                Val = 0;

            return true;
        }

        //-----------------------------------------
        public bool IstEigenschaft(string Name, out double Val)
        {
            // A missing name yields false with Val 0, so a stored 0 is only told apart by the
            // return value.
            int Index = GetIndexEigneschaft(Name);
            if (Index >= 0)
            {
                Val = _EigenschaftenValue[Index];
                return true;
            }

            Val = 0;
            return false;
        }


        //-----------------------------------------
        public bool IstEigenschaft(string Name)
        {
            double Dummy;
            return IstEigenschaft(Name, out Dummy);
        }

        //-----------------------------------------
        public void SetEigenschaft(string Name, double Val = 0)
        {
            // Updates the first entry with that name or appends a new one, so unlike
            // AddEigenschaft it creates no duplicate name.
            int Index = GetIndexEigneschaft(Name);

            if (Index >= 0)
            {
                _EigenschaftenValue[Index] = Val;
                return;
            }

            AddEigenschaft(Name, Val);
        }


        //-----------------------------------------
        public void AddEigenschaft(string Name, double Val)
        {
            // No duplicate check: adding an existing name creates a second entry that lookups
            // never reach, since they stop at the first match.
            _Eigenschaften.Add(Name);
            _EigenschaftenValue.Add(Val);
        }


        //-----------------------------------------
        public void RemoveEigenschaft(string Name)
        {
            // Walks backwards so RemoveAt does not shift entries not yet visited; every entry with
            // the name goes, and a value is removed only where one exists at that index.
            for (int i=(_Eigenschaften.Count-1); i>=0; i--)
            {
                if (Name.CompareTo(_Eigenschaften[i]) == 0)
                {
                    _Eigenschaften.RemoveAt(i);
                    if (i < _EigenschaftenValue.Count)
                        _EigenschaftenValue.RemoveAt(i);
                }
            }
        }

        //-----------------------------------------
        public void ReplaceEigenschaft(string OldName, string NewName)
        {
            int Index = GetIndexEigneschaft(OldName);

            if (Index >= 0)
            {
                // Only the first matching name is renamed; its value stays in place.
                _Eigenschaften[Index] = NewName;
            }
        }

        //--------------------------------------------------------------------------------
        public void InitObjectFromXml_Eigenschaften(XmlElementValueList_String m_Xml_Eigenschaften, XmlElementValueList_Double m_Xml_EigenschaftenValue)
        {
            m_Xml_Eigenschaften.       InitObjectFromXml(_Eigenschaften);
            m_Xml_EigenschaftenValue.  InitObjectFromXml(_EigenschaftenValue);

            // Pads missing values with 0 so every loaded name has a value at its index; surplus
            // values are kept.
            while (_EigenschaftenValue.Count < _Eigenschaften.Count)
                _EigenschaftenValue.Add(0);
        }


        //--------------------------------------------------------------------------------
        public void InitXmlFromObject_Eigenschaften(XmlElementValueList_String m_Xml_Eigenschaften, XmlElementValueList_Double m_Xml_EigenschaftenValue)
        {
            m_Xml_Eigenschaften.InitXmlFromObject(_Eigenschaften);
            m_Xml_EigenschaftenValue.InitXmlFromObject(_EigenschaftenValue);
        }

        //-----------------------------------------
        public void ClearEigenschaften()
        {
            _Eigenschaften.Clear();
            _EigenschaftenValue.Clear();
        }


        //-----------------------------------------
        public virtual void AddInfo(StringBuilder sb, CPolygonSet Parent)
        {
            // Writes the name, then one line for each material with its Hersteller and name
            // values.
            CCommon.AppendText(sb, Name, "\n");

            foreach(XMLElementBaseGrafikObjectMaterial Mat in m_MaterialArray.GetList())
            {
                CCommon.AppendText(sb, Mat.m_XmlHersteller.Value + " " + Mat.m_XmlName.Value, "\n");
            }
        }


        //--------------------------------------------------------------------------------
        public virtual void Select(
            bool             _bSelect,
            CPolygonSet      Parent)
        {
            m_bSelected       = _bSelect;
        }

        //--------------------------------------------------------------------------------
        public virtual IEnumerable<XMLElementBaseHerstellerMaterial> GetVerfuegbareElemente(XMLElementHerstellerItem Hersteller)
        {
            // Returns null rather than an empty sequence, so callers must handle null.
            return null;
        }

        //--------------------------------------------------------------------------------
        public virtual void AddVertices(List<CVertex> Vertices)
        {
        }

        //--------------------------------------------------------------------------------
        public virtual void GetAll(List<CBaseGrafikObject> All)
        {
            // IndexOf keeps the collected list free of duplicates when the same object is reached
            // twice.
            if (All.IndexOf(this) < 0)
                All.Add(this);
        }



        //--------------------------------------------------------------------------------
        public virtual void SelectAll(CPolygonSet      ps)
        {
            // Ignores ps and always selects; unlike Select it cannot deselect.
            m_bSelected = true;
        }


        //--------------------------------------------------------------------------------
        public virtual CMehrfachesBearbeitenBase GetMehrfachesBearbeiten()
        {
            return new CMehrfachesBearbeitenBase(this);
        }
    }
}
