/*
 * Grows an integer rectangle to the bounding box of the points passed in, with top as the smallest
 * y and bottom as the largest.
 */
using System;
using System.Linq;

namespace FenbeVan.BasePolygon
{
    public class CMinMaxRect: CRect2D_Int
    {
        /// <summary>
        /// Reset by Clear, so the next point replaces the zeroed sides instead of widening them
        /// from (0,0).
        /// </summary>
        bool m_bFirstVertex = true;

        public void Clear()
        {
            m_bFirstVertex = true;
            this.left = 0;
            this.top = 0;
            this.right = 0;
            this.bottom = 0;
        }
        public void AddVertex(int x, int y)
        {
            if (m_bFirstVertex)
            {
                m_bFirstVertex = false;
                this.left = this.right = x;
                this.top = this.bottom = y;
                return;
            }
            this.left = Math.Min(this.left, x);
            this.right = Math.Max(this.right, x);
            this.top = Math.Min(this.top, y);
            this.bottom = Math.Max(this.bottom, y);
        }

    }
}
