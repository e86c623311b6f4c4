/*
 * Radio-button dialog for choosing the roofing fastening type, starting at Unbekannt with the
 * caption "Eindeckungsart". It gives the generic base class the item list, the item-to-enum
 * mapping and plain enum equality.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using DalbeBex.Base;
using DalbeBex.Types;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DalbeBex.Controls
{
    public class CEindeckungsartEingabe : CDialogFrame_Radiobuttons<T_WindsogSteildachBefestigungsArt, CEindeckungsartItem>
    {
        public CEindeckungsartEingabe()
            : base(T_WindsogSteildachBefestigungsArt.Unbekannt, "Eindeckungsart")
        {
        }

        protected override List<CEindeckungsartItem> GetData()
        {
            return CEindeckungsartItem.GetListe();
        }

        protected override T_WindsogSteildachBefestigungsArt GetType(CEindeckungsartItem Item)
        {
            // The enum value is read from the item's m_Typ.
            return Item.m_Typ;
        }

        protected override bool IsEqual(T_WindsogSteildachBefestigungsArt e1, T_WindsogSteildachBefestigungsArt e2)
        {
            return e1 == e2;
        }
    }
}
