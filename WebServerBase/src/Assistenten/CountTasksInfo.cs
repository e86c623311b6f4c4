namespace WebServerBase.Assistenten
{
    /// <summary>
    /// Tally of tasks per state, kept as public fields that callers read and update directly.
    /// </summary>
    public class CountTasksInfo
    {
        public int CountRunning;
        public int CountWartend;
        public int CountFehler;
        public int CountMetered;
        public int CountAusgeschaltet;
        public CountTasksInfo()
        {
            // Going through Reset means a new instance starts from the same all-zero counts as a
            // cleared one.
            this.Reset();
        }
        //------------------------------
        internal void Reset()
        {
            // Zeroes all five counters so an existing tally can be reused.
            this.CountRunning = 0;
            this.CountWartend = 0;
            this.CountFehler = 0;
            this.CountMetered = 0;
            this.CountAusgeschaltet = 0;
        }
    }
}
