/*
 * Radio-button dialog for choosing the roof underlay type, with Geschlossen as the initial value
 * and "Deckunterlage" as the caption. It gives the generic base class the item list, the mapping
 * from item to enum value, and the equality test.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using DalbeBex.Base;
using DalbeBex.Types;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DalbeBex.Controls
{
    public class CDeckunterlageTypEingabe : CDialogFrame_Radiobuttons<T_WindsogSteildachDeckunterlageTyp, CDeckunterlageTypItem>
    {
        public CDeckunterlageTypEingabe()
            : base(T_WindsogSteildachDeckunterlageTyp.Geschlossen, "Deckunterlage")
        {
        }

        protected override List<CDeckunterlageTypItem> GetData()
        {
            return CDeckunterlageTypItem.GetListe();
        }

        protected override T_WindsogSteildachDeckunterlageTyp GetType(CDeckunterlageTypItem Item)
        {
            // Each item carries its enum value in m_Typ.
            return Item.m_Typ;
        }

        protected override bool IsEqual(T_WindsogSteildachDeckunterlageTyp e1, T_WindsogSteildachDeckunterlageTyp e2)
        {
            return e1 == e2;
        }
    }
}
