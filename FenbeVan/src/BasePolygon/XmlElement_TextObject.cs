/*
 * Maps one CTextObject to XML values and back: position, angle in radians, text, graphic flag and
 * a photo documentation item. UpdateComponentsForLoadOrSave registers the values,
 * InitObjectFromXml copies them into an object after reading, and InitXmlFromObject fills them
 * from an object before writing.
 */
using System;
using ObbeNex.XMLHelper;
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using ObbeNex.AlmeNo;

namespace FenbeVan.BasePolygon
{
	public class XmlElement_TextObject : XmlElement_BaseGrafikObject
	{
		public XmlElementDataValueDouble m_Xml_X = new XmlElementDataValueDouble("x", -1, 0);
		public XmlElementDataValueDouble m_Xml_Y = new XmlElementDataValueDouble("y", -1, 0);
		/// <summary>
		/// The value is taken from and written to m_WinkelInRadian unchanged, so it is stored in
		/// radians.
		/// </summary>
		public XmlElementDataValueDouble m_Xml_Winkel = new XmlElementDataValueDouble("w", -1, 0);
		public XmlElementDataValueString m_Xml_Text = new XmlElementDataValueString("t");
		public XmlElementDataValueBoolean m_Xml_IstGrafikElement = new XmlElementDataValueBoolean("g", false);

		public XmlElement_TextObject_FotoDoku m_FotoDoku = new XmlElement_TextObject_FotoDoku();

		public XmlElement_TextObject(string _Name) : base(_Name)
		{
		}

		protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
		{
			base.UpdateComponentsForLoadOrSave(bSave, Version);

			AddXmlElement(m_Xml_X);
			AddXmlElement(m_Xml_Y);
			AddXmlElement(m_Xml_Winkel);
			AddXmlElement(m_Xml_Text);
			AddXmlElement(m_Xml_IstGrafikElement);

			AddXmlElement(m_FotoDoku);
		}

		public void InitObjectFromXml(CTextObject t)
		{
			base.InitObjectFromXml(t);

			t.x = m_Xml_X.Value;
			t.y = m_Xml_Y.Value;
			t.m_WinkelInRadian = m_Xml_Winkel.Value;
			t.m_Text = m_Xml_Text.Value;
			t.m_IstGrafikElement = m_Xml_IstGrafikElement.Value;

			// The photo data is copied through its XML form rather than field by field.
			t.m_FotoDoku.CopyFromViaXml(m_FotoDoku, 1);
		}

		public void InitXmlFromObject(CTextObject t)
		{
			base.InitXmlFromObject(t);

			m_Xml_X.Value = t.x;
			m_Xml_Y.Value = t.y;
			m_Xml_Winkel.Value = t.m_WinkelInRadian;
			m_Xml_Text.Value = t.m_Text;
			m_Xml_IstGrafikElement.Value = t.m_IstGrafikElement;

			// Writing copies the object's photo data into the XML element, the opposite direction
			// to reading.
			m_FotoDoku.CopyFromViaXml(t.m_FotoDoku, 1);
		}
	}
}
