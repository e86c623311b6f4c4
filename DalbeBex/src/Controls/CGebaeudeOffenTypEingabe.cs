/*
 * Radio-button dialog for the building-openings type, starting at Geschlossen. It also offers a
 * static rule that decides whether a building counts as open, from the norm, the openings type and
 * the underlay type.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using DalbeBex.Base;
using DalbeBex.Types;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DalbeBex.Controls
{
    public class CGebaeudeOffenTypEingabe : CDialogFrame_Radiobuttons<T_WindsogSteildachGebaeudeOffenTyp, CGebaeudeOffenTypItem>
    {
        public CGebaeudeOffenTypEingabe()
            : base(T_WindsogSteildachGebaeudeOffenTyp.Geschlossen, "Gebäudeöffnungen")
        {
        }

        protected override List<CGebaeudeOffenTypItem> GetData()
        {
            return CGebaeudeOffenTypItem.GetListe();
        }

        protected override T_WindsogSteildachGebaeudeOffenTyp GetType(CGebaeudeOffenTypItem Item)
        {
            return Item.m_Typ;
        }

        protected override bool IsEqual(T_WindsogSteildachGebaeudeOffenTyp e1, T_WindsogSteildachGebaeudeOffenTyp e2)
        {
            return e1 == e2;
        }

        /// <summary>
        /// Under FachRegel_2009 the underlay alone decides. Geschlossen or Stroemungshemmend gives
        /// closed, and UnterspannungOhneStroemungshemmend or Offen gives open. Any other underlay
        /// under that norm, and every other norm, falls through to the openings type, so only
        /// GebaeudeOffenTyp Offen then counts as open.
        /// </summary>
        public static bool IstGebaeudeOffen(T_WindsogSteildach_Windsognorm Norm, T_WindsogSteildachGebaeudeOffenTyp GebaeudeOffenTyp, T_WindsogSteildachDeckunterlageTyp m_DeckunterlageTyp)
        {
            if (Norm == T_WindsogSteildach_Windsognorm.FachRegel_2009)
            {
                if (m_DeckunterlageTyp == T_WindsogSteildachDeckunterlageTyp.Geschlossen
                    || m_DeckunterlageTyp == T_WindsogSteildachDeckunterlageTyp.Stroemungshemmend)
                {
                    return false;
                }
                else if (m_DeckunterlageTyp == T_WindsogSteildachDeckunterlageTyp.UnterspannungOhneStroemungshemmend
                    || m_DeckunterlageTyp == T_WindsogSteildachDeckunterlageTyp.Offen)
                {
                    return true;
                }
            }

            return GebaeudeOffenTyp == T_WindsogSteildachGebaeudeOffenTyp.Offen;
        }
    }
}
