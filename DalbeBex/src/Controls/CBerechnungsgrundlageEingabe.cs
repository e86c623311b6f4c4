/*
 * Feeds the generic radio-button dialog frame with the wind-suction norm items from
 * CWindsogNormItem.GetListe, the enum value each item carries in m_Typ, and plain enum equality;
 * the base receives Unbekannt and the caption Berechnungsgrundlage.
 */
using System.Collections.Generic;

using Xamarin.Forms;

using SkiaSharp;
using SkiaSharp.Views.Forms;

using ObbeNex.Base;
using ObbeNex.Controls;

using DalbeBex.Base;
using DalbeBex.Types;

namespace DalbeBex.Controls
{
  public class CBerechnungsgrundlageEingabe : CDialogFrame_Radiobuttons<T_WindsogSteildach_Windsognorm, CWindsogNormItem>
  {
    public CBerechnungsgrundlageEingabe()
      : base( T_WindsogSteildach_Windsognorm.Unbekannt, "Berechnungsgrundlage" )
    {
    }

    protected override List<CWindsogNormItem> GetData()
    {
      return CWindsogNormItem.GetListe();
    }

    protected override T_WindsogSteildach_Windsognorm GetType( CWindsogNormItem Item )
    {
      return Item.m_Typ;
    }

    protected override bool IsEqual( T_WindsogSteildach_Windsognorm e1, T_WindsogSteildach_Windsognorm e2 )
    {
      return e1 == e2;
    }
  }
}
