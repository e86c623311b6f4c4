/*
 * Reference data source that reports its data state and resource name, and loads asynchronously
 * with a success result.
 */
using System.Threading.Tasks;
using ObbeNex.Base;

namespace ObbeNex.DocView
{
    public interface IStammdatenBase
    {
        string GetDatenstand();
        string GetResourceName();
        Task<CSuccessResult> LadeStammdaten();
    }
}
