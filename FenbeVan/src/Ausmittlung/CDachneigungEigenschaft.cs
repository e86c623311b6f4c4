/*
 * Holds one roof-pitch setting, and a list of points along an edge kept sorted by position.
 * CPunktListe keeps three parallel lists for positions, indices and vertices. Each insert goes to
 * the same place in all three, so entry a in each list belongs together.
 */
using System;
using System.Collections.Generic;
using FenbeVan.BasePolygon;

namespace FenbeVan.Ausmittlung
{
    public class CDachneigungEigenschaft
    {
        public double Neigung;
        public double Hoehe;
        /// <summary>
        /// Stays true when the parameterless constructor is used.
        /// </summary>
        public bool bDachflaeche = true;

        public CDachneigungEigenschaft()
        {
        }

        public CDachneigungEigenschaft(double _Neigung, double _Hoehe, bool _bDachflaeche)
        {
            Neigung = _Neigung;
            Hoehe = _Hoehe;
            bDachflaeche = _bDachflaeche;
        }
    }

    /// <summary>
    /// Punkte auf einer Kante
    /// </summary>
    public class CPunktListe
    {
        /// <summary>
        /// sortierte Liste der Punkte 
        /// </summary>
        public List<double> l = new List<double>();
        /// <summary>
        /// Index aller Punkte
        /// </summary>
        public List<int> Idx = new List<int>();
        public List<CVertex> Vertices = new List<CVertex>();

        /// <summary>
        /// A linear scan inserts before the first position strictly greater than _l, so equal
        /// positions keep their insertion order. Example: with l = [1, 3], inserting 3 appends
        /// after the existing 3, while inserting 2 goes to index 1.
        /// </summary>
        public void EinfuegenPunktliste(double _l, int _Idx, CVertex _pVertex)
        {
            for (int a = 0; a < l.Count; a++)
            {
                if (l[a] > _l)
                {
                    l.Insert(a, _l);
                    Idx.Insert(a, _Idx);
                    Vertices.Insert(a, _pVertex);
                    return;
                }
            }

            // Reached when no position is greater, including when the list is empty.
            l.Add(_l);
            Idx.Add(_Idx);
            Vertices.Add(_pVertex);
        }
    }
}
