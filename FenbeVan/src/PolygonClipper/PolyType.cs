/*
 * Two roles an input polygon can take: subject or clip.
 */
namespace FenbeVan.PolygonClipper
{
    public enum PolyType
    { 
        ptSubject, 
        ptClip
    }
}
