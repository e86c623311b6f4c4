/*
 * Supplies fixed lists of hatch-and-colour entries (CBereichfaerbung), one list per
 * T_WindsogSteildachBefestigungsArt value plus a fallback. GetBereichfaerbungArray first calls
 * SetDefaultBeibedarf, which fills any static list that is still empty, and then returns the
 * matching list object itself. The seven lists are static fields shared by every caller, so each
 * is filled once, and any change a caller makes to a returned list is seen by all later callers.
 * Every entry uses the DashedUpwardDiagonal hatch; the lists differ only in their colours and
 * their length.
 */
using ObbeNex;
using ObbeNex.Base;
using DalbeBex.Types;
using Xamarin.Forms;

namespace DalbeBex.Berechnung
{
	/// <summary>
	/// All members are static, so the class is used through GetBereichfaerbungArray without
	/// creating an instance.
	/// </summary>
	public class CStammdatenDarstellungVerlegebereiche
	{
		#region PUBLIC MEMBERS

		/// <summary>
		/// Returns the shared list for Art. Ziegel yields 4 entries, and BahnBef, Metalldeckung,
		/// Schiefer, Auflast and Verklebung yield 15 each. A caller that picks an entry by position
		/// must stay below the Count of the list it got: for example, index 4 is valid for BahnBef
		/// but out of range for Ziegel.
		/// </summary>
		public static CBereichfaerbungArray GetBereichfaerbungArray (T_WindsogSteildachBefestigungsArt Art)
		{
			// Must run before the switch. The fields start as empty lists, so without this call
			// the first caller would receive a list with Count 0.
			SetDefaultBeibedarf ();

			switch (Art)
			{
				case T_WindsogSteildachBefestigungsArt.Ziegel:
					return BereichfaerbungArray_Ziegel;

				case T_WindsogSteildachBefestigungsArt.BahnBef:
					return BereichfaerbungArray_BahnBef;

				case T_WindsogSteildachBefestigungsArt.Metalldeckung:
					return BereichfaerbungArray_Metalldeckung;

				case T_WindsogSteildachBefestigungsArt.Schiefer:
					return BereichfaerbungArray_Schiefer;

				case T_WindsogSteildachBefestigungsArt.Auflast:
					return BereichfaerbungArray_Auflast;

				case T_WindsogSteildachBefestigungsArt.Verklebung:
					return BereichfaerbungArray_Verklebung;

				// Reached for any Art value that has no case of its own. The failure is reported
				// through CObject.ASSERT, and where execution carries on, the caller gets the
				// five-entry Default list rather than null.
				default:
					CObject.ASSERT (false);
					return Default;
			}
		}

		#endregion PUBLIC MEMBERS

		#region PRIVATE MEMBERS

		/// <summary>
		/// Each field is created empty at type initialisation and filled on first use. Callers
		/// receive this same object. Clearing a list completely makes the next call refill it with
		/// its defaults, while adding entries leaves them in place for every later request.
		/// </summary>
		private static CBereichfaerbungArray BereichfaerbungArray_BahnBef = new CBereichfaerbungArray ();
		private static CBereichfaerbungArray BereichfaerbungArray_Ziegel = new CBereichfaerbungArray ();
		private static CBereichfaerbungArray BereichfaerbungArray_Metalldeckung = new CBereichfaerbungArray ();
		private static CBereichfaerbungArray BereichfaerbungArray_Schiefer = new CBereichfaerbungArray ();
		private static CBereichfaerbungArray BereichfaerbungArray_Auflast = new CBereichfaerbungArray ();
		private static CBereichfaerbungArray BereichfaerbungArray_Verklebung = new CBereichfaerbungArray ();
		/// <summary>
		/// Fallback for unlisted Art values. It holds the same five blue entries that open the
		/// Metalldeckung, Schiefer, Auflast and Verklebung lists.
		/// </summary>
		private static CBereichfaerbungArray Default = new CBereichfaerbungArray ();

		/// <summary>
		/// Checks each list on its own and fills it only while its Count is 0. Repeated calls
		/// therefore cost seven Count checks and never duplicate entries. A list that already holds
		/// anything, even a single entry, is left as it is.
		/// </summary>
		private static void SetDefaultBeibedarf ()
		{
			// Ziegel gets four reds running from pale to dark, the shortest list here.
			if (BereichfaerbungArray_Ziegel.Count == 0)
			{
				BereichfaerbungArray_Ziegel.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (255, 233, 233)));
				BereichfaerbungArray_Ziegel.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (255, 160, 160)));
				BereichfaerbungArray_Ziegel.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (255, 87, 87)));
				BereichfaerbungArray_Ziegel.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (192, 32, 0)));
			}

			// BahnBef has 15 entries in three groups of five. Its first group runs from pale cyan
			// to dark blue, so it differs from the other 15-entry lists only in these five
			// colours.
			if (BereichfaerbungArray_BahnBef.Count == 0)
			{
				BereichfaerbungArray_BahnBef.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (233, 255, 255)));
				BereichfaerbungArray_BahnBef.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (87, 255, 255)));
				BereichfaerbungArray_BahnBef.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 192, 255)));
				BereichfaerbungArray_BahnBef.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 128)));
				BereichfaerbungArray_BahnBef.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 64)));

				// Second group: five greens from light to dark, the same in every 15-entry list.
				BereichfaerbungArray_BahnBef.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (128, 255, 128)));
				BereichfaerbungArray_BahnBef.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 255, 0)));
				BereichfaerbungArray_BahnBef.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 164, 0)));
				BereichfaerbungArray_BahnBef.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 128, 0)));
				BereichfaerbungArray_BahnBef.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 64, 0)));

				// Third group: five reds from light to dark, also shared by all 15-entry lists.
				// The order of the Add calls fixes each colour's position in the list.
				BereichfaerbungArray_BahnBef.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (255, 128, 128)));
				BereichfaerbungArray_BahnBef.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (255, 0, 0)));
				BereichfaerbungArray_BahnBef.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (164, 0, 0)));
				BereichfaerbungArray_BahnBef.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (128, 0, 0)));
				BereichfaerbungArray_BahnBef.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (64, 0, 0)));
			}

			// Metalldeckung, Schiefer, Auflast and Verklebung receive the same 15 colours in the
			// same order: five blues, five greens, five reds. Each list gets its own
			// CBereichfaerbung objects, so changing an entry in one list does not reach the
			// others.
			if (BereichfaerbungArray_Metalldeckung.Count == 0)
			{
				BereichfaerbungArray_Metalldeckung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (128, 128, 255)));
				BereichfaerbungArray_Metalldeckung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 255)));
				BereichfaerbungArray_Metalldeckung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 164)));
				BereichfaerbungArray_Metalldeckung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 128)));
				BereichfaerbungArray_Metalldeckung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 64)));

				BereichfaerbungArray_Metalldeckung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (128, 255, 128)));
				BereichfaerbungArray_Metalldeckung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 255, 0)));
				BereichfaerbungArray_Metalldeckung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 164, 0)));
				BereichfaerbungArray_Metalldeckung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 128, 0)));
				BereichfaerbungArray_Metalldeckung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 64, 0)));

				BereichfaerbungArray_Metalldeckung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (255, 128, 128)));
				BereichfaerbungArray_Metalldeckung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (255, 0, 0)));
				BereichfaerbungArray_Metalldeckung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (164, 0, 0)));
				BereichfaerbungArray_Metalldeckung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (128, 0, 0)));
				BereichfaerbungArray_Metalldeckung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (64, 0, 0)));
			}

			// Same 15 entries as Metalldeckung. Nothing here shares the sequence, so changing one
			// kind's colours means editing only its own block.
			if (BereichfaerbungArray_Schiefer.Count == 0)
			{
				BereichfaerbungArray_Schiefer.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (128, 128, 255)));
				BereichfaerbungArray_Schiefer.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 255)));
				BereichfaerbungArray_Schiefer.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 164)));
				BereichfaerbungArray_Schiefer.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 128)));
				BereichfaerbungArray_Schiefer.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 64)));

				BereichfaerbungArray_Schiefer.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (128, 255, 128)));
				BereichfaerbungArray_Schiefer.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 255, 0)));
				BereichfaerbungArray_Schiefer.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 164, 0)));
				BereichfaerbungArray_Schiefer.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 128, 0)));
				BereichfaerbungArray_Schiefer.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 64, 0)));

				BereichfaerbungArray_Schiefer.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (255, 128, 128)));
				BereichfaerbungArray_Schiefer.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (255, 0, 0)));
				BereichfaerbungArray_Schiefer.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (164, 0, 0)));
				BereichfaerbungArray_Schiefer.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (128, 0, 0)));
				BereichfaerbungArray_Schiefer.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (64, 0, 0)));
			}

			// Same 15 entries again. A list whose Count is above 0 keeps whatever it holds, even
			// if that is fewer than 15 entries.
			if (BereichfaerbungArray_Auflast.Count == 0)
			{
				BereichfaerbungArray_Auflast.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (128, 128, 255)));
				BereichfaerbungArray_Auflast.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 255)));
				BereichfaerbungArray_Auflast.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 164)));
				BereichfaerbungArray_Auflast.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 128)));
				BereichfaerbungArray_Auflast.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 64)));

				BereichfaerbungArray_Auflast.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (128, 255, 128)));
				BereichfaerbungArray_Auflast.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 255, 0)));
				BereichfaerbungArray_Auflast.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 164, 0)));
				BereichfaerbungArray_Auflast.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 128, 0)));
				BereichfaerbungArray_Auflast.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 64, 0)));

				BereichfaerbungArray_Auflast.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (255, 128, 128)));
				BereichfaerbungArray_Auflast.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (255, 0, 0)));
				BereichfaerbungArray_Auflast.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (164, 0, 0)));
				BereichfaerbungArray_Auflast.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (128, 0, 0)));
				BereichfaerbungArray_Auflast.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (64, 0, 0)));
			}

			// Same 15 entries, created as fresh objects for this list alone.
			if (BereichfaerbungArray_Verklebung.Count == 0)
			{
				BereichfaerbungArray_Verklebung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (128, 128, 255)));
				BereichfaerbungArray_Verklebung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 255)));
				BereichfaerbungArray_Verklebung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 164)));
				BereichfaerbungArray_Verklebung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 128)));
				BereichfaerbungArray_Verklebung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 64)));

				BereichfaerbungArray_Verklebung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (128, 255, 128)));
				BereichfaerbungArray_Verklebung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 255, 0)));
				BereichfaerbungArray_Verklebung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 164, 0)));
				BereichfaerbungArray_Verklebung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 128, 0)));
				BereichfaerbungArray_Verklebung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 64, 0)));

				BereichfaerbungArray_Verklebung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (255, 128, 128)));
				BereichfaerbungArray_Verklebung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (255, 0, 0)));
				BereichfaerbungArray_Verklebung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (164, 0, 0)));
				BereichfaerbungArray_Verklebung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (128, 0, 0)));
				BereichfaerbungArray_Verklebung.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (64, 0, 0)));
			}

			// Filled independently of the other lists with only the blue group, which gives it a
			// Count of 5.
			if (Default.Count == 0)
			{
				Default.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (128, 128, 255)));
				Default.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 255)));
				Default.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 164)));
				Default.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 128)));
				Default.Add (new CBereichfaerbung (T_HatchStyle.DashedUpwardDiagonal, Color.FromRgb (0, 0, 64)));
			}

		}

		#endregion PRIVATE MEMBERS
	}
}
