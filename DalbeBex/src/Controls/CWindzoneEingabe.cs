/*
 * Radio-button dialog for the wind zone, starting at Unbekannt. It gives the generic base class
 * the item list, the item-to-enum mapping and enum equality.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using DalbeBex.Base;
using DalbeBex.Types;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DalbeBex.Controls
{
    public class CWindzoneEingabe : CDialogFrame_Radiobuttons<T_WindsogSteildachWindzone, CWindzoneItem>
    {
        public CWindzoneEingabe()
            : base(T_WindsogSteildachWindzone.Unbekannt, "Windzone")
        {
        }

        protected override List<CWindzoneItem> GetData()
        {
            return CWindzoneItem.GetListe();
        }

        protected override T_WindsogSteildachWindzone GetType(CWindzoneItem Item)
        {
            // The wind zone comes from the item's m_Typ.
            return Item.m_Typ;
        }

        protected override bool IsEqual(T_WindsogSteildachWindzone e1, T_WindsogSteildachWindzone e2)
        {
            return e1 == e2;
        }
    }
}
