namespace ObbeNex
{
    /// <summary>
    /// Nestable busy flag: stays set until every SetFlag has a matching ReleaseFlag. Release in a
    /// finally block so the count cannot stay raised.
    /// </summary>
    public class CFlag //wird gerne in einem Try!!!!! - Catch gesetzt, dann muss es freigegeben werden!
    {
        bool CurState;
        int Count;

        public CFlag()
        {
            CurState = false;
            Count = 0;
        }
        public void SetFlag()
        {
            CurState = true;
            Count++;
        }
        public void ReleaseFlag()
        {
            // A release without a matching set is only asserted; the count would then go negative.
            CObject.ASSERT(Count > 0);
            Count--;
            if (Count == 0)
            {
                CurState = false;
            }
        }
        public bool GetFlag()
        {
            return CurState;
        }
    }
}
