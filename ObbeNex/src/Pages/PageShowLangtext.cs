using ObbeNex.XMLHelper;

namespace ObbeNex.Pages
{
	/// <summary>
	/// Shows a stored long text on its own page; the frame list only shows "Anzeigen" for it.
	/// </summary>
	public class PageShowLangtext : PageShowText
	{
		public PageShowLangtext( string _Title, XmlElementDataValueString _Content ) : base( _Title, _Content.Value )
		{
		}

		public static void Show( PageBaseWithProgress Parent, string Title, XmlElementDataValueString Content )
		{
			Parent.StartNewPage( new PageShowLangtext( Title, Content ), true );
		}
	}
}
