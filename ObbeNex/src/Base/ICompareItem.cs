/*
 * Lets an item compare itself with another, returning an int ordering result.
 */
namespace ObbeNex.Base
{
    public interface ICompareItem
    {
        int Compare(ICompareItem rhs);
    }
}
