/*
 * Items that decide for themselves whether they match a given search string.
 */
namespace ObbeNex.Base
{
    public interface IMatchSuchbegriff
    {
        bool Match(string Suchbegriff);
    }
}
