/*
 * Holds the pressure coefficients and loads for one calculation case as public fields, with a
 * field-by-field copy and the net coefficient.
 */
namespace DalbeBex.Berechnung
{
    public class CLastUndBeiwerte
    {
        public double cpe;
        public double cpi;
        public double Auflast;
        public double WiderstandTeilwBefestigteDachziegel_1_1;
        public double WiderstandTeilwBefestigteDachziegel_1_2;
        public double WiderstandTeilwBefestigteDachziegel_1_3;
        public double LastWindsog;
        public double Last;

        public CLastUndBeiwerte()
        {
        }

        /// <summary>
        /// Copies all eight fields from Other, so both objects hold equal values afterwards; Other
        /// must not be null.
        /// </summary>
        public void CopyFrom(CLastUndBeiwerte Other)
        {
            this.cpe = Other.cpe;
            this.cpi = Other.cpi;
            this.Last = Other.Last;
            this.Auflast = Other.Auflast;
            this.WiderstandTeilwBefestigteDachziegel_1_1 = Other.WiderstandTeilwBefestigteDachziegel_1_1;
            this.WiderstandTeilwBefestigteDachziegel_1_2 = Other.WiderstandTeilwBefestigteDachziegel_1_2;
            this.WiderstandTeilwBefestigteDachziegel_1_3 = Other.WiderstandTeilwBefestigteDachziegel_1_3;
            this.LastWindsog = Other.LastWindsog;
        }

        /// <summary>
        /// The net coefficient is the external minus the internal one, e.g. cpe -1.2 and cpi 0.2
        /// give -1.4.
        /// </summary>
        public double GetcpGesamt()
        {
            return this.cpe - this.cpi;
        }

    }
}
