/*
 * Loads a list of fixed-layout records from a file embedded as a resource. The generic base only
 * builds the resource name from a file name. The geodata subclass binds it to "Geodaten.bin" and
 * reads each record's fields in order.
 */
namespace ObbeNex.Stammdaten
{
    public abstract class CStammdatenBase_Binary_Global<T> : DocView.CStammdatenBase_Binary<T> where T: new()
    {
        string m_FileName;
        public CStammdatenBase_Binary_Global(string _FileName)
        {
            m_FileName = _FileName;
        }

        public override string GetResourceName()
        {
            // Example: "Geodaten.bin" becomes "ObbeNex.StammdatenDateien.Geodaten.bin".
            return "ObbeNex.StammdatenDateien." + m_FileName;
        }
    }

    public class CStammdaten_Geodaten_Binary : CStammdatenBase_Binary_Global<CGeodatenItem_Binary>
    {
        public CStammdaten_Geodaten_Binary() : base("Geodaten.bin")
        {

        }

        /// <summary>
        /// The read order and the out parameter types must match the file layout exactly. The type
        /// of each field selects the Read overload, so changing a field's type or moving a line
        /// shifts every field after it.
        /// </summary>
        protected override void ReadItem(System.IO.Stream stream, CGeodatenItem_Binary Item)
        {
            Read(stream, out Item.m_PLZStr);
            Read(stream, out Item.m_Ort);
            Read(stream, out Item.m_HoeheNN);
            Read(stream, out Item.m_Breite);
            Read(stream, out Item.m_Laenge);
            Read(stream, out Item.m_RBem);
            Read(stream, out Item.m_RNot);

            Read(stream, out Item.m_Windzone);
            Read(stream, out Item.m_Schneelastzone);
            Read(stream, out Item.m_NorddeutscheTiefland);
        }
    }
}
