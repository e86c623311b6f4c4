/*
 * Integer rectangle given by left, top, right and bottom, with derived width, height, center and
 * size and an overlap test that tolerates swapped corners.
 */
using System;

namespace FenbeVan.BasePolygon
{
    public class CRect2D_Int
    {
        public int left;
        public int top;
        public int right;
        public int bottom;

        public CRect2D_Int()
        {
            left = 0;
            top = 0;
            right = 0;
            bottom = 0;
        }
        public CRect2D_Int(CRect2D_Int Other)
        {
            left = Other.left;
            top = Other.top;
            right = Other.right;
            bottom = Other.bottom;
        }
        public CRect2D_Int(CPoint2D_Int point, CSize2D_Int size)
        {
            left = point.x;
            top = point.y;
            right = point.x + size.cx;
            bottom = point.y + size.cy;
        }
        public CRect2D_Int(int _left, int _top, int _right, int _bottom)
        {
            left = _left;
            top = _top;
            right = _right;
            bottom = _bottom;
        }
        public int Width
        {
            // Width is right minus left and Height is bottom minus top, so both are negative when
            // the corners are swapped.
            get { return right - left; }
        }
        public int Height
        {
            get { return bottom - top; }
        }

        public int MidX
        {
            // Integer division truncates, so left 1 and right 4 give 2.
            get { return (right + left) / 2; }
        }
        public int MidY
        {
            get { return (bottom + top) / 2; }
        }

        public CSize2D_Int Size
        {
            get { return new CSize2D_Int(Width, Height); }
        }
        public bool IsEmpty()
        {
            // Empty only when both extents are 0; a 0 by 5 rectangle is not empty.
            return (Width == 0 && Height == 0);
        }
        private CRect2D_Int Normiere()
        {
            return new CRect2D_Int(
                Math.Min(this.left, this.right),
                Math.Min(this.top, this.bottom),
                Math.Max(this.left, this.right),
                Math.Max(this.top, this.bottom));
        }
        public bool Intersect(CRect2D_Int _b)
        {
            // Both rectangles are normalized first and the bounds are inclusive, so rectangles
            // that only touch count as intersecting: (0,0,10,10) and (10,5,20,20) give true.
            var a = this.Normiere();
            var b = _b.Normiere();
            return ((a.left <= b.right) && (b.left <= a.right) && (a.top <= b.bottom) && (b.top <= a.bottom)) ? true : false;
        }
    }
}
