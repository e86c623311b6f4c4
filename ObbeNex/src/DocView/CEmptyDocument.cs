/*
 * Minimal document with empty title, folder path and extension, a plain CView as its view and
 * nothing to load or save. It returns no new-document assistant, so StarteNewDocumentAssistent
 * reports an error for it.
 */
using System;

using Xamarin.Forms;

using ObbeNex.Base;
using ObbeNex.Pages;
using ObbeNex.AssistentBase;

using Acr.IO;
using ObbeNex.Controls;

namespace ObbeNex.DocView
{
	public class CEmptyDocument : CDocument
	{
		public override CView CreateView()
		{
			return new CView(this);
		}

		public override string GetProjektFilesBasePath()
		{
			return "";
		}

		public override string GetProjektFilesExtension()
		{
			return "";
		}

    public override string GetProjektTitle()
    {
      return "";
    }
		protected override CAssistentMainPage_NewDocument CreateNewDocumentAssistent()
		{
			return null;
		}

		protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
		{
		}
	}
}
