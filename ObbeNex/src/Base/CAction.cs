/*
 * Wraps a command together with a display label so that a page can offer it in an action sheet,
 * and stores numbered flags packed into 32-bit words that round-trip through a hex text form. The
 * selection helpers build the sheet from the labels, wait for the user's choice and map the chosen
 * label back to its CAction. SelectAction skips the sheet when there is only one action. CBitArray
 * stores bit Nr in word Nr/32, grows when a bit is written, and reads any bit beyond its stored
 * words as false.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Threading.Tasks;
using Xamarin.Forms;
using ObbeNex.Pages;

namespace ObbeNex.Base
{
    public class CAction
    {
        public ICommand m_Command;
        /// <summary>
        /// Shown as the option text in the action sheet and used to find the chosen action again,
        /// so labels in one list should differ: with duplicates the first match wins.
        /// </summary>
        public string m_Bezeichnung;

        public string m_strResIcon = "";

        public CAction(ICommand _Command, string _Bezeichnung)
        {
            m_Command = _Command;
            m_Bezeichnung = _Bezeichnung;
        }

        public void DoAction(object o = null)
        {
            m_Command.Execute(o);
        }

        static public CAction CreateAction_Anzeige(ICommand _Command)
        {
            return new CAction(_Command, "Anzeigen");   
        }

        static public CAction CreateAction_Bearbeiten(ICommand _Command)
        {
            return new CAction(_Command, "Bearbeiten");   
        }

        static public CAction CreateAction_Loeschen(ICommand _Command)
        {
            return new CAction(_Command, "Löschen");
        }

        /// <summary>
        /// Always shows the sheet, even for a single action. Returns null when Actions is null,
        /// when the user cancels or dismisses the sheet, when the sheet cannot be shown, or when
        /// the returned text matches no label.
        /// </summary>
        static public async Task<CAction> SelectActionAlsoIfOne(List<CAction> Actions, PageBaseWithProgress page, string Title="Option")
        {
            if (Actions == null) return null;
       

            string[] Liste = new string[ Actions.Count];
            for (int l = 0; l < Actions.Count; l++) Liste[l] = Actions[l].m_Bezeichnung;

            string strCancel = "Abbrechen";

            string Option = null;

            // Any exception while showing the sheet, including the one raised when page is not a
            // Page, is swallowed and leaves Option null, so the call returns null.
            try
            {
                Option = await (page as Page).DisplayActionSheet(Title, strCancel, null, Liste);
            }
            catch (System.Exception)
            {

            }

            if (string.IsNullOrEmpty(Option)) return null;
            if (Option.Equals(strCancel)) return null;

            for (int l = 0; l < Actions.Count; l++)
            {
                if (Option.Equals(Actions[l].m_Bezeichnung)) return Actions[l];
            }

            return null;
        }

        static public async Task<CAction> SelectAction(List<CAction> Actions, PageBaseWithProgress page, string Title = "Option")
        {
            if (Actions == null) return null;
            // A single action is returned at once without asking. An empty list still goes to the
            // sheet, which then offers only the cancel option.
            if (Actions.Count == 1) return Actions[0];

            return await SelectActionAlsoIfOne(Actions, page,Title);

        }


    }

    public class CBitArray
    {
        private const int AnzahlBitsEintrag = 32;

        public int m_MaxBitCount { get => Array.Count * AnzahlBitsEintrag; }

        /// <summary>
        /// Entry i, bit b holds flag i*32+b. Entries are only added, except that fromString clears
        /// them all.
        /// </summary>
        List<int> Array = new List<int>();

        public CBitArray()
        {
        }

        public CBitArray(string strBitArray)
        {
            fromString(strBitArray);
        }


        /// <summary>
        /// Characters other than hex digits count as 0 and still shift the value, so each one acts
        /// as a zero digit.
        /// </summary>
        int GetHexVal(char ch)
        {
            if (ch >= '0' && ch <= '9') return ch - '0';
            if (ch >= 'a' && ch <= 'f') return 10 + (ch - 'a');
            if (ch >= 'A' && ch <= 'F') return 10 + (ch - 'A');
            return 0;
        }

        /// <summary>
        /// Parses the form toString writes: an optional leading x, then hex words separated by
        /// commas. Example: "x1F,3" gives the words 0x1F and 3, so bits 0-4 and 32-33 are set. A
        /// final word of 0 is not added, which reads the same because missing words read as false.
        /// More than eight digits in one word shift the high digits out.
        /// </summary>
        public void fromString(string strBitArray)
        {
            Array.Clear();
            if (string.IsNullOrWhiteSpace(strBitArray)) return;
          
            int val = 0;
            for(int i=0; i < strBitArray.Length; i++)
            {
                char c = strBitArray[i];
                if (i == 0 && (c =='x' || c=='X')) continue;
                if (c == ',')
                {
                    Array.Add(val);
                    val = 0;
                    continue;
                }
                val = val << 4;
                val = val | GetHexVal(c);
            }
            if (val != 0) Array.Add(val);
        }

        /// <summary>
        /// Writes each word as uppercase hex, with an x before the first word and commas between
        /// words. No words give an empty string.
        /// </summary>
        public string toString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (var e in Array)
            {
                if (sb.Length == 0) sb.Append("x"); else sb.Append(",");
                sb.Append(e.ToString("X"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// True when there are no words or when every word is zero.
        /// </summary>
        public bool isEmpty()
        {
            if (Array.Count == 0) return true;
            foreach(var e in Array)
            {
                if (e != 0) return false;
            }
            return true;
        }

        /// <summary>
        /// Example: Nr 37 gives word 1, bit 5.
        /// </summary>
        void GetArrayIndex(int Nr, out int ArrayIndex,out int BitNumber)
        {
            ArrayIndex = Nr / AnzahlBitsEintrag;
            BitNumber = Nr % AnzahlBitsEintrag;
        }

        public bool GetBit(int Nr)
        {
            GetArrayIndex(Nr, out int ArrayIndex,out int BitNumber);

            if (ArrayIndex < 0) return false;
            if (ArrayIndex >= Array.Count) return false;


            return (Array[ArrayIndex] & (1 << BitNumber)) != 0;

        }

        public void SetBit(int Nr,bool Bit)
        {

            GetArrayIndex(Nr, out int ArrayIndex, out int BitNumber);

            // Pads with zero words until the target word exists. Example: setting bit 70 on an
            // empty array adds three words.
            for (int i = Array.Count; i <= ArrayIndex; i++) Array.Add(0);

            int val = Array[ArrayIndex];
            // C# keeps only the low five bits of an int shift count, so for Nr 37 this equals 1 <<
            // 5, the same bit that GetBit reads.
            int mask = (1 << Nr);

           
            if(Bit)
            {
                val = val | mask;
            }
            else
            {
                val = val & ~mask;
            }

            Array[ArrayIndex] = val;

        }

        /// <summary>
        /// Returns whether any bit is set in both arrays, comparing only the words that both have.
        /// Neither array is changed.
        /// </summary>
        public bool AND(CBitArray other)
        {

            int count = System.Math.Min(Array.Count, other.Array.Count);

            for(int i = 0; i < count; i++)
            {
                int val = Array[i];
                int val2 = other.Array[i];
                if ((val & val2) != 0)
                    return true;
            }
          
            return false;
        }

    }
}
