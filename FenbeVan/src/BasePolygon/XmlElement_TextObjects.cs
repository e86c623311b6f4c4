/*
 * List element for the text objects of a polygon set. Each child is read into a fresh
 * XmlElement_TextObject and then copied into the item. Writing reuses one instance, refilled from
 * each item before its children are written.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using ObbeNex.XMLHelper;
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using ObbeNex.AlmeNo;

namespace FenbeVan.BasePolygon
{
	public class XmlElement_TextObjects : XmlElement_PolygonSet_ListData<CTextObject>
	{
		XmlElement_TextObject m_SavePos = new XmlElement_TextObject("");

		public XmlElement_TextObjects(XmlElement_PolygonSet _Parent, string _Name) : base(_Parent, _Name)
		{
		}

		public override List<CTextObject> GetList()
		{
			return GetTextObjects();
		}

		protected override CSuccessResult ReadChild(int MainVersion, XElement Parent, ref CTextObject item)
		{
			// A new instance per child keeps one text object's values from leaking into the next.
			m_SavePos = new XmlElement_TextObject("");

			CSuccessResult Result = m_SavePos.ReadFrom(MainVersion, Parent);

			if (!CSuccessResult.Success(Result))
			{
				return Result;
			}

			// Copying cannot report failure, so a child counts as read once ReadFrom succeeds.
			m_SavePos.InitObjectFromXml(item);

			return CSuccessResult.OK(null);
		}

		protected override CSuccessResult WriteChild(int MainVersion, XElement Parent, CTextObject item, bool bWriteAll)
		{
			m_SavePos.InitXmlFromObject(item);

			return m_SavePos.WriteChildren(MainVersion, Parent, bWriteAll);
		}
	}
}
