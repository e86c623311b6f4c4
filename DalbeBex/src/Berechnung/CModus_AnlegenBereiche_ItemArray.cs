/*
 * Plain list of zone items that InitModus_FGF tests for cpe order.
 */
using System.Collections.Generic;

namespace DalbeBex.Berechnung
{
    public class CModus_AnlegenBereiche_ItemArray : List<CModus_AnlegenBereiche_Item>
    {
    }
}
