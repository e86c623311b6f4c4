/*
 * Receiver of a series capture: it exposes its hosting page and asynchronously adds images from a
 * list of relative paths.
 */
using ObbeNex.Base;
using ObbeNex.Pages;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObbeNex.Foto
{
    public interface ISerienaufnahme
    {
        PageBaseWithProgress GetMainParent();
        Task AddImagesFromFiles(List<CRelPath> relPathArray);
    }
}
