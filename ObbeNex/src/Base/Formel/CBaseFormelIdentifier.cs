using System;

namespace ObbeNex.Base.Formel
{
    /// <summary>
    /// Eintrag der Variablen-/Funktionstabelle des Formelparsers: Konstante/Variable (Value) oder
    /// Funktion mit einem (fct1) oder zwei Argumenten (fct2).
    /// </summary>
    public class CBaseFormelIdentifier
    {
        public string Name;
        public double Value;
        public Func<double, double> fct1;
        public Func<double, double, double> fct2;

        public CBaseFormelIdentifier(string _Name, double _Value)
        {
            Name = _Name;
            Value = _Value;
        }
        public CBaseFormelIdentifier(string _Name, Func<double, double> _fct1)
        {
            Name = _Name;
            fct1 = _fct1;
        }
        public CBaseFormelIdentifier(string _Name, Func<double, double, double> _fct2)
        {
            Name = _Name;
            fct2 = _fct2;
        }
    }
}
