/*
 * Image page that steps through the photos of a CMFScanDoc. The image count is the number of
 * entries in its item list, and the page number is always shown. GetImage decodes the Base64 photo
 * of the entry at m_CurIndex into a new memory stream.
 */
using System;
using System.IO;
using ObbeNex.Base;
using ObbeNex.DocView;
using SkiaSharp;
using Acr.IO;
using SK = SkiaSharp;
using PlattformSpecific.NotificationImpl;
using Xamarin.Forms;

using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Essentials;
using ObbeNex.AlmeNo;

namespace ObbeNex.Pages
{
	public class PageOblaBexView : PageShowImages
	{
		CMFScanDoc m_OblaBexDoc;

		public PageOblaBexView( CMFScanDoc _OblaBexDoc ) : base( _OblaBexDoc )
		{
			m_OblaBexDoc = _OblaBexDoc;
		}

		public override int GetImageCount()
		{
			return m_OblaBexDoc.m_XmlSingleItemArray.GetList().Count;
		}

		public override bool NeedShowPageNumber()
		{
			return true;
		}

		public override Stream GetImage()
		{
			return new MemoryStream( Convert.FromBase64String( m_OblaBexDoc.m_XmlSingleItemArray.GetList()[m_CurIndex].m_XmlFotoDirektBase64.Value ) );
		}
	}
}
