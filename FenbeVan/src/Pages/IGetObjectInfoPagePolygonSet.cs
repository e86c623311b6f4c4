using System.Collections.Generic;
using ObbeNex.Base;
using FenbeVan.BasePolygon;

namespace FenbeVan.Pages
{
    /// <summary>
    /// Interface to glue specific subpages in the ObjectInfoBaseDialog page
    /// </summary>
    public interface IGetObjectInfoPagePolygonSet
    {
        /// <summary>
        /// Init all information to handle correct info
        /// </summary>
        /// <param name="psc"></param>
        void Init(PolygonSetCanvas psc);

        /// <summary>
        /// Build the page content with all members currently in Found
        /// </summary>
        /// <param name="dlg"></param>
        /// <param name="Found"></param>
        /// <returns></returns>
        bool BuildObjectInfos(CDialogBaseCtrl dlg, List<CBaseGrafikObject> Found);
    }
}
