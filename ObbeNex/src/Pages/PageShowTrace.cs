namespace ObbeNex.Pages
{
	/// <summary>
	/// Shows the content of the trace file (menu "Trace"); it is read again on every load, and the
	/// bottom toolbar can empty the file.
	/// </summary>
	public class PageShowTrace : PageShowText
	{
		CTraceFile m_TraceFile;

		public PageShowTrace( CTraceFile _TraceFile ) : base( "Trace", "" )
		{
			m_TraceFile = _TraceFile;
		}

		protected override void LadeDaten_CanBlock()
		{
			base.LadeDaten_CanBlock();
			m_Text = m_TraceFile.ReadContent();
		}

		protected override void AddShortcutMenueEintraege()
		{
			base.AddShortcutMenueEintraege();
			AddShortcutTextButton( "Trace löschen", async () =>
			{
				m_TraceFile.Reset();
				await Reload();
			} );
		}
	}
}
