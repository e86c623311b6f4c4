/*
 * Base page with progress display that turns on the page-closing shortcut flag.
 */
using ObbeNex.Pages;

namespace ObbeNex.DocView
{
	public class CBaseView : PageBaseWithProgress
	{
		public CBaseView() : base()
		{
			m_bHasShortcutPageSchliessen = true;
		}
	}
}
