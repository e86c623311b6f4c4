/*
 * Position along an axis, as start, middle or end; the enum is internal to its assembly.
 */
namespace ObbeNex.Pages
{
    enum T_CoordPos
    {
        Start = 0,
        Middle,
        End
    }
}
