/*
 * Items that write their Strukturbaum assignment into a list the caller supplies, and expose a
 * CBitArray.
 */
using System;
using System.Collections.Generic;

namespace ObbeNex.Base
{
    public interface IItemMitStrukturbaum
    {
        void GetStrukturbaumZuordnung(List<string> Array);
        CBitArray GetBitArray();
    }
}
