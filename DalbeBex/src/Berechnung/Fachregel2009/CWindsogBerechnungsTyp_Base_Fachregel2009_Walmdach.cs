using System;

using ObbeNex;
using FenbeVan;
using FenbeVan.BasePolygon;


namespace DalbeBex.Berechnung.Fachregel2009
{
    /// <summary>
    /// Hipped-roof base: maps hip-roof edge and zone tables onto the gable-roof tables and adds
    /// worst-case handling for ridge and hip edges.
    /// </summary>
    public abstract class CWindsogBerechnungsTyp_Base_Fachregel2009_Walmdach : CWindsogBerechnungsTyp_Base_Fachregel2009
    {

        public CWindsogBerechnungsTyp_Base_Fachregel2009_Walmdach( string _Haupttyp, string _Bezeichnung, string _BerechnungsName ) : base( _Haupttyp, _Bezeichnung, _BerechnungsName ) { }


        #region statische Public-Methoden

        /// <summary>
        /// Initialisierung des Arrays für die Berechung der CPE-Werte für eine Traufkante für ein Walmdach (ohne Mansardendach)
        /// </summary>
        public static void InitTabellenCPEWertArray_Walmdach_Fachregel2009_Traufe( CTabellenCPEWertArray Array )
        {
            CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach.InitTabellenCPEWertArray_Satteldach_Fachregel2009_Traufe( Array );
        }


        /// <summary>
        /// Initialisierung des Arrays für die Berechung der CPE-Werte für eine Firstkante für ein Walmdach (ohne Mansardendach)
        /// </summary>
        public static void InitTabellenCPEWertArray_Walmdach_Fachregel2009_First( CTabellenCPEWertArray Array )
        {
            CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach.InitTabellenCPEWertArray_Satteldach_Fachregel2009_First( Array );
        }


        /// <summary>
        /// Initialisierung des Arrays für die Berechung der CPE-Werte für die windzugewandten Dachflächen für ein Walmdach (ohne Mansardendach)
        /// </summary>
        public static void InitTabellenCPEWertArray_Walmdach_Fachregel2009_Innen0( CTabellenCPEWertArray Array )
        {
            CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach.InitTabellenCPEWertArray_Satteldach_Fachregel2009_Innen0( Array );
        }


        /// <summary>
        /// Initialisierung des Arrays für die Berechung der CPE-Werte für eine Gratkante für ein Walmdach (ohne Mansardendach)
        /// </summary>
        public static void InitTabellenCPEWertArray_Walmdach_Fachregel2009_Grat( CTabellenCPEWertArray Array )
        {
            // Hip edges reuse the gable-roof verge table, so a hip is rated like a verge.
            CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach.InitTabellenCPEWertArray_Satteldach_Fachregel2009_Ortgang( Array );
        }


        /// <summary>
        /// Initialisierung des Arrays für die Berechung der CPE-Werte für eine Kehlkante für ein Walmdach (ohne Mansardendach)
        /// </summary>
        public static void InitTabellenCPEWertArray_Walmdach_Fachregel2009_Kehle( CTabellenCPEWertArray Array )
        {
            // Valley edges reuse the same verge table; changing the hip mapping above leaves
            // valleys unaffected.
            CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach.InitTabellenCPEWertArray_Satteldach_Fachregel2009_Ortgang( Array );
        }


        /// <summary>
        /// Initialisierung des Arrays für die Berechung der CPE-Werte für die Innenbereiche bei 90° Anströmung für ein Walmdach (ohne Mansardendach)
        /// </summary>
        public static void InitTabellenCPEWertArray_Walmdach_Fachregel2009_Innen90( CTabellenCPEWertArray Array )
        {
            CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach.InitTabellenCPEWertArray_Satteldach_Fachregel2009_Innen90( Array );
        }

        #endregion



        #region Static methods

        /// <summary>
        /// Berechnet CPE-Werte für ein Walmdach
        /// </summary>
        protected static double BerechneCPE_Walmdach_Fachregel2009( CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich, CTabellenCPEWertArray.T_InitTabellenCPEWertArray Fct )
        {
            // Sonderfall: 
            // Ein Satteldach (ohne Mansardendach) hat unter Umständen bei der Berechnung der Außendruckbeiwerte im Grenzbereich verschiedene Bereiche, die geprüft wreden müssen.
            // Ein Walmdach (ohne Mansardendach) ist wiederum ein Sattel- bzw. Mansardendach und hat daher wie ein Sattel- bzw. Mansardendach wie beschrieben verschiedene Bereiche zu prüfen
            double Dachneigung;
            // Delegates to static methods compare equal by method, so only the eaves table reaches
            // this check. If the edge is the eaves at the mansard kink of the higher surface, that
            // surface's pitch replaces the area's own pitch.
            if( Fct == InitTabellenCPEWertArray_Walmdach_Fachregel2009_Traufe && GetDachneigung_WennTraufeDesMansardKnickes_DerHoeherenDachflaeche( WindsogBerechnung, pBereich, out Dachneigung ) )
            {
                return WindsogBerechnung.BerechneCPE( Dachneigung, Fct );
            }


            // First und Grat: schlechtester Fall anhand der Dachneigung
            if( Fct == InitTabellenCPEWertArray_Walmdach_Fachregel2009_First || Fct == InitTabellenCPEWertArray_Walmdach_Fachregel2009_Grat )
            {
                // Ridge and hip edges take the least favourable value over the pitches instead of
                // a single pitch per area.
                return BerechneCPE_SchlechtesterFallAnhandDachneigung( WindsogBerechnung, pBereich, Fct );
            }

            // Sonst: normale Berechnung
            return WindsogBerechnung.BerechneCPE( pBereich, Fct );
        }


        /// <summary>
        /// Sortiert die Vertices so, dass im pVertex1 der Vertex der Trauf-Edge liegt, der auch Teil der Berechnungs-Edge ist.
        /// Im pVertex2 liegt danach der andere Vertex der Trauf-Edge.
        /// </summary>
        protected static void GetTraufVerticesUnterBeachtungRichtung( CKantenBerechnung pKantenBerechnung, out CVertex pVertex1, out CVertex pVertex2 )
        {
            // Out parameters must be assigned before any return; callers get both null when no
            // eaves edge exists or no vertex is shared.
            pVertex1 = pVertex2 = null;


            // Trauf-Edge holen
            CEdge pTraufEdge = GetTraufe( pKantenBerechnung );
            if( pTraufEdge == null )
            {
                CObject.ASSERT( false );
                return;
            }


            // Assumes the calculation edge has exactly two vertices at index 0 and 1.
            CVertex pVertexFirst = pKantenBerechnung.pEdgeBerechnungsObject.Vertices[0];
            CVertex pVertexLast = pKantenBerechnung.pEdgeBerechnungsObject.Vertices[1];

            CVertex pVertex0Trauf = pTraufEdge.Vertices[0];
            CVertex pVertex1Trauf = pTraufEdge.Vertices[1];

            // checken, ob der erste Vertex der Traufe in der Berechnungs-Edge enthalten ist
            if( pVertexFirst == pVertex0Trauf || pVertexLast == pVertex0Trauf )
            {
                pVertex1 = pVertex0Trauf;
                pVertex2 = pVertex1Trauf;
                return;
            }

            // checken, ob der zweite Vertex der Traufe in der Berechnungs-Edge enthalten ist
            if( pVertexFirst == pVertex1Trauf || pVertexLast == pVertex1Trauf )
            {
                // Swapping the eaves vertices keeps the shared end in pVertex1 whichever way the
                // eaves edge is stored.
                pVertex1 = pVertex1Trauf;
                pVertex2 = pVertex0Trauf;
                return;
            }

            // Without a shared vertex both outputs stay null after the assertion.
            CObject.ASSERT( false );
        }

        #endregion

    }

}
