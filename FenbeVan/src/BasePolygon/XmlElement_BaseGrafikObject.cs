/*
 * Maps drawing objects (graphic base data, dimension lines, edges and polygons) to XML value
 * elements and back. Each class hands its value elements to AddXmlElement in
 * UpdateComponentsForLoadOrSave in a fixed order. The InitObjectFromXml and InitXmlFromObject
 * pairs copy values between those elements and the drawing objects. Links between objects are
 * stored as integer indices into shared lists: vertices from GetVertices, edges from GetEdges, and
 * a polygon list passed in. A list must therefore be complete before any element whose indices
 * point into it is resolved: vertices before edges, and edges before polygons and dimensions.
 */
using ObbeNex.Base;
using ObbeNex.XMLHelper;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace FenbeVan.BasePolygon
{
    /// <summary>
    /// One material entry made of two string values, the name under "N" and the manufacturer under
    /// "H". The base gets an empty element name; entries are held by the list element named
    /// XMLNAME_MATERIALARRAY.
    /// </summary>
    public class XMLElementBaseGrafikObjectMaterial : XmlElementComplexData
    {
        public const string XMLNAME_MATERIALARRAY = "MAT";

        public const string XMLNAME_MATERIALNAME = "N";

        public const string XMLNAME_MATERIALHERSTELLER = "H";

        public XmlElementDataValueString m_XmlName = new XmlElementDataValueString(XMLNAME_MATERIALNAME);

        public XmlElementDataValueString m_XmlHersteller = new XmlElementDataValueString(XMLNAME_MATERIALHERSTELLER);

        public XMLElementBaseGrafikObjectMaterial()
            : base("") { }

        /// <summary>
        /// Both parameters are ignored, so the same two values are registered for load and for save
        /// in every version.
        /// </summary>
        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            AddXmlElement(m_XmlName);
            AddXmlElement(m_XmlHersteller);
        }

        /// <summary>
        /// Builds new value elements holding only the two strings, so later changes to the copy's
        /// values leave this entry unchanged.
        /// </summary>
        internal XMLElementBaseGrafikObjectMaterial CreateCopy()
        {
            var result = new XMLElementBaseGrafikObjectMaterial()
            {
                m_XmlName = { Value = m_XmlName.Value },
                m_XmlHersteller = { Value = m_XmlHersteller.Value },
            };

            return result;
        }
    }

    /// <summary>
    /// Material entries stored as a list element named "MAT"; the empty second argument is passed
    /// through as it is.
    /// </summary>
    public class XMLElementBaseGrafikObjectMaterialArray : XmlElementValueList_ComplexData<XMLElementBaseGrafikObjectMaterial>
    {
        public XMLElementBaseGrafikObjectMaterialArray() : base(XMLElementBaseGrafikObjectMaterial.XMLNAME_MATERIALARRAY, "") { }
    }

    /// <summary>
    /// XML part shared by all graphic objects: foreground colour, name, a string list "E" and a
    /// double list "EV" of property data, and the material list.
    /// </summary>
    public class XmlElement_BaseGrafikObject : XmlElementComplexData
    {
        public XmlElementDataValueColor m_Xml_FGColor = new XmlElementDataValueColor("FGC");

        public XmlElementDataValueString m_Xml_Name = new XmlElementDataValueString("N");

        public XmlElementValueList_String m_Xml_Eigenschaften = new XmlElementValueList_String("E", "IT");

        public XmlElementValueList_Double m_Xml_EigenschaftenValue = new XmlElementValueList_Double("EV");

        public XMLElementBaseGrafikObjectMaterialArray m_MaterialArray = new XMLElementBaseGrafikObjectMaterialArray();

        public XmlElement_BaseGrafikObject(string _Name) : base(_Name) { }

        /// <summary>
        /// Derived classes call this first, so these five elements always come before their own.
        /// </summary>
        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            AddXmlElement(m_Xml_FGColor);
            AddXmlElement(m_Xml_Name);
            AddXmlElement(m_Xml_Eigenschaften);
            AddXmlElement(m_Xml_EigenschaftenValue);
            AddXmlElement(m_MaterialArray);
        }

        /// <summary>
        /// The material list is cleared and refilled with the same entry instances, not with
        /// CreateCopy copies, so the object and this element share those entries afterwards. The
        /// two property lists are handed to the object, which reads them itself.
        /// </summary>
        public void InitObjectFromXml(CBaseGrafikObject o)
        {
            o._ForegroundColor = m_Xml_FGColor.Value;
            o.Name = m_Xml_Name.Value;

            o.m_MaterialArray.GetList().Clear();
            o.m_MaterialArray.GetList().AddRange(m_MaterialArray.GetList());

            o.InitObjectFromXml_Eigenschaften(m_Xml_Eigenschaften, m_Xml_EigenschaftenValue);
        }

        /// <summary>
        /// Mirror of InitObjectFromXml. Here the object fills the two property lists itself.
        /// </summary>
        public void InitXmlFromObject(CBaseGrafikObject o)
        {
            m_Xml_FGColor.Value = o._ForegroundColor;
            m_Xml_Name.Value = o.Name;

            m_MaterialArray.GetList().Clear();
            m_MaterialArray.GetList().AddRange(o.m_MaterialArray.GetList());

            o.InitXmlFromObject_Eigenschaften(m_Xml_Eigenschaften, m_Xml_EigenschaftenValue);
        }
    }

    /// <summary>
    /// Integer value element used for the dimension point indices; both members only pass through
    /// to XmlElementDataValueInteger.
    /// </summary>
    public class XmlElementDataValueIntegerHelper : XmlElementDataValueInteger
    {
        public XmlElementDataValueIntegerHelper(string _Name, int _InitialValue = 0) : base(_Name, _InitialValue) { int d = Value; }

        public override CSuccessResult ReadFrom(int MainVersion, XElement Parent)
        {
            return base.ReadFrom(MainVersion, Parent);
        }
    }

    /// <summary>
    /// Dimension line data: extra text, distance in font heights and in metres, and where its edge
    /// comes from. If the edge is in the shared edge list, "i" holds its index. Otherwise "i" is -1
    /// and each end point is stored either as a vertex index (p0/p1) or as coordinates
    /// (x0,y0/x1,y1).
    /// </summary>
    public class XmlElement_Bemassung : XmlElementComplexData
    {
        /// <summary>
        /// Builds exactly two slots per list, one for each end point. Slot 0 is named p0/x0/y0 and
        /// slot 1 is named p1/x1/y1, with -1 as the starting value.
        /// </summary>
        public XmlElement_Bemassung(string _Name) : base(_Name)
        {
            for (int i = 0; i < 2; i++)
            {
                m_Xml_IndexBemassungspunkt.Add(new XmlElementDataValueIntegerHelper($"p{i}", -1));
                m_Xml_CoordBemassungspunktX.Add(new XmlElementDataValueDouble($"x{i}", -1));
                m_Xml_CoordBemassungspunktY.Add(new XmlElementDataValueDouble($"y{i}", -1));
            }
        }

        public XmlElementDataValueString m_Xml_Text = new XmlElementDataValueString("t");

        public XmlElementDataValueInteger m_Xml_AbstandInFH = new XmlElementDataValueInteger("a");

        public XmlElementDataValueDouble m_Xml_AbstandInMtr = new XmlElementDataValueDouble("m");

        public XmlElementDataValueInteger m_Xml_Index = new XmlElementDataValueInteger("i", -1);

        public List<XmlElementDataValueIntegerHelper> m_Xml_IndexBemassungspunkt = new List<XmlElementDataValueIntegerHelper>();

        public List<XmlElementDataValueDouble> m_Xml_CoordBemassungspunktX = new List<XmlElementDataValueDouble>();

        public List<XmlElementDataValueDouble> m_Xml_CoordBemassungspunktY = new List<XmlElementDataValueDouble>();

        /// <summary>
        /// Registration order is t, a, m, i, then p0, x0, y0, p1, x1, y1.
        /// </summary>
        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            AddXmlElement(m_Xml_Text);
            AddXmlElement(m_Xml_AbstandInFH);
            AddXmlElement(m_Xml_AbstandInMtr);
            AddXmlElement(m_Xml_Index);
            for (int i = 0; i < 2; i++)
            {
                AddXmlElement(m_Xml_IndexBemassungspunkt[i]);
                AddXmlElement(m_Xml_CoordBemassungspunktX[i]);
                AddXmlElement(m_Xml_CoordBemassungspunktY[i]);
            }
        }

        /// <summary>
        /// Example: with i = 3 the dimension reuses AlleEdges[3] itself. With i = -1 a new edge is
        /// built from two loaded points, and that edge belongs to no shared list. Always returns
        /// OK.
        /// </summary>
        public CSuccessResult InitObjectFromXml(List<CEdge> AlleEdges, List<CVertex> AlleVertices, CBemassung b)
        {
            b.AbstandInFontHoehe = m_Xml_AbstandInFH.Value;
            b.AbstandInMeter = m_Xml_AbstandInMtr.Value;

            b.ZusatzText = m_Xml_Text.Value;
            int k = m_Xml_Index.Value;
            if (m_Xml_Index.Value < 0)
            {
                CVertex[] v = new CVertex[2];
                for (int i = 0; i < 2; i++)
                {
                    LoadVertex(i, out v[i], AlleVertices);
                }
                b.m_Edge = new CEdge(v[0], v[1]);
            }
            else
            {
                b.m_Edge = AlleEdges[k];
            }
            return CSuccessResult.OK();
        }
        /// <summary>
        /// All point slots are reset first (index -1, coordinates 0), so values from an item
        /// written earlier through the same element cannot carry over into this one.
        /// </summary>
        public CSuccessResult InitXmlFromObject(List<CEdge> AlleEdges, List<CVertex> AlleVertices, CBemassung b)
        {
            m_Xml_Text.Value = b.ZusatzText;
            m_Xml_AbstandInFH.Value = b.AbstandInFontHoehe;
            m_Xml_AbstandInMtr.Value = b.AbstandInMeter;

            m_Xml_Index.Value = AlleEdges.IndexOf(b.m_Edge);

            for (int i = 0; i < 2; i++)
            {
                m_Xml_IndexBemassungspunkt[i].Value = -1;
                m_Xml_CoordBemassungspunktX[i].Value = 0;
                m_Xml_CoordBemassungspunktY[i].Value = 0;
            }

            // Point slots are filled only when the edge is not found in AlleEdges; otherwise the
            // reset values are written.
            if (m_Xml_Index.Value < 0)
            {
                for (int i = 0; i < b.m_Edge.Vertices.Length; i++)
                {
                    SaveVertex(i, b.m_Edge.Vertices[i], AlleVertices);
                }
            }
            return CSuccessResult.OK();
        }

        /// <summary>
        /// Coordinates are stored only when the vertex is missing from the list; otherwise x and y
        /// keep 0 from the reset. Example: a free point (2.5, 1) gives p = -1, x = 2.5, y = 1.
        /// </summary>
        private void SaveVertex(int Index, CVertex v, List<CVertex> AlleVertices)
        {
            m_Xml_IndexBemassungspunkt[Index].Value = AlleVertices.IndexOf(v);

            if (m_Xml_IndexBemassungspunkt[Index].Value < 0)
            {
                m_Xml_CoordBemassungspunktX[Index].Value = v.x;
                m_Xml_CoordBemassungspunktY[Index].Value = v.y;
            }
        }

        /// <summary>
        /// A valid index reuses the shared vertex. Any other value, including -1 or an index past
        /// the end, gives a new vertex built from the stored coordinates. Example: p0 = 7 with five
        /// vertices gives a new vertex at (x0, y0).
        /// </summary>
        private void LoadVertex(int Index, out CVertex v, List<CVertex> AlleVertices)
        {
            int k = m_Xml_IndexBemassungspunkt[Index].Value;
            if (k >= 0 && k < AlleVertices.Count)
            {
                v = AlleVertices[k];
            }
            else
            {
                v = new CVertex();
                v.x = m_Xml_CoordBemassungspunktX[Index].Value;
                v.y = m_Xml_CoordBemassungspunktY[Index].Value;
            }
        }
    }

    /// <summary>
    /// List of dimension lines read and written through one XmlElement_Bemassung helper. GetList
    /// returns the list supplied by GetBemassung.
    /// </summary>
    public class XmlElement_Bemassungen : XmlElement_PolygonSet_ListData<CBemassung>
    {
        public XmlElement_Bemassungen(XmlElement_PolygonSet _Parent, string _Name) : base(_Parent, _Name, "IT") { }

        public override List<CBemassung> GetList()
        {
            return GetBemassung();
        }

        /// <summary>
        /// Reused for every write; replaced by a fresh instance on each read.
        /// </summary>
        private XmlElement_Bemassung m_SavePos = new XmlElement_Bemassung("");

        /// <summary>
        /// A fresh helper per read means no slot values survive from the previous item. The name is
        /// built from the list's Count at the moment this item is read.
        /// </summary>
        protected override CSuccessResult ReadChild(int MainVersion, XElement Parent, ref CBemassung item)
        {
            m_SavePos = new XmlElement_Bemassung("");
            CSuccessResult r1 = m_SavePos.ReadFrom(MainVersion, Parent);
            if (!CSuccessResult.Success(r1))
            {
                return r1;
            }

            m_SavePos.InitObjectFromXml(GetEdges(), GetVertices(), item);
            item.Name = CBemassung.FormatNewName(GetList().Count);

            return CSuccessResult.OK();
        }
        /// <summary>
        /// Fills the shared helper from the item, including its reset of the point slots, then
        /// writes the helper's registered elements into Parent. A failure from the fill is returned
        /// before anything is written.
        /// </summary>
        protected override CSuccessResult WriteChild(int MainVersion, XElement Parent, CBemassung item, bool bWriteAll)
        {
            CSuccessResult r1 = m_SavePos.InitXmlFromObject(GetEdges(), GetVertices(), item);
            if (!CSuccessResult.Success(r1))
            {
                return r1;
            }
            return m_SavePos.WriteChildren(MainVersion, Parent, bWriteAll);
        }
    }

    /// <summary>
    /// Edge data on top of the base graphic data: line width "ld", the line style "ls" as the int
    /// value of CDashLine.T_DashTyp, and vertex indices "pi" into the shared vertex list.
    /// </summary>
    public class XmlElement_Edge : XmlElement_BaseGrafikObject
    {
        public XmlElement_Edge(string _Name) : base(_Name) { }

        public XmlElementDataValueInteger m_Xml_LinienDicke = new XmlElementDataValueInteger("ld");

        public XmlElementDataValueInteger m_Xml_LinienStyle = new XmlElementDataValueInteger("ls");

        public XmlElementValueList_Integer m_Xml_Indices = new XmlElementValueList_Integer("pi", "IT");

        private List<int> VertexIndexList { get { return m_Xml_Indices.GetList(); } }

        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            base.UpdateComponentsForLoadOrSave(bSave, Version);
            AddXmlElement(m_Xml_LinienDicke);
            AddXmlElement(m_Xml_LinienStyle);
            AddXmlElement(m_Xml_Indices);
        }

        /// <summary>
        /// The base values, width and style are set before the checks, so on failure e keeps them.
        /// Exactly two indices are required, and each must lie inside AlleVertices. Example: pi =
        /// [0, 5] with five vertices fails on 5 after Vertices[0] has already been set.
        /// </summary>
        public CSuccessResult InitObjectFromXml(List<CVertex> AlleVertices, CEdge e)
        {
            InitObjectFromXml(e);
            e.Liniendicke = m_Xml_LinienDicke.Value;
            e.m_LinienStyle = (CDashLine.T_DashTyp)m_Xml_LinienStyle.Value;

            if (VertexIndexList.Count != 2)
            {
                return CSuccessResult.Fehler($"Edge hat {VertexIndexList.Count} vertices");
            }

            for (int i = 0; i < VertexIndexList.Count; i++)
            {
                int idx = VertexIndexList[i];
                if (idx < 0 || idx >= AlleVertices.Count)
                {
                    return CSuccessResult.Fehler($"Edge-Vertex Index {idx} not found in PolygonSet-Vertices");
                }
                e.Vertices[i] = AlleVertices[idx];
            }
            return CSuccessResult.OK();
        }

        /// <summary>
        /// The index list is cleared and then rebuilt in vertex order. If a vertex is missing, an
        /// error is returned and the list holds only the indices found before it.
        /// </summary>
        public CSuccessResult InitXmlFromObject(List<CVertex> AlleVertices, CEdge e)
        {
            InitXmlFromObject(e);
            m_Xml_LinienDicke.Value = e.Liniendicke;
            m_Xml_LinienStyle.Value = (int)e.m_LinienStyle;

            VertexIndexList.Clear();
            foreach (CVertex v in e.Vertices)
            {
                int idx = AlleVertices.IndexOf(v);
                if (idx < 0)
                {
                    return CSuccessResult.Fehler($"Edge-Vertex not found in PolygonSet-Vertices");
                }
                VertexIndexList.Add(idx);
            }
            return CSuccessResult.OK();
        }
    }

    /// <summary>
    /// Edge list using the same read/write pattern as the dimension list. WriteTo and ReadFrom only
    /// forward to the base class.
    /// </summary>
    public class XmlElement_Edges : XmlElement_PolygonSet_ListData<CEdge>
    {
        public XmlElement_Edges(XmlElement_PolygonSet _Parent, string _Name) : base(_Parent, _Name, "IT") { }

        public override List<CEdge> GetList()
        {
            return GetEdges();
        }

        private XmlElement_Edge m_SavePos = new XmlElement_Edge("");

        /// <summary>
        /// Returns the first failure, either from parsing the element or from resolving its vertex
        /// indices.
        /// </summary>
        protected override CSuccessResult ReadChild(int MainVersion, XElement Parent, ref CEdge item)
        {
            m_SavePos = new XmlElement_Edge("");
            CSuccessResult r1 = m_SavePos.ReadFrom(MainVersion, Parent);
            if (!CSuccessResult.Success(r1))
            {
                return r1;
            }

            r1 = m_SavePos.InitObjectFromXml(GetVertices(), item);
            if (!CSuccessResult.Success(r1))
            {
                return r1;
            }

            return CSuccessResult.OK();
        }
        protected override CSuccessResult WriteChild(int MainVersion, XElement Parent, CEdge item, bool bWriteAll)
        {
            CSuccessResult r1 = m_SavePos.InitXmlFromObject(GetVertices(), item);
            if (!CSuccessResult.Success(r1))
            {
                return r1;
            }
            return m_SavePos.WriteChildren(MainVersion, Parent, bWriteAll);
        }

        public override CSuccessResult WriteTo(int MainVersion, XElement Parent, bool bWriteAll)
        {
            return base.WriteTo(MainVersion, Parent, bWriteAll);
        }

        public override CSuccessResult ReadFrom(int MainVersion, XElement Parent)
        {
            return base.ReadFrom(MainVersion, Parent);
        }
    }

    /// <summary>
    /// Polygon data on top of the base graphic data: edge indices "ei", indices of subtraction
    /// polygons "afi", and the hatch style "ps" as the int value of T_HatchStyle.
    /// </summary>
    public class XmlElement_Polygon : XmlElement_BaseGrafikObject
    {
        public XmlElement_Polygon(string _Name) : base(_Name) { }

        public XmlElementValueList_Integer m_Xml_Indices = new XmlElementValueList_Integer("ei", "IT");
        public XmlElementValueList_Integer m_Xml_Abzugsflaechen_Indices = new XmlElementValueList_Integer("afi", "IT");

        public XmlElementDataValueInteger m_Xml_PolygonStyle = new XmlElementDataValueInteger("ps");

        private List<int> PolygonIndexList { get { return m_Xml_Indices.GetList(); } }
        private List<int> AbzugsflaechenIndexList { get { return m_Xml_Abzugsflaechen_Indices.GetList(); } }

        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            base.UpdateComponentsForLoadOrSave(bSave, Version);
            AddXmlElement(m_Xml_Indices);
            AddXmlElement(m_Xml_Abzugsflaechen_Indices);
            AddXmlElement(m_Xml_PolygonStyle);
        }

        /// <summary>
        /// Appends edges to p.Edges in stored order without clearing it first, and stops at the
        /// first bad index. Example: ei = [2, 0, 9] with four edges adds edges 2 and 0, then fails
        /// on 9.
        /// </summary>
        public CSuccessResult InitObjectFromXml(List<CEdge> AlleEdges, CPolygon p)
        {
            InitObjectFromXml(p);
            p.Style = (T_HatchStyle)m_Xml_PolygonStyle.Value;
            for (int i = 0; i < PolygonIndexList.Count; i++)
            {
                int idx = PolygonIndexList[i];
                if (idx < 0 || idx >= AlleEdges.Count)
                {
                    return CSuccessResult.Fehler($"Polygon-Edge Index {idx} not found in PolygonSet-Edges");
                }
                p.Edges.Add(AlleEdges[idx]);
            }
            return CSuccessResult.OK();
        }

        /// <summary>
        /// Sets only the edge indices and the style; the "afi" list is filled by the separate
        /// method below, which takes the polygon list.
        /// </summary>
        public CSuccessResult InitXmlFromObject(List<CEdge> AlleEdges, CPolygon p)
        {
            InitXmlFromObject(p);
            m_Xml_PolygonStyle.Value = (int)p.Style;

            PolygonIndexList.Clear();
            for (int i = 0; i < p.Edges.Count; i++)
            {
                int idx = AlleEdges.IndexOf(p.Edges[i]);
                if (idx < 0)
                {
                    return CSuccessResult.Fehler($"Polygon-Edge not found in PolygonSet-Edges");
                }
                PolygonIndexList.Add(idx);
            }
            return CSuccessResult.OK();
        }

        /// <summary>
        /// Stores each subtraction polygon as its index in AllePolygone and returns an error at the
        /// first one not found, leaving the indices added before it.
        /// </summary>
        public CSuccessResult InitXmlFromObject_Abzugsflaechen(List<CPolygon> AllePolygone, CPolygon p)
        {
            AbzugsflaechenIndexList.Clear();
            for (int i = 0; i < p.Abzugsflaechen.Count; i++)
            {
                int idx = AllePolygone.IndexOf(p.Abzugsflaechen[i]);
                if (idx < 0)
                {
                    return CSuccessResult.Fehler($"Polygon-Abzugsfläche not found in PolygonSet-Polygons");
                }
                AbzugsflaechenIndexList.Add(idx);
            }
            return CSuccessResult.OK();
        }
    }
}
