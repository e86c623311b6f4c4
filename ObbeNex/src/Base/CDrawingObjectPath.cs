/*
 * Stores drawn paths as XML. Each path has a colour element and a points element whose text is a
 * space-separated list of hexadecimal X and Y values. Each path stores its points either as real
 * coordinates rounded to integers or as fractions scaled by 10000. The list class creates paths in
 * its own coordinate mode when loading and deep-copies paths when copied.
 */
namespace ObbeNex.Base
{
    using ObbeNex.XMLHelper;
    using SkiaSharp;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Xamarin.Forms;
    public class CDrawingObjectPathPoints : XmlElementDataValue
    {
        internal bool m_bRealeKoordinaten;
        /// <summary>
        /// Fractional coordinates are stored as integers in units of 1/10000.
        /// </summary>
        const uint ZusatzfaktorSkalierung = 10000u;

        public List<SKPoint> m_Points = new List<SKPoint>();

        public CDrawingObjectPathPoints( bool _bRealeKoordinaten, string _Name):base(_Name)
        {
            m_bRealeKoordinaten = _bRealeKoordinaten;
        }

        void AddCoordValue(StringBuilder sb, float Val)
        {
            if (sb.Length > 0)
                sb.Append(' ');
            if (m_bRealeKoordinaten)
            {
                // Adds 0.5 and then truncates, so 12.6 becomes 13 and is written as D.
                int Value = (int)(0.5 + Val);
                sb.AppendFormat("{0:X}", Value);
            }
            else
            {
                // For example, 0.7 becomes 7000, which is written as 1B58.
                uint Value = (uint)(0.5 + ZusatzfaktorSkalierung * Val);
                sb.AppendFormat("{0:X}", Value);
            }
        }

        float GetCoordValue(string s)
        {
            float Value = 0;
            try
            {
                if (m_bRealeKoordinaten)
                {
                    // A token that is not valid hex leaves Value at 0 through the catch below.
                    Value = Convert.ToInt32(s, 16);                        // z.B. 0x0024
                }
                else
                {
                    // Values above 10000 are clamped, so fractions read back never exceed 1; 1B58
                    // reads back as 0.7.
                    uint Val = Math.Min(Convert.ToUInt32(s, 16), ZusatzfaktorSkalierung); // z.B. 0x1b58
                    Value = 1f * Val / ZusatzfaktorSkalierung;
                }
            }
            catch (Exception) { }
            return Value;
        }

        protected override string GetValueAsString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (SKPoint pt in m_Points)
            {
                AddCoordValue(sb, pt.X);
                AddCoordValue(sb, pt.Y);
            }

            return sb.ToString();
        }

        protected override CSuccessResult SetValueFromString(int MainVersion, string Val)
        {
            // Tokens are paired as X then Y. An odd trailing token is ignored, and an empty string
            // gives one empty token and therefore no points.
            string[] split = Val.Split(' ');

            // Existing points are replaced, not appended to.
            m_Points.Clear();
            for (int i = 0; i < split.Length / 2; i++)
            {
                SKPoint pt = new SKPoint();
                pt.X = GetCoordValue(split[2 * i]);
                pt.Y = GetCoordValue(split[2 * i + 1]);

                m_Points.Add(pt);
            }
            return CSuccessResult.OK();
        }
    }

    public class CDrawingObjectPath : XmlElementComplexData
    {
        public CDrawingObjectPathPoints m_XmlPoints;

        /// <summary>
        /// Colour and points are exposed through their XML elements, so edits made here are what
        /// gets saved.
        /// </summary>
        public Color m_Color {
            get    { return m_XmlColor.Value; }
            set    { m_XmlColor.Value = value; }
        }
        public List<SKPoint> m_Points { 
            get    { return m_XmlPoints.m_Points; }
            set    {        m_XmlPoints.m_Points = value; }
        }

        XmlElementDataValueColor m_XmlColor;

        public CDrawingObjectPath(bool _bRealeKoordinaten ):base("DOP")
        {
            m_XmlPoints = new CDrawingObjectPathPoints(_bRealeKoordinaten, "P");
            // New paths are blue until a loaded or copied colour replaces it.
            m_XmlColor  = new XmlElementDataValueColor("C", Color.Blue);
        }

        public CDrawingObjectPath() : this(false) { }

        public CDrawingObjectPath(CDrawingObjectPath Other):this( Other.m_XmlPoints.m_bRealeKoordinaten)
        {
            CopyFrom(Other);
        }

        public void CopyFrom(CDrawingObjectPath Other)
        {
            if (this == Other)
                return;

            // Copying between paths with different coordinate modes is asserted against, since
            // their numbers are on different scales.
            CObject.ASSERT(m_XmlPoints.m_bRealeKoordinaten== Other.m_XmlPoints.m_bRealeKoordinaten);
            m_Color = Other.m_Color;

            // Points are cloned into this path's own list rather than sharing the other path's
            // list.
            m_Points.Clear();

            foreach( SKPoint pt in Other.m_Points)
            {
                m_Points.Add(new SKPoint(pt.X, pt.Y));
            }
        }

        public bool AddPoint(SKPoint pt)
        {
            m_Points.Add(pt);
            return true;
        }

        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            // Colour is registered before points, in the same way for loading and saving.
            AddXmlElement(m_XmlColor);
            AddXmlElement(m_XmlPoints);
        }

        public bool IsEqual( CDrawingObjectPath Other)
        {
            if (this == Other)
                return true;

            if (CCompare.Compare(m_XmlColor, Other.m_XmlColor) != 0) return false; // unterschiedliche Farbe => ungleich

            List<SKPoint> m1 = m_XmlPoints.m_Points;
            List<SKPoint> m2 = Other.m_XmlPoints.m_Points;
            if (m1.Count != m2.Count) return false;   // verschiedene Anzahl Punkte => ungleich

            for( int i = 0; i < m1.Count; i++)
            {
                SKPoint p1 = m1[i];
                SKPoint p2 = m2[i];
                // Coordinates within 0.0001 of each other count as equal.
                if(CCompare.Compare (p1.X, p2.X, 0.0001) != 0) return false; // x-Wert verschieden => ungleich
                if (CCompare.Compare(p1.Y, p2.Y, 0.0001) != 0) return false; // y-Wert verschieden => ungleich
            }
            return true; // alle Farben, Anzahl Punkte und x- und y-Koordinaten identisch
        }
    }

    public class CXmlElementDrawingObjectPathList : XmlElementValueList_ComplexData<CDrawingObjectPath>
    {
        bool m_bRealeKoordinaten;

        public CXmlElementDrawingObjectPathList(string _ListArrayName, string _ListElemName = "", bool _bRealeKoordinaten=false  ):base( _ListArrayName, _ListElemName)
        {
            m_bRealeKoordinaten = _bRealeKoordinaten;
        }

        public void CopyFrom(CXmlElementDrawingObjectPathList Other)
        {
            GetList().Clear();
            foreach (CDrawingObjectPath dop in Other.GetList())
            {
                // Each path is copied through the copy constructor, so it keeps the source path's
                // coordinate mode.
                GetList().Add(new CDrawingObjectPath(dop));
            }
        }

        public override bool CopyFromViaXml(XmlElementDataBase _Other, int MainVersion = 1)
        {
            CXmlElementDrawingObjectPathList Other = _Other as CXmlElementDrawingObjectPathList;
            // Returns false without changing anything when the other element is not a path list.
            if (Other == null)
                return false;

            CopyFrom(Other);
            return true;
        }

        /// <summary>
        /// Paths created while loading take the list's coordinate mode.
        /// </summary>
        protected override CDrawingObjectPath CreateNew()
        {
            return new CDrawingObjectPath(m_bRealeKoordinaten);
        }
    }
}
