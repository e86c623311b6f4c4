/*
 * Marks roof-outline edges and polygons by attaching named properties to them, and reads those
 * marks back. The Create helpers build a new CEdge or CPolygon and tag it through SetSpecial, and
 * the Ist helpers ask the object whether it carries one or more tag names. Roof-pitch data is kept
 * on an edge as three named value series. AddDachneigungEigenschaft writes these series, and
 * GetDachneigungEigenschaften rebuilds them into CDachneigungEigenschaft objects by pairing the
 * values by position.
 */
using ObbeNex;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenbeVan.BasePolygon
{
    public static class CEigenschaftenNamen
    {
        /// <summary>
        /// Private tag names, reachable only through the helpers below.
        /// </summary>
        const string Eigenschaft_Grundriss = "Grundriss";
        const string Eigenschaft_Dachrand = "Dachrand";
        /// <summary>
        /// Public tag names, used as the keys of the property calls. A changed spelling no longer
        /// matches objects that were tagged with the old one.
        /// </summary>
        public const string AUSMITTLUNGNAME_DACHFLAECHE    = "Dachfläche" ;
        public const string AUSMITTLUNGNAME_WANDFLAECHE    = "Wandfläche" ;
        public const string AUSMITTLUNGNAME_GAUBENFLAECHE  = "Gaubenfläche";
        public const string AUSMITTLUNGNAME_GRUND          = "Grundfläche" ;
        public const string AUSMITTLUNGNAME_GRAT           = "Grat"        ;
        public const string AUSMITTLUNGNAME_KEHLE          = "Kehle"       ;
        public const string AUSMITTLUNGNAME_TRAUFE         = "Traufe"      ;
        public const string AUSMITTLUNGNAME_HOHETRAUFE     = "hohe Traufe" ;
        public const string AUSMITTLUNGNAME_NIEDRIGETRAUFE = "niedrige Traufe" ;
        public const string AUSMITTLUNGNAME_FIRST          = "First"       ;
        public const string AUSMITTLUNGNAME_ORTGANG        = "Ortgang"     ;
        public const string AUSMITTLUNGNAME_WANDANSCHLUSS  = "Wandanschluss";
        public const string AUSMITTLUNGNAME_DACHKNICK_GRAT = "Mansardknick";
        public const string AUSMITTLUNGNAME_DACHKNICK_KEHLE= "Dachknick"  ;
        public const string VARNAME_DURCHDRINGUNG_A        = "Durchdringung_Wert_a";
        public const string VARNAME_DURCHDRINGUNG_B        = "Durchdringung_Wert_b";

        public const string LOGGIA_GRUNDFLAECHE = "LOGGIA_GRUNDFLAECHE";
        public const string LOGGIAKANTE_UNTEN = "LOGGIAKANTE_UNTEN";
        public const string LOGGIAKANTE_OBEN  = "LOGGIAKANTE_OBEN";
        public const string LOGGIAKANTE_PUNKTOHNERANDBREITENVERLAENGERUNG  = "LoggiaOhneRandbreitenverlaengerung";

        /// <summary>
        /// Keys of the three value series written for each pitch entry. They must stay in step for
        /// the positional pairing in GetDachneigungEigenschaften to hold.
        /// </summary>
        const string DACHNEIGUNG_NEIGUNG  = "Dachneigung";
        const string DACHNEIGUNG_HOEHE    = "Dachneigung_relative_Höhe";
        const string DACHNEIGUNG_DACHFLAECHE = "Dachneigung_mit_Eindeckung";

        public const string TRAUFUEBERSTAND = "Ausmittlung_Traufe_Überstand";

        /// <summary>
        /// Every Ist helper goes through here. A null object yields false instead of a call on
        /// null.
        /// </summary>
        public static bool IstEigenschaft(CBaseGrafikObject o, String Name)
        {
            if (o == null) return false;
            return o.IstEigenschaft(Name);
        }
        /// <summary>
        /// An edge tagged AUSMITTLUNGNAME_HOHETRAUFE does not count here; IstFirst and IstPultFirst
        /// report it instead.
        /// </summary>
        public static bool IstTraufe(CEdge e)
        {
            if (IstEigenschaft(e, AUSMITTLUNGNAME_TRAUFE))
                return true;
            if (IstEigenschaft(e, AUSMITTLUNGNAME_NIEDRIGETRAUFE))
                return true;
            return false;
        }
        public static bool IstMansardknick(CEdge e)
        {
            if (IstEigenschaft(e, AUSMITTLUNGNAME_DACHKNICK_GRAT))
                return true;
            if (IstEigenschaft(e, AUSMITTLUNGNAME_DACHKNICK_KEHLE))
                return true;
            return false;
        }
        public static bool IstPultFirst    (CEdge e)
        {
            if (IstEigenschaft(e, AUSMITTLUNGNAME_HOHETRAUFE))
                return true;
            return false;
        }
        /// <summary>
        /// Also accepts the AUSMITTLUNGNAME_HOHETRAUFE tag, so edges built by CreatePultFirst pass
        /// this test as well as IstPultFirst.
        /// </summary>
        public static bool IstFirst        (CEdge e)
        {
            if (IstEigenschaft(e, AUSMITTLUNGNAME_FIRST))
                return true;
            if (IstEigenschaft(e, AUSMITTLUNGNAME_HOHETRAUFE))
                return true;
            return false;
        }
        public static bool IstWandanschluss(CEdge e)
        {
            if (IstEigenschaft(e, AUSMITTLUNGNAME_WANDANSCHLUSS))
                return true;
            return false;
        }
        public static bool IstOrtgang      (CEdge e)
        {
            if (IstEigenschaft(e, AUSMITTLUNGNAME_ORTGANG))
                return true;
            return false;
        }
        public static bool IstKehleOderGrat(CEdge e)
        {
            if (IstEigenschaft(e, AUSMITTLUNGNAME_KEHLE))
                return true;
            if (IstEigenschaft(e, AUSMITTLUNGNAME_GRAT))
                return true;
            return false;
        }
        public static bool IstDachrand     (CEdge e)
        {
            if (IstEigenschaft(e, Eigenschaft_Dachrand))
                return true;
            return false;
        }
        public static bool IstDachflaeche(CPolygon p)
        {
            if (IstEigenschaft(p, AUSMITTLUNGNAME_DACHFLAECHE))
                return true;
            return false;
        }
        public static bool IstGrundflaeche(CPolygon p)
        {
            if (IstEigenschaft(p, AUSMITTLUNGNAME_GRUND))
                return true;
            return false;
        }
        /// <summary>
        /// The new edge is not added to any polygon set here.
        /// </summary>
        public static CEdge CreateSpecialEdge(CVertex v1, CVertex v2, String Name)
        {
            CEdge pEdge = new CEdge(v1, v2);
            CEigenschaftenNamen.SetSpecial(pEdge, Name);
            return pEdge;
        }
        public static CEdge CreateDachrand(CVertex v1, CVertex v2)
        {
            return CreateSpecialEdge(v1, v2, Eigenschaft_Dachrand);
        }
        public static CEdge CreateTraufe(CVertex v1, CVertex v2)
        {
            return CreateSpecialEdge(v1, v2, AUSMITTLUNGNAME_TRAUFE);
        }
        public static CEdge CreatePultTraufe(CVertex v1, CVertex v2)
        {
            return CreateSpecialEdge(v1, v2, AUSMITTLUNGNAME_NIEDRIGETRAUFE);
        }
        public static CEdge CreatePultFirst(CVertex v1, CVertex v2)
        {
            return CreateSpecialEdge(v1, v2, AUSMITTLUNGNAME_HOHETRAUFE);
        }
        public static CEdge CreateOrtgang(CVertex v1, CVertex v2)
        {
            return CreateSpecialEdge(v1, v2, AUSMITTLUNGNAME_ORTGANG);
        }
        public static CEdge CreateFirst(CVertex v1, CVertex v2)
        {
            return CreateSpecialEdge(v1, v2, AUSMITTLUNGNAME_FIRST);
        }
        public static CEdge CreateGrat(CVertex v1, CVertex v2)
        {
            return CreateSpecialEdge(v1, v2, AUSMITTLUNGNAME_GRAT);
        }

        public static CPolygon CreateSpecialPolygon(String Name)
        {
            CPolygon pPolygon = new CPolygon();
            CEigenschaftenNamen.SetSpecial(pPolygon, Name);
            return pPolygon;
        }
        /// <summary>
        /// The tag is stored with value 0, and the Ist helpers query it by name only. Unlike
        /// IstEigenschaft, a null o throws NullReferenceException here.
        /// </summary>
        public static void SetSpecial(CBaseGrafikObject o, String Name)
        {
            o.SetEigenschaft(Name, 0d);
        }
        public static CPolygon CreateGrundflaeche()
        {
            return CEigenschaftenNamen.CreateSpecialPolygon(Eigenschaft_Grundriss);
        }
        public static CPolygon CreateDachflaeche()
        {
            // Only polygons built here get the red foreground colour. SetDachflaeche tags an
            // existing polygon without changing its colour.
            CPolygon pPolygon = CEigenschaftenNamen.CreateSpecialPolygon(CEigenschaftenNamen.AUSMITTLUNGNAME_DACHFLAECHE);
            pPolygon._ForegroundColor = ObbeNex.Base.MFColors.m_GetRedColor;
            return pPolygon;
        }
        public static void SetDachflaeche(CPolygon p)
        {
            CEigenschaftenNamen.SetSpecial(p, CEigenschaftenNamen.AUSMITTLUNGNAME_DACHFLAECHE);
        }
        public static void SetGrundriss(CPolygon p)
        {
            CEigenschaftenNamen.SetSpecial(p, Eigenschaft_Grundriss);
        }
        public static CPolygon CreateWandflaeche()
        {
            return CreateSpecialPolygon(CEigenschaftenNamen.AUSMITTLUNGNAME_WANDFLAECHE);
        }

        /// <summary>
        /// The flag is stored as 1 or -1 so it fits the double value type. GetEigenschaftenValues
        /// collects every value stored under a key, so an edge can carry several entries.
        /// </summary>
        public static void AddDachneigungEigenschaft(CEdge pEdge, Ausmittlung.CDachneigungEigenschaft Eigenschaft)
        {
            pEdge.AddEigenschaft(DACHNEIGUNG_NEIGUNG, Eigenschaft.Neigung);
            pEdge.AddEigenschaft(DACHNEIGUNG_HOEHE, Eigenschaft.Hoehe);
            pEdge.AddEigenschaft(DACHNEIGUNG_DACHFLAECHE, Eigenschaft.bDachflaeche ? 1 : -1);
        }

        public static void ClearDachneigungEigenschaften(CEdge pEdge)
        {
            pEdge.RemoveEigenschaft(DACHNEIGUNG_NEIGUNG);
            pEdge.RemoveEigenschaft(DACHNEIGUNG_HOEHE);
            pEdge.RemoveEigenschaft(DACHNEIGUNG_DACHFLAECHE);
        }

        /// <summary>
        /// Walks all properties by index and keeps each value whose name matches, in index order.
        /// An edge without the name yields an empty list, not null.
        /// </summary>
        public static List<double> GetEigenschaftenValues(CEdge pEdge, String Name)
        {
            List<double> Ergebnis = new List<double>();
            for (int i = 0; i < pEdge.CountEigenschaften(); i++)
            {
                double Value;
                if (pEdge.IstEigenschaft(i, Name, out Value))
                    Ergebnis.Add(Value);
            }
            return Ergebnis;
        }
        public delegate void T_SetValue(Ausmittlung.CDachneigungEigenschaft Eigenschaft, double Value);
        /// <summary>
        /// First grows Eigenschaften so there is one element per stored value, then hands the i-th
        /// value to the i-th element. Elements that are already in the list, or values missing from
        /// a shorter series, keep what they had before.
        /// </summary>
        public static void SetEigenschaftenValues(CEdge pEdge, String Name, List<Ausmittlung.CDachneigungEigenschaft> Eigenschaften, T_SetValue SetValue)
        {
            var values = CEigenschaftenNamen.GetEigenschaftenValues(pEdge, Name);
            while (Eigenschaften.Count < values.Count)
                Eigenschaften.Add(new Ausmittlung.CDachneigungEigenschaft());
            for (int i = 0; i < values.Count; i++)
            {
                double v = values[i];
                var Eigenschaft = Eigenschaften[i];
                SetValue(Eigenschaft, v);
            }
        }
        /// <summary>
        /// Fills one field per pass. Example: Neigung values 30 and 45, Hoehe values 0 and 2.5 and
        /// flag values 1 and -1 give two entries: (30, 0, true) and (45, 2.5, false).
        /// </summary>
        public static List<Ausmittlung.CDachneigungEigenschaft> GetDachneigungEigenschaften(CEdge pEdge)
        {
            List<Ausmittlung.CDachneigungEigenschaft> Eigenschaften = new List<Ausmittlung.CDachneigungEigenschaft>();
            SetEigenschaftenValues(pEdge, DACHNEIGUNG_NEIGUNG, Eigenschaften, delegate (Ausmittlung.CDachneigungEigenschaft e, double v)
            {
                e.Neigung = v;
            });
            SetEigenschaftenValues(pEdge, DACHNEIGUNG_HOEHE, Eigenschaften, delegate (Ausmittlung.CDachneigungEigenschaft e, double v)
            {
                e.Hoehe = v;
            });
            SetEigenschaftenValues(pEdge, DACHNEIGUNG_DACHFLAECHE, Eigenschaften, delegate (Ausmittlung.CDachneigungEigenschaft e, double v)
            {
                // Any stored value of 0 or below decodes as false.
                e.bDachflaeche = v > 0;
            });
            return Eigenschaften;
        }
    }
}
