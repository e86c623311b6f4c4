/*
 * Wraps a list of XML file-list items and builds two sorted copies on demand. One is sorted by
 * file name case-insensitively, the other by timestamp with the newest first. Unlike
 * CFilesystemDateiliste, these are copies, so m_Dateien keeps its order. Setting m_Dateien
 * discards both copies; changing items inside the list does not, and the cached order then stays
 * stale.
 */
using System;
using System.Collections.Generic;
using WebServerBase.XMLElement;

namespace WebServerBase.Base
{
	public class CXmlElementDateiliste
	{
		public List<XmlElement_Dateiliste_Item> _DateienSortiertNachDateiname;
		public List<XmlElement_Dateiliste_Item> _DateienSortiertNachZeitstempelJungAlt;

		public List<XmlElement_Dateiliste_Item> _Dateien;

		public List<XmlElement_Dateiliste_Item> m_DateienSortiertNachDateiname
		{
			get
			{
				if (_DateienSortiertNachDateiname == null)
				{
					// A null source list leaves the sorted view null.
					_DateienSortiertNachDateiname = _Dateien == null ? null : new List<XmlElement_Dateiliste_Item>(_Dateien);
					_DateienSortiertNachDateiname?.Sort(new CDateinameComperator());
				}
				return _DateienSortiertNachDateiname;
			}
		}

		public List<XmlElement_Dateiliste_Item> m_DateienSortiertNachZeitstempelJungAlt
		{
			get
			{
				if (_DateienSortiertNachZeitstempelJungAlt == null)
				{
					_DateienSortiertNachZeitstempelJungAlt = _Dateien == null ? null : new List<XmlElement_Dateiliste_Item>(_Dateien);
					_DateienSortiertNachZeitstempelJungAlt?.Sort(new CZeitstempelJungAltComperator());
				}
				return _DateienSortiertNachZeitstempelJungAlt;
			}
		}

		public List<XmlElement_Dateiliste_Item> m_Dateien
		{
			get
			{
				return _Dateien;
			}
			set
			{
				_Dateien = value;
				_DateienSortiertNachDateiname = null;
				_DateienSortiertNachZeitstempelJungAlt = null;
			}
		}

		/// <summary>
		/// Uses a temporary item with only the file name set, because the name comparator reads
		/// nothing else. The result is null when the name is absent.
		/// </summary>
		public XmlElement_Dateiliste_Item Find(string FName)
		{
			XmlElement_Dateiliste_Item temp = new XmlElement_Dateiliste_Item();
			temp.m_XmlFName.Value = FName;
			int iPos = m_DateienSortiertNachDateiname.BinarySearch(temp, new CDateinameComperator());
			if (iPos < 0)
			{
				return null;
			}
			return m_DateienSortiertNachDateiname[iPos];
		}

		private class CDateinameComperator : IComparer<XmlElement_Dateiliste_Item>
		{
			public int Compare(XmlElement_Dateiliste_Item lhs, XmlElement_Dateiliste_Item rhs)
			{
				return ObbeNex.Base.CCompare.CompareNoCase(lhs.m_XmlFName.Value, rhs.m_XmlFName.Value);
			}
		}

		private class CZeitstempelJungAltComperator : IComparer<XmlElement_Dateiliste_Item>
		{
			public int Compare(XmlElement_Dateiliste_Item lhs, XmlElement_Dateiliste_Item rhs)
			{
				// The sign flip makes the order descending. For example, a 10:00 item against a
				// 09:00 item gives CompareTo 1, negated to -1, so 10:00 sorts first.
				return -lhs.m_XmlZeitstempel.Value.CompareTo(rhs.m_XmlZeitstempel.Value);
			}
		}
	}
}
