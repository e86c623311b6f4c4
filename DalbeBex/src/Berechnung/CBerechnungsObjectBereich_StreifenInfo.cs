/*
 * Holds the start and end widths that a region records through SetStreifenInfo.
 */
namespace DalbeBex.Berechnung
{
	public class CBerechnungsObjectBereich_StreifenInfo
	{
		public double StartBreite;
		public double EndeBreite;

		public CBerechnungsObjectBereich_StreifenInfo(double _StartBreite, double _EndeBreite)
		{
			StartBreite = _StartBreite;
			EndeBreite = _EndeBreite;
		}
	}
}
