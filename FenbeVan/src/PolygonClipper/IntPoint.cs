namespace FenbeVan.PolygonClipper
{
    /// <summary>
    /// Integer point of the clipper paths (coordinates already scaled by CClipperPolygon).
    /// Two points are equal when both coordinates are equal.
    /// </summary>
    public struct IntPoint
    {
        public long X;
        public long Y;

        public IntPoint(long _X, long _Y)
        {
            X = _X;
            Y = _Y;
        }

        public static bool operator ==(IntPoint a, IntPoint b)
        {
            return a.X == b.X && a.Y == b.Y;
        }

        public static bool operator !=(IntPoint a, IntPoint b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return (obj is IntPoint) && this == (IntPoint)obj;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ (Y.GetHashCode() * 31);
        }
    }
}
