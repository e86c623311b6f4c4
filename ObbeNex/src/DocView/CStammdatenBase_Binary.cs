/*
 * Reads master data from a binary resource stream in a fixed layout. The stream holds an int, a
 * double and a string sanity value, then a version int, and a date and time that become
 * m_Datenstand. After that come an item count, that many items decoded by the subclass's ReadItem,
 * and an end-marker string. The Read overloads are the shared primitives: fixed-size values are
 * read whole and converted with BitConverter, and strings are length-prefixed UTF-8. Any mismatch
 * or short read throws, so a failure leaves Read as an exception rather than an error result.
 * LadeStammdaten hands off to the base class's LadeDaten.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using ObbeNex.Base;

namespace ObbeNex.DocView
{
    public abstract class CStammdatenBase_Binary<T> : CBaseResourceStreamReader, IStammdatenBase where T : new()
    {
        public String m_Datenstand = "";
        public List<T> m_ItemArray = new List<T>();

        protected abstract void ReadItem(Stream stream, T Item);

        /// <summary>
        /// The file must repeat these fixed values. BitConverter follows the platform byte order,
        /// so the int check also fails when the file's byte order differs. The three string
        /// characters take 6 bytes in UTF-8, so text written in another encoding fails the string
        /// check.
        /// </summary>
        private const double SanityCheckDouble = 1234567.89;
        private const int SanityCheckInt = 123456789;
        //0x075bcd15
        private const string SanityCheckString = "äöü";
        private const string SanityCheckEOF = "MFEOF";

        /// <summary>
        /// Throws unless a single stream.Read call returns exactly Length bytes; a Length of 0
        /// leaves Data null without touching the stream.
        /// </summary>
        protected void Read(Stream stream, out byte[] Data, int Length)
        {
            Data = null;
            if (Length == 0)
                return;
            Data = new byte[Length];
            if (stream.Read(Data, 0, Length) != Length)
                throw new Exception("Fehler beim Lesen der Daten");

        }
        protected void Read(Stream stream, out int Value)
        {
            byte[] Data;
            Read(stream, out Data, 4);
            Value = BitConverter.ToInt32(Data, 0);
        }
        protected void Read(Stream stream, out byte Value)
        {
            byte[] Data;
            Read(stream, out Data, 1);
            Value = Data[0];
        }
        protected void Read(Stream stream, out double Value)
        {
            byte[] Data;
            Read(stream, out Data, 8);
            Value = BitConverter.ToDouble(Data, 0);
        }
        protected void ReadIntFromByte(Stream stream, out int Value)
        {
            byte Data;
            Read(stream, out Data);
            Value = Data;
        }
        /// <summary>
        /// Six bytes: a 4-byte year, then month and day as one byte each; the time that follows is
        /// three single bytes.
        /// </summary>
        protected void Read(Stream stream, T_Datum Value)
        {
            Read(stream, out Value.Jahr);
            ReadIntFromByte(stream, out Value.Monat);
            ReadIntFromByte(stream, out Value.Tag);
        }
        protected void Read(Stream stream, T_Zeit Value)
        {
            ReadIntFromByte(stream, out Value.Stunde);
            ReadIntFromByte(stream, out Value.Minute);
            ReadIntFromByte(stream, out Value.Sekunde);
        }
        protected void Read(Stream stream, out string Value)
        {
            int Len;
            // Len counts bytes, not characters; 0 gives an empty string without reading further.
            Read(stream, out Len);
            if (Len == 0)
            {
                Value = "";
            }
            else
            {
                byte[] Data;
                Read(stream, out Data, Len);
                Value = Encoding.UTF8.GetString(Data, 0, Len);
            }
        }
        protected void SanityCheck(Stream stream, double Val)
        {
            double Check;
            Read(stream, out Check);
            if (Check != Val)
                throw new Exception("SanityCheck Double fehlgeschlagen");
        }
        protected void SanityCheck(Stream stream, int Val)
        {
            int Check;
            Read(stream, out Check);
            if (Check != Val)
                throw new Exception("SanityCheck Integer fehlgeschlagen");
        }
        protected void SanityCheck(Stream stream, string Val, string Bezeichnung = "String")
        {
            string Check;
            Read(stream, out Check);
            if (!Check.Equals(Val))
                throw new Exception($"SanityCheck {Bezeichnung} fehlgeschlagen");
        }

        protected override CSuccessResult Read(Stream stream)
        {
            SanityCheck(stream, SanityCheckInt);
            SanityCheck(stream, SanityCheckDouble);
            SanityCheck(stream, SanityCheckString, "String");
            int Version;
            Read(stream, out Version);
            T_Datum Dat = new T_Datum();
            T_Zeit Zeit = new T_Zeit();
            Read(stream, Dat);
            Read(stream, Zeit);
            // No zero padding: Tag 5, Monat 3, Stunde 9, Minute 5 produce "5.3.<year> 9:5".
            // Seconds are read but not shown.
            m_Datenstand = String.Format("{0}.{1}.{2} {3}:{4}", Dat.Tag, Dat.Monat, Dat.Jahr, Zeit.Stunde, Zeit.Minute);
            int Anz;
            Read(stream, out Anz);
            // Items are appended to m_ItemArray without clearing it first, so a second Read adds
            // to the existing entries.
            for (int i = 0; i < Anz; i++)
            {
                T Item = new T();
                ReadItem(stream, Item);
                m_ItemArray.Add(Item);
            }
            // The end marker confirms that ReadItem consumed exactly the bytes of every item; a
            // size mismatch leaves the stream off position for this check.
            SanityCheck(stream, SanityCheckEOF, "EOF");

            return CSuccessResult.OK();
        }

        public String GetDatenstand()
        {
            return m_Datenstand;
        }

        public Task<CSuccessResult> LadeStammdaten()
        {
            return LadeDaten();
        }
    }
}
