using System;

namespace ObbeNex.Data
{
    /// <summary>
    /// Typunabhängiger Teil einer Einstellung (für die Liste in CAppProperties).
    /// </summary>
    public abstract class CAppPropertyBase
    {
        public string m_Key;

        protected CAppPropertyBase(CAppProperties Parent, string _Key)
        {
            m_Key = _Key;
            Parent.Register(this);
        }

        public abstract string GetValueAsString();
        /// <summary>
        /// false, wenn die Zeichenkette nicht zum Typ passt (Wert bleibt dann unverändert).
        /// </summary>
        public abstract bool SetValueFromString(string Val);
        public abstract void SetValueToDefault();
    }

    /// <summary>
    /// Einstellung mit Wert vom Typ TValue und Vorgabewert.
    /// </summary>
    public abstract class CAppProperty<TValue> : CAppPropertyBase
    {
        public TValue m_Value { get; set; }
        protected TValue m_Default;

        protected CAppProperty(CAppProperties Parent, string _Key, TValue _Default) : base(Parent, _Key)
        {
            m_Default = _Default;
            m_Value = _Default;
        }

        public override void SetValueToDefault()
        {
            m_Value = m_Default;
        }

        /// <summary>
        /// Kopiert über die Zeichenkettenform, damit Werte mit Referenztyp nicht geteilt werden.
        /// </summary>
        public void CopyFrom(CAppProperty<TValue> Other)
        {
            if (!SetValueFromString(Other.GetValueAsString()))
                SetValueToDefault();
        }
    }
}
