/*
 * List of norm roof types, each with its preview polygons.
 */
using System.Collections.Generic;

namespace DalbeBex.Berechnung
{
    public class CNormDachtypItemArray : List<CNormDachtypItem>
    {
        /// <summary>
        /// Matches by reference, so an equal but separate type object is not found.
        /// </summary>
        public CNormDachtypItem GetItem(CBaseNormDachtyp pNormDachtyp)
        {
            foreach (CNormDachtypItem Item in this)
            {
                if (Item.pBaseNormDachtyp == pNormDachtyp)
                {
                    return Item;
                }
            }
            return null;
        }
        /// <summary>
        /// Matches by GetName text rather than by reference, returning the stored type; nothing is
        /// removed from the list.
        /// </summary>
        public CBaseNormDachtyp GetAndDeleteIfExist(CBaseNormDachtyp pNormDachtyp)
        {
            foreach (CNormDachtypItem Item in this)
            {
                if (Item.pBaseNormDachtyp.GetName() == pNormDachtyp.GetName())
                {
                    return Item.pBaseNormDachtyp;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns a stored type with the same name if there is one, otherwise adds the given type
        /// and builds its preview. Callers should use the returned object, which may be a different
        /// instance.
        /// </summary>
        public CBaseNormDachtyp AddOrDeleteIfExist(CBaseNormDachtyp pNormDachtyp)
        {
            CBaseNormDachtyp Item = GetAndDeleteIfExist(pNormDachtyp);
            if (Item != null)
            {
                return Item;
            }
            CNormDachtypItem NewItem = new CNormDachtypItem();
            this.Add(NewItem);
            // The preview is built only for new entries, on the item's own PolygonSet.
            NewItem.pBaseNormDachtyp = pNormDachtyp;
            NewItem.pBaseNormDachtyp.InitFlaechePolygonSet3DVorschau(NewItem.PolygonSet);
            return NewItem.pBaseNormDachtyp;
        }
    }
}
