/*
 * Holds the value from the first CallOnce call; later calls return at once, even if that first
 * init function threw.
 */
namespace ObbeNex.Base
{
    public class CInitOnce<T>
        where T : class
    {
        public T Value;
        bool m_bCalledOnce = false;
        public delegate T T_InitFct();
        public void CallOnce(T_InitFct InitFct)
        {
            if (m_bCalledOnce)
            {
                return;
            }
            m_bCalledOnce = true;
            Value = InitFct();
        }
    }
}
