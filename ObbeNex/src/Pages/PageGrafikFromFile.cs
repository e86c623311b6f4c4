/*
 * Image page that reads its image from a file path given at construction; every GetImage call
 * opens a new read stream on that file through the Acr.IO file system.
 */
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
	public class PageGrafikFromFile : PageShowImages
	{
		protected string m_Filename;

		public PageGrafikFromFile( string _Filename ) : base( null )
		{
			m_Filename = _Filename;
		}

		public override Stream GetImage()
		{
			return Acr.IO.FileSystem.Current.GetFile(m_Filename).OpenRead();
		}
	}
}
