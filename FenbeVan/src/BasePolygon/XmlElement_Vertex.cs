/*
 * Maps a CVertex's three coordinates to XML values named x, y and z and back. It does this on top
 * of what the base graphic-object element stores.
 */
using System;
using ObbeNex.XMLHelper;
using ObbeNex.Base;
using FenbeVan.BasePolygon;

namespace FenbeVan.BasePolygon
{
	public class XmlElement_Vertex : XmlElement_BaseGrafikObject
	{
		public XmlElementDataValueDouble m_Xml_X = new XmlElementDataValueDouble("x", -1, 0);
		public XmlElementDataValueDouble m_Xml_Y = new XmlElementDataValueDouble("y", -1, 0);
		public XmlElementDataValueDouble m_Xml_Z = new XmlElementDataValueDouble("z", -1, 0);

		public XmlElement_Vertex(string _Name) : base(_Name)
		{
		}

		protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
		{
			base.UpdateComponentsForLoadOrSave(bSave, Version);

			AddXmlElement(m_Xml_X);
			AddXmlElement(m_Xml_Y);
			AddXmlElement(m_Xml_Z);
		}

		/// <summary>
		/// Zeroes x, y and z only; any values held by the base class are not touched here.
		/// </summary>
		public override void ResetForRead()
		{
			m_Xml_X.Value = 0;
			m_Xml_Y.Value = 0;
			m_Xml_Z.Value = 0;
		}

		/// <summary>
		/// Call after ReadFrom; it copies whatever values the element holds into v.
		/// </summary>
		public void InitObjectFromXml(CVertex v)
		{
			base.InitObjectFromXml(v);

			v.x = m_Xml_X.Value;
			v.y = m_Xml_Y.Value;
			v.z = m_Xml_Z.Value;
		}

		public void InitXmlFromObject(CVertex v)
		{
			base.InitXmlFromObject(v);

			m_Xml_X.Value = v.x;
			m_Xml_Y.Value = v.y;
			m_Xml_Z.Value = v.z;
		}
	}
}
