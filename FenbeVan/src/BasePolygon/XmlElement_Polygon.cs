/*
 * Reads and writes a polygon set as XML. XmlElement_PolygonSet holds one list element each for
 * vertices, edges, polygons, dimensions and text objects, all filling or reading the shared ps. A
 * polygon refers to its Abzugsflaechen by index into the same polygon list, and a referenced
 * polygon may come later in the file. For that reason reading takes two passes: ReadChild stores
 * each polygon's index list, and ReadFrom turns the indices into references after all polygons
 * exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ObbeNex.XMLHelper;
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using ObbeNex.AlmeNo;

namespace FenbeVan.BasePolygon
{
	public class XmlElement_Polygons : XmlElement_PolygonSet_ListData<CPolygon>
	{
		/// <summary>
		/// Writing reuses this one instance for every polygon, refilling it from each item before
		/// its children are written.
		/// </summary>
		XmlElement_Polygon m_SavePos = new XmlElement_Polygon("");
		/// <summary>
		/// Holds one index list per polygon in read order, so position a belongs to polygon a in
		/// GetPolygone().
		/// </summary>
		List <XmlElementValueList_Integer> m_IndizesArrayJePosition = new List <XmlElementValueList_Integer>();

		public XmlElement_Polygons(XmlElement_PolygonSet _Parent, string _Name) : base(_Parent, _Name)
		{
		}

		public override List<CPolygon> GetList()
		{
			return GetPolygone();
		}

		protected override CSuccessResult ReadChild(int MainVersion, XElement Parent, ref CPolygon item)
		{
			// A fresh element per child keeps values from the previous polygon from carrying over.
			m_SavePos = new XmlElement_Polygon("");

			CSuccessResult Result = m_SavePos.ReadFrom(MainVersion, Parent);

			if (!CSuccessResult.Success(Result))
			{
				return Result;
			}

			// The polygon's edges are resolved against the edge list of the same polygon set.
			Result = m_SavePos.InitObjectFromXml(GetEdges(), item);

			if (!CSuccessResult.Success(Result))
			{
				return Result;
			}

			// The indices are copied into a list of their own because m_SavePos is replaced for
			// the next child. They can only be resolved once every polygon has been read.
			XmlElementValueList_Integer xml_NewAbzugsIndices = new XmlElementValueList_Integer("afi");

			xml_NewAbzugsIndices.GetList().AddRange(m_SavePos.m_Xml_Abzugsflaechen_Indices.GetList());

			m_IndizesArrayJePosition.Add(xml_NewAbzugsIndices);

			return CSuccessResult.OK(null);
		}

		protected override CSuccessResult WriteChild(int MainVersion, XElement Parent, CPolygon item, bool bWriteAll)
		{
			CSuccessResult Result = m_SavePos.InitXmlFromObject(GetEdges(), item);

			if (!CSuccessResult.Success(Result))
			{
				return Result;
			}

			// Writes the Abzugsflaechen as positions in the same polygon list, which is what
			// InitObjectFromXml_Abzugsflaechen resolves on reading.
			Result = m_SavePos.InitXmlFromObject_Abzugsflaechen(GetPolygone(), item);

			if (!CSuccessResult.Success(Result))
			{
				return Result;
			}

			return m_SavePos.WriteChildren(MainVersion, Parent, bWriteAll);
		}

		public override CSuccessResult WriteTo(int MainVersion, XElement Parent, bool bWriteAll)
		{
			return base.WriteTo(MainVersion, Parent, bWriteAll);
		}

		/// <summary>
		/// Adds the polygon at each index to p in list order, so a duplicate index is added twice
		/// and an empty list adds nothing. The first index outside 0..Count-1 ends the method with
		/// an error, and polygons added before it stay in p.
		/// </summary>
		CSuccessResult InitObjectFromXml_Abzugsflaechen(List<CPolygon> AllePolygone, XmlElementValueList_Integer Indizes, CPolygon p)
		{
			foreach (int Index in Indizes.GetList())
			{
				if ((Index < 0) || (Index >= AllePolygone.Count))
				{
					return CSuccessResult.Fehler(string.Format("Polygon-Abzugsfaeche Index {0} not found in PolygonSet-Polygons", Index));
				}

				p.Abzugsflaechen.Add(AllePolygone[Index]);
			}

			return CSuccessResult.OK(null);
		}

		public override CSuccessResult ReadFrom(int MainVersion, XElement Parent)
		{
			// Clearing first keeps index lists from an earlier read from shifting the positions.
			m_IndizesArrayJePosition.Clear();

			CSuccessResult Result = base.ReadFrom(MainVersion, Parent);

			if (!CSuccessResult.Success(Result))
			{
				return Result;
			}

			List<CPolygon> AllePolygone = GetPolygone();

			// Indices pair with polygons by position, so the counts must agree. Example: three
			// polygons with lists [], [0] and [0,1] give polygon 1 the polygon 0 and polygon 2
			// both 0 and 1.
			if (AllePolygone.Count != m_IndizesArrayJePosition.Count)
			{
				return CSuccessResult.Fehler("Anzahl Polygone/Indizes Abzüge Missmatch");
			}

			for (int a = 0; a < AllePolygone.Count; a++)
			{
				CPolygon p = AllePolygone[a];
				XmlElementValueList_Integer Indizes = m_IndizesArrayJePosition[a];

				Result = InitObjectFromXml_Abzugsflaechen(AllePolygone, Indizes, p);

				if (!CSuccessResult.Success(Result))
				{
					return Result;
				}
			}

			return CSuccessResult.OK(null);
		}
	}


	/// <summary>
	/// Groups the five list elements of one polygon set.
	/// </summary>
	public class XmlElement_PolygonSet : XmlElement_BaseGrafikObject
	{
		public XmlElement_Vertices m_Xml_Vertices;
		public XmlElement_Edges m_Xml_Edges;
		public XmlElement_Polygons m_Xml_Polygons;
		public XmlElement_Bemassungen m_Xml_Bemassungen;
		public XmlElement_TextObjects m_Xml_TextObjects;

		/// <summary>
		/// Every child list reaches this set through m_Parent, so reading fills it and writing
		/// reads from it.
		/// </summary>
		public CPolygonSet ps = new CPolygonSet();

		public XmlElement_PolygonSet(string _Name) : base(_Name)
		{
			// The short names become the XML element names, so changing one makes files written
			// before the change unreadable under the new name.
			m_Xml_Vertices = new XmlElement_Vertices(this, "PSV");
			m_Xml_Edges = new XmlElement_Edges(this, "PSE");
			m_Xml_Polygons = new XmlElement_Polygons(this, "PSP");

			m_Xml_TextObjects = new XmlElement_TextObjects(this, "PST");

			m_Xml_Bemassungen = new XmlElement_Bemassungen(this, "PSB");
		}

		protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
		{
			base.UpdateComponentsForLoadOrSave(bSave, Version);

			AddXmlElement(m_Xml_Vertices);
			AddXmlElement(m_Xml_Edges);
			AddXmlElement(m_Xml_Polygons);
			AddXmlElement(m_Xml_Bemassungen);
			AddXmlElement(m_Xml_TextObjects);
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
	/// Common base for the list elements, giving each one the lists of the parent's polygon set.
	/// </summary>
	public abstract class XmlElement_PolygonSet_ListData<T> : XmlElementListData<T> where T : new()
	{
		protected XmlElement_PolygonSet m_Parent;
		public abstract override List<T> GetList();

		public XmlElement_PolygonSet_ListData(XmlElement_PolygonSet _Parent, string _ListArrayName, string _ListElemName = "IT") : base(_ListArrayName, _ListElemName)
		{
			m_Parent = _Parent;
		}

		CPolygonSet GetPolygonSet()
		{
			return m_Parent.ps;
		}

		public List<CVertex> GetVertices()
		{
			return GetPolygonSet().Vertices;
		}

		public List<CEdge> GetEdges()
		{
			return GetPolygonSet().Edges;
		}

		public List<CPolygon> GetPolygone()
		{
			return GetPolygonSet().Polygone;
		}

		public List<CTextObject> GetTextObjects()
		{
			return GetPolygonSet().TextObjects;
		}

		public List<CBemassung> GetBemassung()
		{
			return GetPolygonSet().Bemassung;
		}
	}
}
