/*
 * Keeps a stored point in time as a date and time pair, where a missing date means "never".
 * m_DateTime converts between that pair and DateTime. The string form used by CAppProperties goes
 * through the timestamp helpers of the XML layer. An empty string stands for the invalid value in
 * both directions.
 */
using System;
using ObbeNex.Base;
using ObbeNex.XMLHelper;

namespace ObbeNex.Data
{
    /// <summary>
    /// Wert von CAppPropertyDateTime: Datum und Uhrzeit; ohne Datum (m_Datum == null) ist er ungültig ("noch nie").
    /// </summary>
    public class CAppPropertyDateTimeValue
    {
        public T_Datum m_Datum { get; set; }
        public T_Zeit m_Zeit { get; set; } = new T_Zeit();

        public bool IsValid()
        {
            return m_Datum != null && m_Zeit != null;
        }
    }

    /// <summary>
    /// Zeitpunkt, gespeichert im Zeitstempelformat "yyyyMMddHHmmss"; ungültig als leere Zeichenkette.
    /// </summary>
    public class CAppPropertyDateTime : CAppProperty<CAppPropertyDateTimeValue>
    {
        /// <summary>
        /// The base default is null, so a fresh invalid value is built here instead and m_Value
        /// starts out non-null; SetValueToDefault is overridden for the same reason.
        /// </summary>
        public CAppPropertyDateTime(CAppProperties Parent, string _Key) : base(Parent, _Key, null)
        {
            m_Value = new CAppPropertyDateTimeValue();
        }

        /// <summary>
        /// DateTime.MinValue, solange kein gültiger Zeitpunkt gesetzt ist.
        /// </summary>
        public DateTime m_DateTime
        {
            get { return m_Value.IsValid() ? CZeitstempelHelper.GetFromDateTime(m_Value.m_Datum, m_Value.m_Zeit) : DateTime.MinValue; }
            set
            {
                // The setter keeps only whole seconds: DateTime.Second is an integer, so any
                // fraction of a second is not stored.
                m_Value.m_Datum = new T_Datum(value.Day, value.Month, value.Year);
                m_Value.m_Zeit = new T_Zeit(value.Hour, value.Minute, value.Second);
            }
        }

        public void SetNow()
        {
            m_DateTime = DateTime.Now;
        }

        /// <summary>
        /// Anzeigetext "dd.MM.yyyy HH:mm" oder "noch nie".
        /// </summary>
        public string GetContentString()
        {
            if (!m_Value.IsValid())
                return "noch nie";
            // Seconds are not part of the display text, although they are stored.
            return string.Format("{0:dd.MM.yyyy HH:mm}", m_DateTime);
        }

        public override string GetValueAsString()
        {
            return m_Value.IsValid() ? XmlElementDataValueZeitstempel.GetZeitstempelAsString(m_DateTime) : "";
        }
        public override bool SetValueFromString(string Val)
        {
            // The empty string is what GetValueAsString writes for "never", so it is a valid
            // stored form: it resets to the invalid value and reports success.
            if (string.IsNullOrEmpty(Val))
            {
                SetValueToDefault();
                return true;
            }
            try
            {
                DateTime Value = XmlElementDataValueZeitstempel.SetZeitstempelFromString(0, Val, out CSuccessResult Res);
                if (!CSuccessResult.Success(Res))
                    return false;
                m_DateTime = Value;
                return true;
            }
            catch (ArgumentOutOfRangeException)
            {
                // Out-of-range components are treated like any other unreadable string, so loading
                // falls back to the default.
                return false;
            }
        }
        public override void SetValueToDefault()
        {
            m_Value = new CAppPropertyDateTimeValue();
        }
    }
}
