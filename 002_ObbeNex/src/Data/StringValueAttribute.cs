using System;

namespace ObbeNex.Data
{
    /// <summary>
    /// Anzeigetext an einem Enum-Wert, z.B. [StringValue("nur Email ohne Synchronisieren")].
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StringValueAttribute : Attribute
    {
        public string Value { get; }

        public StringValueAttribute(string _Value)
        {
            Value = _Value;
        }
    }
}
