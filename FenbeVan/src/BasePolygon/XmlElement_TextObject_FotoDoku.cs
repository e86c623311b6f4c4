/*
 * Photo documentation element stored under the element name "f" inside a text object.
 */
using ObbeNex.XMLHelper;
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using ObbeNex.AlmeNo;

namespace FenbeVan.BasePolygon
{
	public class XmlElement_TextObject_FotoDoku : XmlElement_ReSyncVonPC_FotoDokuItem
	{
		public XmlElement_TextObject_FotoDoku() : base("f")
		{
		}
	}
}
