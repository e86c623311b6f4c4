/*
 * Keeps persistent program settings under the key "ConfigBase" as one shared instance. It is
 * created and loaded on first access, and each static setter writes the value and saves at once.
 * GetAnzeigeGroesse scales a default size by a percent factor, clamped to between 50 and 200
 * percent of that default. Alongside it are helpers: CLastConnectionInfo, three stored properties
 * per connection slot keyed by index; a two-point linear interpolation; and list helpers for
 * unique and sorted insertion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObbeNex.Base;
using ObbeNex.Data;

namespace ObbeNex.Base
{
    public class CProgrammKonfigurationBase : CAppProperties
    {
        /// <summary>
        /// Lazy&lt;T&gt; created with a factory is thread-safe by default, so the settings are
        /// loaded only once even on concurrent first access.
        /// </summary>
        private static Lazy<CProgrammKonfigurationBase> _Current =
            new Lazy<CProgrammKonfigurationBase>(() => CreateCurrent());
        public static CProgrammKonfigurationBase Current
        {
            get { return _Current.Value; }
        }

        private static CProgrammKonfigurationBase CreateCurrent()
        {
            var X = new CProgrammKonfigurationBase();
            X.LoadNow();
            return X;
        }
        private CAppPropertyInteger m_PropProzentFaktorAnzeigeGroesse;
        private CAppPropertyInteger m_PropZeiteingabeAlsEditFeld;
        private CAppPropertyInteger m_PropBackgroundForegroundDesignMode;
        public const int MinProzentFaktor = 50;
        public const int MaxProzentFaktor = 200;
        private CProgrammKonfigurationBase() :
            base("ConfigBase")
        {
            // Stored keys and defaults: 100 percent display size, time input as edit field off
            // (0), design mode 0.
            m_PropProzentFaktorAnzeigeGroesse = new CAppPropertyInteger(this, "PFAG", 100);
            m_PropZeiteingabeAlsEditFeld = new CAppPropertyInteger(this, "ZEEF", 0);
            m_PropBackgroundForegroundDesignMode = new CAppPropertyInteger(this, "BFDM", 0);
        }
        /// <summary>
        /// Each assignment saves the whole settings object immediately, so frequent assignments
        /// each cause a write.
        /// </summary>
        public static int m_ProzentFaktorAnzeigeGroesse
        {
            get
            {
                return Current.m_PropProzentFaktorAnzeigeGroesse.m_Value;
            }
            set
            {
                Current.m_PropProzentFaktorAnzeigeGroesse.m_Value = value;
                Current.SaveNow();
            }
        }
        public static T_BackgroundForegroundDesignMode m_BackgroundForegroundDesignMode
        {
            get
            {
                // Stored as an integer and cast back to the enum on each read.
                return (T_BackgroundForegroundDesignMode)Current.m_PropBackgroundForegroundDesignMode.m_Value;
            }
            set
            {
                Current.m_PropBackgroundForegroundDesignMode.m_Value = (int)value;
                Current.SaveNow();
            }
        }
        public static bool m_ZeiteingabeAlsEditFeld
        {
            get
            {
                // Stored as 1 or 0; any nonzero stored value reads as true.
                return (Current.m_PropZeiteingabeAlsEditFeld.m_Value != 0);
            }
            set
            {
                Current.m_PropZeiteingabeAlsEditFeld.m_Value = (value ? 1 : 0);
                Current.SaveNow();
            }
        }


        public static int GetAnzeigeGroesse(int Default)
        {
            return GetAnzeigeGroesse(Default, Current.m_PropProzentFaktorAnzeigeGroesse.m_Value);
        }

        /// <summary>
        /// Adding 0.5 before truncating rounds non-negative results half up. For example, with
        /// default 20 and factor 150, the limits are 10 and 40 and the result is 30; with factor
        /// 300, the raw value 60 is clamped to 40.
        /// </summary>
        public static int GetAnzeigeGroesse(int Default, int ProzentFaktor)
        {
            var v1 = (int)(0.5 + Default / 100.0 * MinProzentFaktor);
            var v2 = (int)(0.5 + Default / 100.0 * MaxProzentFaktor);
            var v3 = (int)(0.5 + Default / 100.0 * ProzentFaktor);
            v3 = Math.Max(v1, v3);
            v3 = Math.Min(v2, v3);
            return v3;
        }
    }


    /// <summary>
    /// Objekt für die Anzeige der letzten Verbindung auf diverse Widgets.
    /// Parent Verwaltet die DatenObjekte. Zur Weitergabe einfach eine Liste aus CLastConnectionInfo erzeugen.
    /// </summary>
    public class CLastConnectionInfo
    {
        public CAppPropertyDateTime m_PropLastConnectionTime;
        public CAppPropertyString m_PropLastConnectionPath;
        public CAppPropertyBool m_PropHasData;
        /// <summary>
        /// The index makes the keys unique per slot, e.g. LCT3, LCP3 and LCF3 for slot 3; Parent
        /// gets the properties so they are stored with it.
        /// </summary>
        public CLastConnectionInfo(CAppProperties Parent, int Index)
        {
            m_PropLastConnectionTime = new CAppPropertyDateTime(Parent, string.Format("LCT{0}", Index));
            m_PropLastConnectionPath = new CAppPropertyString(Parent, string.Format("LCP{0}", Index), "");
            m_PropHasData = new CAppPropertyBool(Parent, string.Format("LCF{0}", Index), false);
        }
        /// <summary>
        /// Copies all three values, including the used flag, which the slot shift relies on.
        /// </summary>
        public void CopyFrom(CLastConnectionInfo Other)
        {
            m_PropLastConnectionTime.CopyFrom(Other.m_PropLastConnectionTime);
            m_PropLastConnectionPath.CopyFrom(Other.m_PropLastConnectionPath);
            m_PropHasData.CopyFrom(Other.m_PropHasData);
        }
    }

    /// <summary>
    /// Streckentabelle
    /// </summary>
    public class CLineareInterpolation
    {
        /// <summary>
        /// Evaluates at x the straight line through (x1, y1) and (x2, y2), extrapolating outside
        /// that range. For example, the points (0, 0) and (10, 20) at x = 5 give m = 2, b = 0 and
        /// the result 10. Equal x1 and x2 give 0 rather than a division by zero.
        /// </summary>
        public static double Calc(double x, double x1, double y1, double x2, double y2)
        {
            if (x1 == x2)
            {
                return 0;
            }
            // Steigung m
            double m = (y1 - y2) / (x1 - x2);

            // Achsenabschnitt
            double b = y1 - m * x1;

            return m * x + b;
        }
    }

    public class CListHelper
    {
        /// <summary>
        /// Linear scan that treats values within MaxFehler of an existing entry as already present.
        /// </summary>
        public static void AddIfNotExist(List<double> Array, double Value, double MaxFehler = 0.000001)
        {
            foreach (var v in Array)
            {
                if (CCompare.Compare(v, Value, MaxFehler) == 0)
                {
                    return;
                }
            }
            Array.Add(Value);
        }
        /// <summary>
        /// Uses the type's default equality; the order of the list is not changed.
        /// </summary>
        public static void AddIfNotExist<T>(List<T> Array, T Value)
        {
            foreach (var v in Array)
            {
                if (EqualityComparer<T>.Default.Equals(Value, v))
                {
                    return;
                }
            }
            Array.Add(Value);
        }
        /// <summary>
        /// Expects the list to be sorted already in the requested order. It returns false with the
        /// index of an equal entry, or true with the index where Arg was inserted. For example,
        /// with ["a", "c"] ascending, "b" compares greater than "a" and less than "c", so it goes
        /// in at index 1.
        /// </summary>
        public static bool SortAddIfNotExist(List<String> Array, string Arg, bool CompareNoCase, bool Absteigend, out int Index)
        {
            int Vgl;
            for (int i = 0; i < Array.Count; i++)
            {
                Vgl = (CompareNoCase ? CCompare.CompareNoCase(Arg, Array[i]) : string.Compare(Arg, Array[i]));
                if (Absteigend)
                {
                    // Negating the comparison lets the same scan serve a descending list.
                    Vgl = -Vgl;
                }
                if (Vgl == 0)
                {
                    Index = i;
                    return false;
                }
                else if (Vgl < 0)
                {
                    Array.Insert(i, Arg);
                    Index = i;
                    return true;
                }
            }
            Array.Add(Arg);
            Index = Array.Count - 1;
            return true;
        }
        /// <summary>
        /// Keeps an ascending list free of values within MaxFehler of each other, inserting before
        /// the first larger entry.
        /// </summary>
        public static void SortedAddDoubleIfNotExist(List<double> Array, double Wert, double MaxFehler)
        {
            for (int i = 0; i < Array.Count; i++)
            {
                var d = CCompare.Compare(Wert, Array[i], MaxFehler);
                if (d == 0)
                {
                    return;
                }
                else if (d < 0)
                {
                    Array.Insert(i, Wert);
                    return;
                }
            }
            Array.Add(Wert);
        }
        /// <summary>
        /// An index at or past the end appends instead of failing.
        /// </summary>
        public static void InsertAtSafe<T>(List<T> Array, int Index, T pPtr)
        {
            if (Index >= Array.Count)
            {
                Array.Add(pPtr);
            }
            else
            {
                Array.Insert(Index, pPtr);
            }
            return;
        }
    }
}
