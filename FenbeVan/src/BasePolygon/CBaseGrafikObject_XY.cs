/*
 * Adds an x/y position, held in millimetres per the field comment, to the base graphic object for
 * use by derived shapes.
 */
using ObbeNex.XMLHelper;
using FenbeVan.BasePolygon;
using FenbeVan.MehrfachesBearbeiten;
using FenbeVan.Pages;
using FenbeVan.XMLElement;

namespace FenbeVan.BasePolygon
{
    public class CBaseGrafikObject_XY : CBaseGrafikObject
    {
        public double x;        // Koordinaten in mm
        public double y;

        public CBaseGrafikObject_XY()
        {
        }
    }
}
