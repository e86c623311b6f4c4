using ObbeNex.Base;
using FenbeVan.BasePolygon;

namespace FenbeVan.Dachtypen
    {
    /// <summary>
    /// Basis-Datenklasse für den Typ "Flachdachfläche"
    /// </summary>
    public class CBaseFlachdachFlaechenTyp : CBaseFlaechenTyp
        {
        public CBaseFlachdachFlaechenTyp( string _Name, string _PictID ) : base( _Name, _PictID )
            {
            }

        /// <summary>
        /// Liefert true, wenn der Flächentyp die Grundlage für die Berechnung eines Flachdachs verwendet werden kann
        /// </summary>
        /// <returns></returns>
        public override bool IstFlachdach()
            {
            return true;
            }


        protected override void AddFlaechen( CPolygonSet PolygonSet, out CSuccessResult SuccessResult )
            {
            CPolygon pGrundriss = AddGrundriss( PolygonSet, 0, out SuccessResult );
            // On failure, SuccessResult carries the error out, and the outline is not touched
            // because it may not be usable.
            if( !CSuccessResult.Success( SuccessResult ) )
                return;

            // Clearing must come before the marking, or it would erase the roof-surface mark.
            pGrundriss.ClearEigenschaften();
            CEigenschaftenNamen.SetDachflaeche( pGrundriss );

            }
        }
    }
