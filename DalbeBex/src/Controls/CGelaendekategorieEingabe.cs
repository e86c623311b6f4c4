/*
 * Radio-button dialog for the terrain category, starting at Binnenland. It gives the generic base
 * class the item list, the item-to-enum mapping and enum equality.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using DalbeBex.Base;
using DalbeBex.Types;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DalbeBex.Controls
{
    public class CGelaendekategorieEingabe : CDialogFrame_Radiobuttons<T_WindsogSteildachGelaendekategorieDatenTyp, CGelaendekategorieItem>
    {
        public CGelaendekategorieEingabe()
            : base(T_WindsogSteildachGelaendekategorieDatenTyp.Binnenland, "Geländekategorie")
        {
        }

        protected override List<CGelaendekategorieItem> GetData()
        {
            return CGelaendekategorieItem.GetListe();
        }

        protected override T_WindsogSteildachGelaendekategorieDatenTyp GetType(CGelaendekategorieItem Item)
        {
            // Each list item holds its terrain category in m_Typ.
            return Item.m_Typ;
        }

        protected override bool IsEqual(T_WindsogSteildachGelaendekategorieDatenTyp e1, T_WindsogSteildachGelaendekategorieDatenTyp e2)
        {
            return e1 == e2;
        }
    }
}
