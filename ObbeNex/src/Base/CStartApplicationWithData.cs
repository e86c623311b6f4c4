/*
 * Base for handlers that start the application with data. Its helper loads a document and opens
 * its view on a thread-pool task and returns at once without awaiting that task.
 */
using System.Threading.Tasks;
using ObbeNex.DocView;

namespace ObbeNex.Base
{
public abstract class CStartApplicationWithData
    {
    public abstract void BehandleStart(Pages.PageBaseWithProgress pg);

    protected void StarteSimpleOnlyDataDocument(ObbeNex.Pages.PageBaseWithProgress pg, CSimpleOnlyDataDocument Doc)
        {
        Task.Run(() =>
        {
        Doc.LoadDocumentAndOpenView(pg);
        });
        }

    

    }
}
