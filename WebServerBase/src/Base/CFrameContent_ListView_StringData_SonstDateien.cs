/*
 * A list entry whose displayed text is the stored text passed through GetFilename.
 */
using System;
using ObbeNex;
using ObbeNex.Base;
using ObbeNex.DocView;
using Xamarin.Forms;

namespace WebServerBase.Base
{
	public class CFrameContent_ListView_StringData_SonstDateien : CFrameContent_ListView_StringData
	{
		public CFrameContent_ListView_StringData_SonstDateien(String _Text) : base(_Text)
		{
			
		}

		protected override string GetText()
		{
			return CFileHelper.GetFilename(base.GetText());
		}
	}
}
