/*
 * List element for the vertices of a polygon set, reading each child into a fresh
 * XmlElement_Vertex and copying it into the item. Writing reuses a single XmlElement_Vertex
 * refilled from each vertex. The ReadFrom and WriteTo overrides only pass the call on to the base
 * list.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using ObbeNex.XMLHelper;
using ObbeNex.Base;
using FenbeVan.BasePolygon;

namespace FenbeVan.BasePolygon
{
	public class XmlElement_Vertices : XmlElement_PolygonSet_ListData<CVertex>
	{
		XmlElement_Vertex m_SavePos = new XmlElement_Vertex("");

		public XmlElement_Vertices(XmlElement_PolygonSet _Parent, string _Name) : base(_Parent, _Name)
		{
		}

		public override List<CVertex> GetList()
		{
			return GetVertices();
		}

		protected override CSuccessResult ReadChild(int MainVersion, XElement Parent, ref CVertex item)
		{
			// A new instance per child keeps one vertex's values from carrying over to the next.
			m_SavePos = new XmlElement_Vertex("");

			CSuccessResult Result = m_SavePos.ReadFrom(MainVersion, Parent);

			if (!CSuccessResult.Success(Result))
			{
				return Result;
			}

			// Copying cannot fail, so a successful ReadFrom means the vertex has been read.
			m_SavePos.InitObjectFromXml(item);

			return CSuccessResult.OK(null);
		}

		protected override CSuccessResult WriteChild(int MainVersion, XElement Parent, CVertex item, bool bWriteAll)
		{
			// Fills the shared instance from this vertex just before its children are written, so
			// each write uses only this vertex's values.
			m_SavePos.InitXmlFromObject(item);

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
}
