/*
 * Image page whose single image is a Base64 string given at construction; every GetImage call
 * decodes it into a new memory stream, and the base page gets null.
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

namespace ObbeNex.Pages
{
	public class PageGrafikFromBase64 : PageShowImages
	{
		protected string m_JpgGrafikBase64;

		public PageGrafikFromBase64( string _JpgGrafikBase64 ) : base( null )
		{
			m_JpgGrafikBase64 = _JpgGrafikBase64;
		}

		public override Stream GetImage()
		{
			return new MemoryStream( Convert.FromBase64String( m_JpgGrafikBase64 ) );
		}
	}
}
