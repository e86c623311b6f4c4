/*
 * Bundles one CBemassung with one edge and one text object, stored exactly as passed in with no
 * checks, so the three can be handled together.
 */
namespace FenbeVan.BasePolygon
{
    class CBemassungHelper
    {
        internal CBemassung b;
        internal CEdge Edge;
        internal CTextObject TextObject;

        internal CBemassungHelper(CBemassung _b, CEdge _Edge, CTextObject _TextObject)
        {
            b = _b;
            Edge = _Edge;
            TextObject = _TextObject;
        }
    }
}
