/*
 * Loads a help text from an embedded resource named by the subclass namespace, a dot and the file
 * name, taking the first line as title and the rest as text.
 */
using ObbeNex.Base;
using System.IO;

namespace ObbeNex.DocView
{
	public abstract class CDlgHelpReader : CBaseResourceStringReader
	{
		protected string m_FileName;
		public string m_Title;
		public CDlgHelpReader(string _FileName)
		{
      m_FileName = _FileName;
		}
		protected abstract string GetResourceNamespace();
		public override string GetResourceName()
		{
			return GetResourceNamespace() + "." + m_FileName;
		}

		protected override CSuccessResult Read(Stream stream)
		{
			CSuccessResult r = base.Read(stream);
			if (CSuccessResult.Success(r))
			{
				int iIdx = _Text.IndexOf('\n');
				if (iIdx >= 0)
				{
					m_Title = _Text.Substring(0, iIdx).TrimEnd();
					// Example: "Title\r\nBody" gives iIdx 5, title "Title" after TrimEnd, and text
					// "Body" after Trim drops the kept line break. Without a line break, the title
					// stays unset.
					_Text = _Text.Remove(0, iIdx).Trim();
				}
			}
			return r;
		}
    }
}
