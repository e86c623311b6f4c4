/*
 * Provides XML building blocks for data classes that load and save through XElement trees.
 * XmlElementValueList<T> reads and writes a list as child elements, and its subclasses decide how
 * each item is converted: strings, integers, doubles, 14-digit timestamps, or complex data objects
 * that write themselves. XmlElementDataValueZeitstempel holds a DateTime stored as yyyyMMddHHmmss
 * and splits it into date and time parts for display. XmlElementRoot checks that a document has a
 * single root element of the expected name, and the Stammdaten base classes expose names, bit
 * arrays and date headers for list views.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using ObbeNex.Base;
using ObbeNex.DocView;

namespace ObbeNex.XMLHelper
{
	/// <summary>
	/// Timestamp value stored in XML as 14 digits: four for the year, then two each for month, day,
	/// hour, minute and second.
	/// </summary>
	public class XmlElementDataValueZeitstempel : XmlElementDataValue
	{
		public DateTime _Value;

		public XmlElementDataValueZeitstempel(string _Name) : base(_Name)
		{
		}

		public DateTime Value
		{
			set
			{
				_Value = value;
			}

			get
			{
				DateTime tmpVal = _Value;
				return tmpVal;
			}
		}

		/// <summary>
		/// Datum and Zeit split the stored value into date and time parts, dropping anything below
		/// a second.
		/// </summary>
		public T_Datum Datum
		{
			get
			{
				DateTime tmpVal = _Value;
				return new T_Datum(tmpVal.Day, tmpVal.Month, tmpVal.Year);
			}
		}

		public T_Zeit Zeit
		{
			get
			{
				DateTime tmpVal = _Value;
				return new T_Zeit(tmpVal.Hour, tmpVal.Minute, tmpVal.Second);
			}
		}

		/// <summary>
		/// Every field has a fixed width and HH is the 24-hour clock, so any four-digit year yields
		/// exactly the 14 characters the parser expects.
		/// </summary>
		public static string GetZeitstempelAsString(DateTime Value)
		{
			return string.Format("{0:yyyyMMddHHmmss}", Value);
		}

		/// <summary>
		/// On any failure the result is a default DateTime and SuccessResult holds the error, so
		/// callers must check SuccessResult rather than the date.
		/// </summary>
		public static DateTime SetZeitstempelFromString(int MainVersion, string Val, out CSuccessResult SuccessResult)
		{
			DateTime RetValue = new DateTime();
			if (Val.Length != 14)
			{
				SuccessResult = CSuccessResult.Fehler("Zeitstempel {0} hat nicht 14 Ziffern", Val);
				return RetValue;
			}
			// ID is the read position, passed by reference to each GetPart call with the field
			// width; the widths 4+2+2+2+2+2 add up to the 14 checked above.
			int ID = 0;
			int Jahr, Monat, Tag, Stunde, Minute, Sekunde;
			SuccessResult = CCommon.GetPart(Val, ref ID, 4, out Jahr);
			if (!CSuccessResult.Success(SuccessResult))
			{
				return RetValue;
			}
			SuccessResult = CCommon.GetPart(Val, ref ID, 2, out Monat);
			if (!CSuccessResult.Success(SuccessResult))
			{
				return RetValue;
			}
			SuccessResult = CCommon.GetPart(Val, ref ID, 2, out Tag);
			if (!CSuccessResult.Success(SuccessResult))
			{
				return RetValue;
			}
			SuccessResult = CCommon.GetPart(Val, ref ID, 2, out Stunde);
			if (!CSuccessResult.Success(SuccessResult))
			{
				return RetValue;
			}
			SuccessResult = CCommon.GetPart(Val, ref ID, 2, out Minute);
			if (!CSuccessResult.Success(SuccessResult))
			{
				return RetValue;
			}
			SuccessResult = CCommon.GetPart(Val, ref ID, 2, out Sekunde);
			if (!CSuccessResult.Success(SuccessResult))
			{
				return RetValue;
			}
			// Digits that parse but form no valid date, such as month 13, make the DateTime
			// constructor throw ArgumentOutOfRangeException instead of returning an error result.
			return new DateTime(Jahr, Monat, Tag, Stunde, Minute, Sekunde);
		}

		protected override CSuccessResult SetValueFromString(int MainVersion, string Val)
		{
			CSuccessResult SuccessResult;
			// Value is assigned even when parsing fails, so a failed read leaves the default
			// DateTime in place.
			Value = SetZeitstempelFromString(MainVersion, Val, out SuccessResult);
			return SuccessResult;
		}

		protected override string GetValueAsString()
		{
			return GetZeitstempelAsString(Value);
		}

		/// <summary>
		/// Built fresh from Datum on each access.
		/// </summary>
		public CDatumKlassifikation DatumKlassifikation
		{
			get
			{
				DateTime tmpVal = _Value;
				return new CDatumKlassifikation(Datum);
			}
		}

		public string GetZeitstempelAlsText()
		{
			// Timestamps from today or yesterday show only the time, such as 14:05; older ones
			// show day and month in dd.MM form.
			return String.Format(DatumKlassifikation.GetKlassifikation_Heute() || DatumKlassifikation.GetKlassifikation_Gestern() ? "{0:HH:mm}" : "{0:dd.MM}", Value);
		}
	}

	/// <summary>
	/// List of items of any type with a parameterless constructor; CreateNew gives a fresh instance
	/// for each read item instead of the base class's default(T), which is null for class types.
	/// </summary>
	public abstract class XmlElementListData<T> : XmlElementValueList<T>
		where T : new()
	{
		public XmlElementListData(string _ListArrayName, string _ListElemName = "IT") : base (_ListArrayName, _ListElemName)
		{
		}

		protected override T CreateNew()
		{
			return new T();
		}
	}

	/// <summary>
	/// Root element of a document; which children it loads or saves is decided by the owning
	/// XmlLoadAndSave through UpdateRootComponents.
	/// </summary>
	public class XmlElementRoot : XmlElementComplexData
	{
		private XmlLoadAndSave m_Parent;

		public XmlElementRoot(XmlLoadAndSave _Parent, string _Name) : base(_Name)
		{
			m_Parent = _Parent;
		}

		protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
		{
			m_Parent.UpdateRootComponents(this, bSave, Version);
		}

		/// <summary>
		/// Only element nodes are counted, so comments and processing instructions beside the root
		/// are ignored; zero or several elements fail.
		/// </summary>
		public CSuccessResult Init(System.Xml.Linq.XDocument Parent, out System.Xml.Linq.XElement RootElem)
		{
			RootElem = null;
			var Nodes = Parent.Nodes();
			if (Nodes == null)
			{
				return CSuccessResult.Fehler("Root-Element fehlt");
			}
			List<System.Xml.Linq.XElement> ElemNodes = new List<System.Xml.Linq.XElement>();
			foreach (var Node in Nodes)
			{
				if (Node is System.Xml.Linq.XElement)
				{
					ElemNodes.Add((System.Xml.Linq.XElement)Node);
				}
			}
			if (ElemNodes.Count != 1)
			{
				return CSuccessResult.Fehler("Root-Element nicht eindeutig");
			}
			RootElem = ElemNodes[0];
			// RootElem is already set when this name check fails; the comparison goes through
			// CCompare.CompareNoCase.
			if (CCompare.CompareNoCase(RootElem.Name.LocalName, m_XmlElementName) != 0)
			{
				return CSuccessResult.Fehler(string.Format("Root-Element ist nicht {0}", m_XmlElementName));
			}
			return CSuccessResult.OK();
		}
	}

	/// <summary>
	/// Master data item for list views; m_ListItem exposes GetName as a bindable property.
	/// </summary>
	public abstract class XmlElementStammdaten : CStammdatenListViewItem
	{
		public abstract string GetName();

		public string m_ListItem
		{
			get
			{
				return GetName();
			}
		}

		public XmlElementStammdaten(string _Name) : base(_Name)
		{
		}

		protected virtual XmlElementDataValueString GetBitArrayText()
		{
			return null;
		}

		/// <summary>
		/// Items without bit array text give null rather than an empty bit array.
		/// </summary>
		public override CBitArray GetBitArray()
		{
			XmlElementDataValueString Text = GetBitArrayText();
			if (Text == null)
			{
				return null;
			}
			return new CBitArray(Text.Value);
		}
	}

	/// <summary>
	/// Each timestamp property calls GetXmlZeitstempel anew, so the subclass decides which stored
	/// value is shown.
	/// </summary>
	public abstract class XmlElementStammdatenMitZeitstempel : XmlElementStammdaten, IItemMitZeitstempel
	{
		protected abstract XmlElementDataValueZeitstempel GetXmlZeitstempel();

		public XmlElementDataValueZeitstempel XmlZeitstempel
		{
			get
			{
				return GetXmlZeitstempel();
			}
		}

		/// <summary>
		/// Header visibility is a plain field that callers set, visible by default;
		/// m_IstUeberschriftSichtbar reads it.
		/// </summary>
		public bool _IstUeberschriftSichtbar = true;
		public XmlElementStammdatenMitZeitstempel(string _Name) : base(_Name)
		{
		}

		public T_Datum m_Zeitstempel_Datum
		{
			get
			{
				return XmlZeitstempel.Datum;
			}
		}

		public T_Zeit m_Zeitstempel_Zeit
		{
			get
			{
				return XmlZeitstempel.Zeit;
			}
		}

		public DateTime GetZeitstempel()
		{
			return XmlZeitstempel.Value;
		}

		public string m_UeberschriftText
		{
			get
			{
				return GetUeberschriftText();
			}
		}

		protected virtual string GetUeberschriftText()
		{
			return XmlZeitstempel.DatumKlassifikation.GetDatumHeader();
		}

		public bool m_IstUeberschriftSichtbar
		{
			get
			{
				return IstUeberschriftSichtbar();
			}
		}

		private bool IstUeberschriftSichtbar()
		{
			return _IstUeberschriftSichtbar;
		}
	}

	/// <summary>
	/// List of structure tree items under the element "SBaum"; the empty item name given here is
	/// replaced by the item's own element name through GetListElemName.
	/// </summary>
	public class XmlElementStrukturbaum : XmlElementValueList_ComplexData<XmlElementStrukturbaumItem>
	{
		public XmlElementStrukturbaum() : base(XmlElementStrukturbaumItem.XMLName_Strukturbaum, "")
		{
		}
	}

	public class XmlElementStrukturbaumItem : XmlElementComplexData
	{
		public static readonly string XMLName_Strukturbaum = "SBaum";

		public static readonly string XMLName_StrukturbaumItem = "IT";
		public static readonly string XMLName_StrukturbaumItem_Name = "N";
		public static readonly string XMLName_StrukturbaumItem_Parent = "P";

		public XmlElementDataValueString m_XmlBezeichnung = new XmlElementDataValueString(XMLName_StrukturbaumItem_Name);
		public XmlElementDataValueInteger m_XmlParentIndex = new XmlElementDataValueInteger(XMLName_StrukturbaumItem_Parent, 0);

		public XmlElementStrukturbaumItem() : base(XMLName_StrukturbaumItem)
		{
		}

		/// <summary>
		/// Registers name and parent index as the item's child elements for both loading and
		/// saving.
		/// </summary>
		protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
		{
			AddXmlElement(m_XmlBezeichnung);
			AddXmlElement(m_XmlParentIndex);
		}
	}

	/// <summary>
	/// Base for a list mapped to XML; GetListElemName decides the layout: a non-empty item name
	/// means a wrapper element named after the list with one item element per entry, an empty one
	/// means each entry becomes its own element named after the list, directly under the parent.
	/// </summary>
	public abstract class XmlElementValueList<T> : XmlElementDataBase
	{
		private string m_ListElemName;
		private List<T> _List = new List<T>();
		// Attention! Attribut m_bPlainDirectXmlListe wird dynamisch ein- und ausgeschaltet!
		public bool m_bPlainDirectXmlListe = false;

		public XmlElementValueList(string _ListArrayName, string _ListElemName = "IT") : base(_ListArrayName)
		{
			m_ListElemName = _ListElemName;
		}

		public virtual List<T> GetList()
		{
			return _List;
		}

		protected virtual string GetListElemName()
		{
			return m_ListElemName;
		}

		protected virtual T CreateNew()
		{
			return default(T);
		}

		/// <summary>
		/// The item is added only when ReadChild succeeds, so a failed item never appears in the
		/// list.
		/// </summary>
		protected CSuccessResult ReadAndAdd(List<T> Liste, int MainVersion, System.Xml.Linq.XElement Parent)
		{
			T item = CreateNew();
			CSuccessResult Res = ReadChild(MainVersion, Parent, ref item);
			if (CSuccessResult.Success(Res))
			{
				Liste.Add(item);
			}
			return Res;
		}

		public override CSuccessResult ReadFrom(int MainVersion, System.Xml.Linq.XElement Parent)
		{
			CSuccessResult Res;
			string XmlItemName = GetListElemName();
			List<T> Liste = GetList();
			// With no item name, Parent itself is one item, and it is appended without clearing
			// the list, unlike the path below.
			if(string.IsNullOrEmpty(XmlItemName))
			{
				return ReadAndAdd(Liste, MainVersion, Parent);
			}

			// Names are compared upper-cased, so "it" and "IT" both match.
			XmlItemName = XmlItemName.ToUpper();
			Liste.Clear();
			var Nodes = Parent.Nodes();
			// Non-element nodes such as text or comments are skipped; an element with another name
			// fails the whole read, and items read before any failure stay in the list.
			foreach (var Node in Nodes)
			{
				if (Node is System.Xml.Linq.XElement)
				{
					System.Xml.Linq.XElement ChildElem = (System.Xml.Linq.XElement)Node;
					if (!ChildElem.Name.LocalName.ToUpper().Equals(XmlItemName))
					{
						return CSuccessResult.Fehler("Liste darf nur " + XmlItemName + "-Elemente enthalten!");
					}
					Res = ReadAndAdd(Liste, MainVersion, ChildElem);
					if (!CSuccessResult.Success(Res))
					{
						return Res;
					}
				}
			}
			return CSuccessResult.OK();
		}

		protected virtual bool HasDirectChildrenList()
		{
			return string.IsNullOrEmpty(GetListElemName());
		}

		protected virtual System.Xml.Linq.XElement CreateParentForItem(System.Xml.Linq.XElement Parent)
		{
			// Each item gets its own element, named after the list when there is no item name,
			// otherwise after the item name.
			System.Xml.Linq.XElement NewElemForItem = new System.Xml.Linq.XElement(HasDirectChildrenList() ? m_XmlElementName : GetListElemName());
			Parent.Add(NewElemForItem);
			return NewElemForItem;
		}

		protected abstract CSuccessResult WriteChild(int MainVersion, System.Xml.Linq.XElement Parent, T item, bool bWriteAll);

		public override CSuccessResult WriteTo(int MainVersion, System.Xml.Linq.XElement Parent, bool bWriteAll)
		{
			string XmlItemName = GetListElemName();
			List<T> Liste = GetList();
			System.Xml.Linq.XElement ListenParentElem;
			// Example: list "L" with item name "IT" and integer values 1 and 2 writes
			// <L><IT>1</IT><IT>2</IT></L>; with m_bPlainDirectXmlListe set the <L> wrapper is left
			// out.
			if (m_bPlainDirectXmlListe || HasDirectChildrenList())
			{
				ListenParentElem = Parent;
			}
			else
			{
				ListenParentElem = new System.Xml.Linq.XElement(m_XmlElementName);
				Parent.Add(ListenParentElem);
			}
			CSuccessResult Res;
			// Writing stops at the first failing item, leaving the elements written so far in
			// Parent.
			foreach (var item in Liste)
			{
				System.Xml.Linq.XElement NewElemForItem = CreateParentForItem(ListenParentElem);
				Res = WriteChild(MainVersion, NewElemForItem, item, bWriteAll);
				if (!CSuccessResult.Success(Res))
				{
					return Res;
				}
			}
			return CSuccessResult.OK();
		}

		protected abstract CSuccessResult ReadChild(int MainVersion, System.Xml.Linq.XElement Parent, ref T item);

		/// <summary>
		/// Both Init methods copy the element references, not the items, so for reference types
		/// both lists share the same objects.
		/// </summary>
		public void InitObjectFromXml(List<T> Dest)
		{
			List<T> Liste = GetList();
			Dest.Clear();
			foreach (T item in Liste) Dest.Add(item);
		}

		public void InitXmlFromObject(List<T> Src)
		{
			List<T> Liste = GetList();
			Liste.Clear();
			foreach (T item in Src) Liste.Add(item);
		}

		public override void ResetForRead()
		{
			_List.Clear();
		}

		/// <summary>
		/// The flag is on only during the base call, so any WriteTo run by it places items directly
		/// under the given parent without the list wrapper.
		/// </summary>
		public override string GetAsXMLString(int MainVersion = 1)
		{
			m_bPlainDirectXmlListe = true;
			string Res = base.GetAsXMLString(MainVersion);
			m_bPlainDirectXmlListe = false;
			return Res;
		}

		/// <summary>
		/// Copies by writing each item of the other list into a temporary element and reading it
		/// back into a new item, so items are copied rather than shared; a list of another type
		/// gives false, the same list gives true unchanged.
		/// </summary>
		public override bool CopyFromViaXml(XmlElementDataBase _Other, int MainVersion = 1)
		{
			XmlElementValueList<T> Other = _Other as XmlElementValueList<T>;
			if(Other == null)
			{
				return false;
			}
			if(Other == this)
			{
				return true;
			}
			bool Res = true;
			_List.Clear();
			foreach(T item in Other.GetList())
			{
				T item2 = CreateNew();
				// An item that fails to write or read is left out and the result turns false,
				// while the remaining items are still copied.
				System.Xml.Linq.XElement PlainElem = new System.Xml.Linq.XElement("IT");
				if (CSuccessResult.Success(WriteChild(MainVersion, PlainElem, item, true)))
				{
					if (CSuccessResult.Success(ReadChild(MainVersion, PlainElem, ref item2)))
					{
						_List.Add(item2);
					}
					else
					{
						Res = false;
					}
				}
				else
				{
					Res = false;
				}
			}
			return Res;
		}
	}

	/// <summary>
	/// List of complex data objects that read and write themselves; the item element name comes
	/// from a default instance, so the name passed to the constructor is not used for item
	/// elements.
	/// </summary>
	public class XmlElementValueList_ComplexData<T> : XmlElementListData<T>
		where T : XmlElementComplexData, new()
	{
		private T _DefaultValue;

		public XmlElementValueList_ComplexData(string _ListArrayName, string _ListElemName = "") : base (_ListArrayName, _ListElemName)
		{
		}

		private T GetDefaultValue()
		{
			// The default instance is created once and kept, only to ask for its element name.
			if(_DefaultValue == null)
			{
				_DefaultValue = CreateNew();
			}
			return _DefaultValue;
		}

		protected override string GetListElemName()
		{
			return GetDefaultValue().m_XmlElementName;
		}

		protected override System.Xml.Linq.XElement CreateParentForItem(System.Xml.Linq.XElement Parent)
		{
			// Normally the item's own WriteTo receives the list element itself; only when the
			// default item has an empty element name and plain mode is off does the base create an
			// element per item.
			if (!m_bPlainDirectXmlListe && HasDirectChildrenList())
			{
				return base.CreateParentForItem(Parent);
			}
			else
			{
				return Parent;
			}
		}

		protected override CSuccessResult WriteChild(int MainVersion, System.Xml.Linq.XElement Parent, T item, bool bWriteAll)
		{
			return item.WriteTo(MainVersion, Parent, bWriteAll);
		}

		protected override CSuccessResult ReadChild(int MainVersion, System.Xml.Linq.XElement Parent, ref T item)
		{
			return item.ReadFrom(MainVersion, Parent);
		}
	}

	public class XmlElementValueList_Double : XmlElementValueList<double>
	{
		public XmlElementValueList_Double(string _Name) : base(_Name)
		{
		}

		protected override CSuccessResult ReadChild(int MainVersion, System.Xml.Linq.XElement Parent, ref double item)
		{
			// Always reports success; item holds whatever GetValueFromString produced.
			CCommon.GetValueFromString(Parent.Value, out item);
			return CSuccessResult.OK();
		}

		protected override CSuccessResult WriteChild(int MainVersion, System.Xml.Linq.XElement Parent, double item, bool bWriteAll)
		{
			// The number is formatted with the current culture's settings.
			Parent.Value = string.Format("{0}", item);
			return CSuccessResult.OK();
		}
	}

	public class XmlElementValueList_Integer : XmlElementValueList<int>
	{
		public XmlElementValueList_Integer(string _Name, string _ListElemName = "IT") : base(_Name, _ListElemName)
		{
		}

		protected override CSuccessResult ReadChild(int MainVersion, System.Xml.Linq.XElement Parent, ref int item)
		{
			int tmp;
			// A non-number fails the read with the text found, and item keeps its old value.
			if(!int.TryParse(Parent.Value, out tmp))
			{
				return CSuccessResult.Fehler(string.Format("int erwartet. gefunden: {0}", Parent.Value));
			}
			item = tmp;
			return CSuccessResult.OK();
		}

		protected override CSuccessResult WriteChild(int MainVersion, System.Xml.Linq.XElement Parent, int item, bool bWriteAll)
		{
			Parent.Value = string.Format("{0}", item);
			return CSuccessResult.OK();
		}
	}

	public class XmlElementValueList_String : XmlElementValueList<string>
	{
		public XmlElementValueList_String(string _Name, string _ListElemName = "IT") : base(_Name, _ListElemName)
		{
		}

		protected override CSuccessResult ReadChild(int MainVersion, System.Xml.Linq.XElement Parent, ref string item)
		{
			// The element's full text content is taken as it is.
			item = Parent.Value;
			return CSuccessResult.OK();
		}

		protected override CSuccessResult WriteChild(int MainVersion, System.Xml.Linq.XElement Parent, string item, bool bWriteAll)
		{
			Parent.Value = item;
			return CSuccessResult.OK();
		}
	}

	public class XmlElementValueList_Zeitstempel : XmlElementValueList<DateTime>
	{
		public XmlElementValueList_Zeitstempel(string _ListArrayName, string _ListElemName) : base(_ListArrayName, _ListElemName)
		{
		}
		protected override CSuccessResult ReadChild(int MainVersion, System.Xml.Linq.XElement Parent, ref DateTime item)
		{
			CSuccessResult Res;
			// Uses the same 14-digit format as single timestamp values, and parse errors are
			// passed on to the caller.
			item = XmlElementDataValueZeitstempel.SetZeitstempelFromString(MainVersion, Parent.Value, out Res);
			return Res;
		}

		protected override CSuccessResult WriteChild(int MainVersion, System.Xml.Linq.XElement Parent, DateTime item, bool bWriteAll)
		{
			Parent.Value = XmlElementDataValueZeitstempel.GetZeitstempelAsString(item);
			return CSuccessResult.OK();
		}
	}
}
