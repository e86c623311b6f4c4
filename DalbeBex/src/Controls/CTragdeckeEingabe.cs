/*
 * Radio-button dialog for the supporting deck type, starting at Unbekannt. It gives the generic
 * base class the item list, the item-to-enum mapping and enum equality.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using DalbeBex.Base;
using DalbeBex.Types;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DalbeBex.Controls
{
    public class CTragdeckeEingabe : CDialogFrame_Radiobuttons<T_WindsogSteildachTragdeckeArt, CTragdeckeItem>
    {
        public CTragdeckeEingabe()
            : base(T_WindsogSteildachTragdeckeArt.Unbekannt, "Tragdecke")
        {
        }

        protected override List<CTragdeckeItem> GetData()
        {
            return CTragdeckeItem.GetListe();
        }

        protected override T_WindsogSteildachTragdeckeArt GetType(CTragdeckeItem Item)
        {
            // The deck type comes from the item's m_Typ.
            return Item.m_Typ;
        }

        protected override bool IsEqual(T_WindsogSteildachTragdeckeArt e1, T_WindsogSteildachTragdeckeArt e2)
        {
            return e1 == e2;
        }
    }
}
