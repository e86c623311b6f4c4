/*
 * Items that can report a DateTime timestamp for themselves.
 */
using System;

namespace ObbeNex.Base
{
    public interface IItemMitZeitstempel
    {
        DateTime GetZeitstempel();
    }
}
