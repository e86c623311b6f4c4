/*
 * Builds a roof type's floor plan from a template outline and writes it, together with the roof
 * surfaces, edge colours and dimension labels, into a CPolygonSet. A subclass first calls one of
 * the SetGrundrissPunkte_* presets, which replace GrundrissPointArray with an outline whose
 * consecutive points share an x or a y value. CalcPointArray walks that outline side by side,
 * taking each side's measured length and only the sign of its template direction, and produces an
 * axis-parallel vertex ring that starts at the origin. AddGrundriss turns the ring into edges and
 * a base polygon. Add lets the subclass add its surfaces through AddFlaechen, then styles them and
 * labels their edges.
 */
using System;
using System.Collections.Generic;
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using FenbeVan.Assistenten;

namespace FenbeVan.Dachtypen
{
    public abstract class CBaseFlaechenTyp : ObbeNex.Base.CListViewItem
    {
        /// <summary>
        /// Passed on by the instance AddDefaultBemassung overload; when true, no edge gets a
        /// special label, so only the L-numbered labels for Dachrand edges are added.
        /// </summary>
        public abstract Boolean IstFlachdach();

        /// <summary>
        /// Called first by Add; the result it reports decides whether Add colours every edge in the
        /// set black or red.
        /// </summary>
        protected abstract void AddFlaechen(CPolygonSet PolygonSet, out CSuccessResult SuccessResult);

        public String m_Name { set; get; }
        public String m_PictID { set; get; }
        
        /// <summary>
        /// Template outline filled by one of the SetGrundrissPunkte_* presets; it must be filled
        /// before GetLinie or CalcPointArray is called. SimuliereRechteckGrundrissEingabe and
        /// IstGrundrissRechteckUndHorizontalAusgerichtet read and write the Laenge of these points
        /// directly.
        /// </summary>
        public List<CGrundrissPoint> GrundrissPointArray = new List<CGrundrissPoint>();
        /// <summary>
        /// Only the Shed and TrogSattelReihe presets fill this list; the other presets leave it as
        /// it is.
        /// </summary>
        public List<CGrundrissPoint> GrundrissHilfslinienPointArray = new List<CGrundrissPoint>();
        
		public CBaseFlaechenTyp(String _Name, String _PictID)
        {
            m_Name = _Name;
            m_PictID = _PictID;
        }

        /// <summary>
        /// Returns side Index from point Index to the next point, wrapping the last index back to
        /// point 0: with 4 points, GetLinie(3) joins point 3 and point 0. An index outside the list
        /// throws.
        /// </summary>
        public CGrundrissLinie GetLinie(int Index)
        {
            return new CGrundrissLinie(
                GrundrissPointArray[Index],
                GrundrissPointArray[(Index + 1) >= GrundrissPointArray.Count ? 0 : (Index + 1)]
                );
        }

		/// <summary>
		/// Each preset clears the list first, so calling another preset replaces the outline rather
		/// than extending it.
		/// </summary>
		protected void SetGrundrissPunkte_Rechteck()
		{
			GrundrissPointArray.Clear();
			GrundrissPointArray.Add(new CGrundrissPoint(20, 30));
			GrundrissPointArray.Add(new CGrundrissPoint(80, 30));
			GrundrissPointArray.Add(new CGrundrissPoint(80, 70));
			GrundrissPointArray.Add(new CGrundrissPoint(20, 70));
		}

		protected void SetGrundrissPunkte_Quadrat()
		{
			GrundrissPointArray.Clear();
			GrundrissPointArray.Add(new CGrundrissPoint(30, 30));
			GrundrissPointArray.Add(new CGrundrissPoint(70, 30));
			GrundrissPointArray.Add(new CGrundrissPoint(70, 70));
			GrundrissPointArray.Add(new CGrundrissPoint(30, 70));
		}

		/// <summary>
		/// Six points, so CalcPointArray measures the first four sides and derives the last two
		/// when it closes the ring.
		/// </summary>
		protected void SetGrundrissPunkte_LForm()
		{
			GrundrissPointArray.Clear();
			GrundrissPointArray.Add(new CGrundrissPoint(20, 20));
			GrundrissPointArray.Add(new CGrundrissPoint(45, 20));
			GrundrissPointArray.Add(new CGrundrissPoint(45, 50));
			GrundrissPointArray.Add(new CGrundrissPoint(80, 50));
			GrundrissPointArray.Add(new CGrundrissPoint(80, 80));
			GrundrissPointArray.Add(new CGrundrissPoint(20, 80));
		}


		protected void SetGrundrissPunkte_UForm()
		{
			GrundrissPointArray.Clear();
			GrundrissPointArray.Add(new CGrundrissPoint(20, 20));
			GrundrissPointArray.Add(new CGrundrissPoint(30, 20));
			GrundrissPointArray.Add(new CGrundrissPoint(30, 50));
			GrundrissPointArray.Add(new CGrundrissPoint(45, 50));
			GrundrissPointArray.Add(new CGrundrissPoint(45, 30));
			GrundrissPointArray.Add(new CGrundrissPoint(80, 30));
			GrundrissPointArray.Add(new CGrundrissPoint(80, 80));
			GrundrissPointArray.Add(new CGrundrissPoint(20, 80));
		}


		protected void SetGrundrissPunkte_TForm()
		{
			GrundrissPointArray.Clear();
			GrundrissPointArray.Add(new CGrundrissPoint(10, 10));
			GrundrissPointArray.Add(new CGrundrissPoint(90, 10));
			GrundrissPointArray.Add(new CGrundrissPoint(90, 60));
			GrundrissPointArray.Add(new CGrundrissPoint(65, 60));
			GrundrissPointArray.Add(new CGrundrissPoint(65, 90));
			GrundrissPointArray.Add(new CGrundrissPoint(40, 90));
			GrundrissPointArray.Add(new CGrundrissPoint(40, 40));
			GrundrissPointArray.Add(new CGrundrissPoint(10, 40));
		}


		protected void SetGrundrissPunkte_TForm_Regelmaessig()
		{
			GrundrissPointArray.Clear();
			GrundrissPointArray.Add(new CGrundrissPoint(10, 20));
			GrundrissPointArray.Add(new CGrundrissPoint(90, 20));
			GrundrissPointArray.Add(new CGrundrissPoint(90, 60));
			GrundrissPointArray.Add(new CGrundrissPoint(70, 60));
			GrundrissPointArray.Add(new CGrundrissPoint(70, 80));
			GrundrissPointArray.Add(new CGrundrissPoint(40, 80));
			GrundrissPointArray.Add(new CGrundrissPoint(40, 60));
			GrundrissPointArray.Add(new CGrundrissPoint(10, 60));
		}

		protected void SetGrundrissPunkte_ZForm()
		{
			GrundrissPointArray.Clear();
			GrundrissPointArray.Add(new CGrundrissPoint(10, 10));
			GrundrissPointArray.Add(new CGrundrissPoint(60, 10));
			GrundrissPointArray.Add(new CGrundrissPoint(60, 50));
			GrundrissPointArray.Add(new CGrundrissPoint(90, 50));
			GrundrissPointArray.Add(new CGrundrissPoint(90, 90));
			GrundrissPointArray.Add(new CGrundrissPoint(30, 90));
			GrundrissPointArray.Add(new CGrundrissPoint(30, 30));
			GrundrissPointArray.Add(new CGrundrissPoint(10, 30));
		}


		protected void SetGrundrissPunkte_HForm()
		{
			GrundrissPointArray.Clear();
			GrundrissPointArray.Add(new CGrundrissPoint(10, 10));
			GrundrissPointArray.Add(new CGrundrissPoint(30, 10));
			GrundrissPointArray.Add(new CGrundrissPoint(30, 35));
			GrundrissPointArray.Add(new CGrundrissPoint(60, 35));
			GrundrissPointArray.Add(new CGrundrissPoint(60, 15));
			GrundrissPointArray.Add(new CGrundrissPoint(90, 15));
			GrundrissPointArray.Add(new CGrundrissPoint(90, 80));
			GrundrissPointArray.Add(new CGrundrissPoint(70, 80));
			GrundrissPointArray.Add(new CGrundrissPoint(70, 60));
			GrundrissPointArray.Add(new CGrundrissPoint(40, 60));
			GrundrissPointArray.Add(new CGrundrissPoint(40, 90));
			GrundrissPointArray.Add(new CGrundrissPoint(10, 90));
		}

		protected void SetGrundrissPunkte_EForm()
		{
			GrundrissPointArray.Clear();
			GrundrissPointArray.Add(new CGrundrissPoint(10, 10));
			GrundrissPointArray.Add(new CGrundrissPoint(70, 10));
			GrundrissPointArray.Add(new CGrundrissPoint(70, 30));
			GrundrissPointArray.Add(new CGrundrissPoint(25, 30));
			GrundrissPointArray.Add(new CGrundrissPoint(25, 45));
			GrundrissPointArray.Add(new CGrundrissPoint(60, 45));
			GrundrissPointArray.Add(new CGrundrissPoint(60, 60));
			GrundrissPointArray.Add(new CGrundrissPoint(35, 60));
			GrundrissPointArray.Add(new CGrundrissPoint(35, 75));
			GrundrissPointArray.Add(new CGrundrissPoint(90, 75));
			GrundrissPointArray.Add(new CGrundrissPoint(90, 90));
			GrundrissPointArray.Add(new CGrundrissPoint(10, 90));
		}

		protected void SetGrundrissPunkte_FForm()
		{
			GrundrissPointArray.Clear();
			GrundrissPointArray.Add(new CGrundrissPoint(10, 10));
			GrundrissPointArray.Add(new CGrundrissPoint(75, 10));
			GrundrissPointArray.Add(new CGrundrissPoint(75, 40));
			GrundrissPointArray.Add(new CGrundrissPoint(30, 40));
			GrundrissPointArray.Add(new CGrundrissPoint(30, 50));
			GrundrissPointArray.Add(new CGrundrissPoint(90, 50));
			GrundrissPointArray.Add(new CGrundrissPoint(90, 75));
			GrundrissPointArray.Add(new CGrundrissPoint(50, 75));
			GrundrissPointArray.Add(new CGrundrissPoint(50, 90));
			GrundrissPointArray.Add(new CGrundrissPoint(10, 90));
		}


        protected void SetGrundrissPunkte_PlusForm()
        {
            GrundrissPointArray.Clear();
            GrundrissPointArray.Add(new CGrundrissPoint(35, 10));
            GrundrissPointArray.Add(new CGrundrissPoint(60, 10));
            GrundrissPointArray.Add(new CGrundrissPoint(60, 25));
            GrundrissPointArray.Add(new CGrundrissPoint(90, 25));
            GrundrissPointArray.Add(new CGrundrissPoint(90, 55));
            GrundrissPointArray.Add(new CGrundrissPoint(70, 55));
            GrundrissPointArray.Add(new CGrundrissPoint(70, 90));
            GrundrissPointArray.Add(new CGrundrissPoint(45, 90));
            GrundrissPointArray.Add(new CGrundrissPoint(45, 70));
            GrundrissPointArray.Add(new CGrundrissPoint(10, 70));
            GrundrissPointArray.Add(new CGrundrissPoint(10, 35));
            GrundrissPointArray.Add(new CGrundrissPoint(35, 35));
        }

        /// <summary>
        /// The outline matches the TrogSattelReihe preset; only their helper lines differ.
        /// </summary>
        protected void SetGrundrissPunkte_Shed()
        {
            GrundrissPointArray.Clear();
            GrundrissPointArray.Add(new CGrundrissPoint(35, 30));
            GrundrissPointArray.Add(new CGrundrissPoint(65, 30));
            GrundrissPointArray.Add(new CGrundrissPoint(65, 70));
            GrundrissPointArray.Add(new CGrundrissPoint(35, 70));
        }

        /// <summary>
        /// The helper points lie on the outline's top and bottom rows, y 30 and y 70, stretched to
        /// x 5 and x 95, followed by the two outer verticals joining those rows.
        /// </summary>
        protected void SetGrundrissHilfslinien_Shed()
        {
            GrundrissHilfslinienPointArray.Clear();
            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(5, 30));
            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(95, 30));
            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(5, 70));
            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(95, 70));

            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(5, 30));
            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(5, 70));
            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(95, 30));
            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(95, 70));
        }


        protected void SetGrundrissPunkte_TrogSattelReihe()
        {
            GrundrissPointArray.Clear();
            GrundrissPointArray.Add(new CGrundrissPoint(35, 30));
            GrundrissPointArray.Add(new CGrundrissPoint(65, 30));
            GrundrissPointArray.Add(new CGrundrissPoint(65, 70));
            GrundrissPointArray.Add(new CGrundrissPoint(35, 70));
        }

        protected void SetGrundrissHilfslinien_TrogSattelReihe()
        {
            GrundrissHilfslinienPointArray.Clear();
            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(5, 30));
            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(95, 30));
            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(5, 70));
            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(95, 70));

            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(5, 30));
            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(5, 70));
            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(95, 30));
            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(95, 70));


            // Besides the frame shared with the shed preset, three verticals at x 20, 50 and 80
            // span from y 30 to y 70.
            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(20, 30));
            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(20, 70));

            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(50, 30));
            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(50, 70));

            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(80, 30));
            GrundrissHilfslinienPointArray.Add(new CGrundrissPoint(80, 70));
        }

        /// <summary>
        /// Returns the wall ring in measured units, starting at (0,0,0). An error is only recorded
        /// in SuccessResult, and the list is still returned. Each check writes the same message, so
        /// a later check can't undo an earlier failure.
        /// </summary>
        public virtual List<CVertex> CalcPointArray(out CSuccessResult SuccessResult)
        {
            List<CVertex> VertexPointArray = new List<CVertex>();
            
            CVertex p = new CVertex(0, 0, 0);
            SuccessResult = CSuccessResult.OK();
            
            VertexPointArray.Add(p);




			// Only Count-2 sides are measured; the last two follow from closing the ring. For a
			// rectangle with L=8 and B=5 this gives (0,0), (8,0) and (8,5), and the closing step
			// adds (0,5).
			for (int i = 0; i < GrundrissPointArray.Count - 2; i++)
            {
                CGrundrissLinie lin = GetLinie(i);
                double laenge = lin.GetGemesseneLaenge();

                // With a square outline GetCountGrundrissLinienEingaben asks for one length only,
                // so every later side reuses side 0's length.
                if (IstQuadratischerGrundriss() && (i > 0))
                {
					// Short-Cut: da alles Quadratisch dann egal, die 1.Linie verwenden
					laenge = GetLinie(0).GetGemesseneLaenge();
                }

				// Any side shorter than 0.2 marks the result as failed, but the walk still goes
				// on, so the vertex count stays the same.
				if (laenge < 0.2)
				{
					SuccessResult = CSuccessResult.Fehler("Bitte Längen prüfen");
				}


                CSize2D_Int laenge_dxdy = lin.GetDXDY();
                CVertex pneu = new CVertex(p);
                // Only the sign of the template's dx or dy is used, and a side with any dx moves
                // along x alone. The presets' axis-parallel sides are what make this match the
                // template shape.
                if (laenge_dxdy.cx != 0)
                {
                    pneu.x = pneu.x + Math.Sign(laenge_dxdy.cx) * (laenge);
                }
                else
                {
                    pneu.y = pneu.y + Math.Sign(laenge_dxdy.cy) * (laenge);
                };
                p = pneu;
                VertexPointArray.Add(pneu);
            }


			// If the last walked point still lies within 0.2 of either axis, the closing vertex
			// would fall onto the origin's axis lines and the ring would collapse.
			if (Math.Abs(p.x) < 0.2 || Math.Abs(p.y) < 0.2)
			{
				SuccessResult = CSuccessResult.Fehler("Bitte Längen prüfen");
			}



			//letzte Wand schließen
			if (GetLinie(GrundrissPointArray.Count - 2).GetDXDY().cx != 0)
            {
                // The last template side, Count-2, decides the closing corner. If it runs
                // horizontally, the ring goes back to x 0 at the current y. Otherwise it drops to
                // y 0 at the current x. The implicit edge back to the origin then completes the
                // ring.
                VertexPointArray.Add(new CVertex(0, p.y, 0));
            }
            else
            {
                VertexPointArray.Add(new CVertex(p.x,0, 0));
            }




            CClipperPolygon XYZ = new CClipperPolygon(VertexPointArray, T_Create_HoleOption.NoHole);


			// Measured lengths that don't add up, for example an L whose inner sides overshoot the
			// outer ones, give a polygon that fails this right-angle check.
			if (!XYZ.FlaecheIstRechtwinklig())
			{
				SuccessResult = CSuccessResult.Fehler("Bitte Längen prüfen");
			}


			return (VertexPointArray);
        }

 
		/// <summary>
		/// Same as the overload below with start index 0, so the ring keeps the origin as its first
		/// vertex.
		/// </summary>
		public CPolygon AddGrundriss(CPolygonSet PolygonSet, out CSuccessResult SuccessResult)
		{
			return (AddGrundriss(PolygonSet, 0, out SuccessResult));
		}

		/// <summary>
		/// False for any outline without exactly 4 points. It compares the lengths stored on points
		/// 0 and 1, so equal lengths also give false.
		/// </summary>
		public Boolean IstGrundrissRechteckUndHorizontalAusgerichtet()
        {
            if (GrundrissPointArray.Count != 4)
                return (false);

            Double Laenge_0_dx=  GrundrissPointArray[0].Laenge;
            Double Laenge_1_dy=   GrundrissPointArray[1].Laenge;

            return (Laenge_0_dx > Laenge_1_dy);
        }

		/// <summary>
		/// Adds the ring's vertices to the set, one Dachrand edge per side, and a base polygon made
		/// of those same edge objects. The polygon is returned and also marked as Grundriss.
		/// </summary>
		public CPolygon AddGrundriss(CPolygonSet PolygonSet, int RelStartpunktIndex, out CSuccessResult SuccessResult)
		{
			List<CVertex> WandPointArray = CalcPointArray(out SuccessResult);

			// Rotates the ring so that vertex RelStartpunktIndex comes first: with 4 vertices and
			// index 1 the order becomes 1, 2, 3, 0. An index of 0 or one that is out of range
			// leaves the order unchanged.
			if ((RelStartpunktIndex > 0) && (RelStartpunktIndex < WandPointArray.Count))
			{
				List<CVertex> WandPointArray2 = new List<CVertex>();
				WandPointArray2.AddRange(WandPointArray);

				WandPointArray.Clear();
				for (int i = 0; i < WandPointArray2.Count; i++)
				{
					int Neu = (i + RelStartpunktIndex) % WandPointArray2.Count;
					WandPointArray.Add(WandPointArray2[Neu]);
				}
			};



			CPolygon Grundriss_Flaeche = CEigenschaftenNamen.CreateGrundflaeche();
			PolygonSet.Vertices.AddRange(WandPointArray);
			for (int i = 0; i < WandPointArray.Count; i++)
			{
				CVertex p1 = WandPointArray[i];
				// The last vertex joins back to the first, which closes the ring.
				CVertex p2 = WandPointArray[(i == WandPointArray.Count - 1) ? 0 : i + 1];

				CEdge Edge_Dachrand = CEigenschaftenNamen.CreateDachrand(p1, p2);
                Edge_Dachrand.Liniendicke = 2;
				PolygonSet.Edges.Add(Edge_Dachrand);

				// The same edge instance goes into both PolygonSet.Edges and the base polygon, so
				// a change made through either is seen by both.
				Grundriss_Flaeche.Edges.Add(Edge_Dachrand);
			}

			PolygonSet.Polygone.Add(Grundriss_Flaeche);
			CEigenschaftenNamen.SetGrundriss(Grundriss_Flaeche);


			return (Grundriss_Flaeche);
		}

        /// <summary>
        /// Returns the zero-based position, counting roof-surface polygons only, of the first one
        /// whose edge list contains e, or -1 if none does.
        /// </summary>
        private static int GetLfdNrDZugehoerigeDachflaeche(CPolygonSet PolygonSet, CEdge e )
        {
            int zaehler = 0;
            foreach (CPolygon p in PolygonSet.Polygone)
            {
                if (CEigenschaftenNamen.IstDachflaeche(p))
                {
                    if (p.Edges.IndexOf(e) >= 0)
                    {
                        return (zaehler);
                    };
                    zaehler = zaehler + 1;
                };
            };
            return (-1);

        }


        /// <summary>
        /// A null result means the edge gets no special label. The Index parameter is not read.
        /// </summary>
        protected static string GetSpezialBemassungText(CPolygonSet PolygonSet, int Index, CEdge e , Boolean bIstFuerFlachdach)
        {
            if (bIstFuerFlachdach)
            {
                return (null);
            }


            if (CEigenschaftenNamen.IstTraufe(e))
            {
                int laufendeNummerdesDachflaechenPolygons = GetLfdNrDZugehoerigeDachflaeche(PolygonSet, e);
                // The number is 1-based and counts roof surfaces in polygon order, as
                // AddDefaultBemassung does when it names them F1, F2 and so on, so T2 belongs to
                // surface F2. An edge in no surface yields T0.
                return String.Format("T{0} =",  laufendeNummerdesDachflaechenPolygons+1);
            }
            else if (CEigenschaftenNamen.IstFirst(e))
            {
                return ("F=");
            }
            else if (CEigenschaftenNamen.IstOrtgang(e))
            {
                return ("O=");
            }
            else if (CEigenschaftenNamen.IstKehleOderGrat(e))
            {
                // An empty string is not null, so Kehle and Grat edges still get a dimension; it
                // just has no extra text.
                return ("");
            }
            else if (CEigenschaftenNamen.IstWandanschluss(e))
            {
                return ("W=");
            };
            return (null);
        }




        /// <summary>
        /// First pass: a dimension for every edge with a special label. Only if none was added does
        /// every Dachrand edge get an L label instead.
        /// </summary>
        public static void AddDefaultBemassung(CPolygonSet PolygonSet, Boolean bIstFuerFlachdach)
        {


            int AnzSpezialBemassung = 0;
            for (int i = 0; i < PolygonSet.Edges.Count; i++)
            {
                CEdge e = PolygonSet.Edges[i];

                String sBemassung = GetSpezialBemassungText(PolygonSet, i, e , bIstFuerFlachdach);
                if (sBemassung != null)
                {
                    AnzSpezialBemassung = AnzSpezialBemassung + 1;
                    CBemassung bm = new CBemassung(e);
                    bm.ZusatzText = sBemassung;
                    PolygonSet.Bemassung.Add(bm);
                };
            };

            if (AnzSpezialBemassung == 0)
            {
                for (int i = 0; i < PolygonSet.Edges.Count; i++)
                {
                    CEdge ee = PolygonSet.Edges[i];
                    if (CEigenschaftenNamen.IstDachrand(ee))
                    {
                        CBemassung bm = new CBemassung(ee);
                        // The number comes from the edge's position in the whole edge list, so it
                        // can skip values: Dachrand edges at positions 0 and 2 become L1 and L3.
                        bm.ZusatzText = string.Format("L{0}=", i + 1);
                        PolygonSet.Bemassung.Add(bm);
                    };
                };

            };

            // Runs after both passes, so duplicates from either pass are removed before the
            // surfaces are named.
            PolygonSet.RemoveDoppelteBemassung();



            // Die Dachflächen benennen
            int zaehler = 0;
            // Only roof surfaces are counted, so a base polygon listed between them does not shift
            // the F numbers.
            foreach (CPolygon p in PolygonSet.Polygone)
            {
                if (CEigenschaftenNamen.IstDachflaeche(p))
                {
                    zaehler = zaehler + 1;
                    p.Name = String.Format("F{0}", zaehler);
                };
            };



        }


        public void AddDefaultBemassung(CPolygonSet PolygonSet)
        {
            AddDefaultBemassung(PolygonSet, IstFlachdach());
		}

		/// <summary>
		/// The order matters. The surfaces must exist before they are styled, and SuccessResult
		/// must be known before the edges are coloured. The labelling at the end needs the final
		/// edge roles.
		/// </summary>
		public virtual void Add(CPolygonSet PolygonSet, out CSuccessResult SuccessResult)
		{
			AddFlaechen(PolygonSet, out SuccessResult);


			// Dachflächen
			int zaehler = 0;

			for (int i = 0; i < PolygonSet.Polygone.Count; i++)
			{
				CPolygon p = PolygonSet.Polygone[i];
				if (CEigenschaftenNamen.IstDachflaeche(p))
				{
					// The counter advances before the test, so the first roof surface gets
					// ForwardDiagonal, the second DiagonalCross, and so on alternately.
					p.Style = ((zaehler = zaehler + 1) % 2 == 0) ? T_HatchStyle.DiagonalCross : T_HatchStyle.ForwardDiagonal;
				};
			};

            

            for (int i = 0; i < PolygonSet.Edges.Count; i++)
            {
                // Every edge in the set is coloured, including edges that were in it before
                // AddFlaechen ran.
                PolygonSet.Edges[i]._ForegroundColor = CSuccessResult.Success(SuccessResult) ? Xamarin.Forms.Color.Black : Xamarin.Forms.Color.Red;
            };


            AddDefaultBemassung(PolygonSet);
		}
        
        
        /// <summary>
        /// Writes the lengths to points 0 to 3 so that opposite sides match; fewer than 4 points
        /// throws.
        /// </summary>
        public void SimuliereRechteckGrundrissEingabe(Double Laenge, Double Breite)
        {
            GrundrissPointArray[0].Laenge=Laenge;
            GrundrissPointArray[1].Laenge=Breite;
            GrundrissPointArray[2].Laenge=Laenge;
            GrundrissPointArray[3].Laenge=Breite;
        }


        /// <summary>
        /// Matches the number of sides that CalcPointArray measures: Count-2, or 1 for a square
        /// outline.
        /// </summary>
        public virtual Int32 GetCountGrundrissLinienEingaben()
        {
            if (IstQuadratischerGrundriss())
                return (1);


			return (GrundrissPointArray.Count - 2);
           
        }


        /// <summary>
        /// Subclasses return true to make CalcPointArray and the input count use a single length.
        /// </summary>
        protected virtual Boolean IstQuadratischerGrundriss()
        {
            return (false);
        }



		public virtual Int32 GetCountDachneigungEingaben()
		{
			return (0);
		}



        /// <summary>
        /// Null here means the base type offers no value choices.
        /// </summary>
        public virtual List<CValueEingabeAssistentHelper> GetValueWahl()
        {
            return (null);
        }





		/// <summary>
		/// Ties keep the earlier edge.
		/// </summary>
		protected CEdge GetKuerzesteLinie(List<CEdge> Linien)
		{
            if (Linien.Count == 0)
            {
                // An empty list yields a new edge of length 1 along x, not null.
                return (new CEdge(new CVertex(0,0,0), new CVertex(1,0,0)));
            }


			CEdge KuerzesteLinie = Linien[0];
			for (int i=1; i< Linien.Count; i++)
			{
				CEdge e = Linien[i];
				if (e.GetLaenge() < KuerzesteLinie.GetLaenge())
					KuerzesteLinie = e;
			};

			return (KuerzesteLinie);
		}

 

    }
}
