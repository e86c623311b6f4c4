/*
 * Display design modes, where First and Last alias the lowest and highest values, 0 and 2, for
 * range loops.
 */
namespace ObbeNex.Base
{
    public enum T_BackgroundForegroundDesignMode
    {
        First = WieOS,

        WieOS = 0,
        ImmerHell,
        ImmerDunkel,

        Last = ImmerDunkel
    }
}
