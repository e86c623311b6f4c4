using ObbeNex.XMLHelper;

namespace FenbeVan.Stammdaten
{
	/// <summary>
	/// Ein im Dokument gespeicherter Stammdatensatz. Der Wert ist nie null und wird unter dem
	/// eigenen XML-Namen gespeichert; ein zugewiesener Satz wird per XML in ihn kopiert.
	/// </summary>
	public class CStammdatenDocItem<T> where T : XmlElementComplexData, new()
	{
		private string m_XmlName;
		private T m_Item;

		public CStammdatenDocItem(string _XmlName)
		{
			m_XmlName = _XmlName;
			m_Item = CreateItem();
		}

		private T CreateItem()
		{
			T Item = new T();
			Item.m_XmlElementName = m_XmlName;
			return Item;
		}

		public T m_Value
		{
			get { return m_Item; }
			set
			{
				// Null (keine Auswahl) ergibt einen leeren Satz.
				T Item = CreateItem();
				if (value != null)
				{
					Item.CopyFromViaXml(value);
				}
				m_Item = Item;
			}
		}
	}
}
