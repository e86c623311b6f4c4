using DalbeBex.Berechnung;//bitte UNBEDINGT beachten

namespace DalbeBex.Types
{
    public enum T_WindsogSteildachBefestigungsArt
    {
        /// <summary>
        /// Numbering is implicit: inserting a member shifts every later value by one.
        /// </summary>
        Unbekannt = 0,
        BahnBef,
        Ziegel,
        Metalldeckung,
        Schiefer,
        Auflast,
        Verklebung,

        /// <summary>
        /// First and Last alias existing members and add no values; Enum.GetValues lists BahnBef
        /// and Verklebung twice, and ToString may return either name.
        /// </summary>
        First = BahnBef,
        Last = Verklebung,
        Prefa = Last
    }

    public enum T_WindsogSteildachBefestigungsSchema
    {
        /// <summary>
        /// Unbekannt is 0, the default of an unset field, and lies outside the First..Last range,
        /// so a loop over that range never yields it.
        /// </summary>
        Unbekannt = 0,
        Naht = 1,
        Linie = 2,
        Feld = 3,

        /// <summary>
        /// This range uses the names FirstEnumValue and LastEnumValue instead of First and Last.
        /// </summary>
        FirstEnumValue = Naht,
        LastEnumValue = Feld,
    }

    /// <summary>
    /// welche Deckunterlage wird eingesetzt
    /// </summary>
    public enum T_WindsogSteildachDeckunterlageTyp
    {
        Unbekannt = 0,
        Geschlossen,
        Stroemungshemmend,
        UnterspannungOhneStroemungshemmend,
        Offen,

        First = Geschlossen,
        Last = Offen,
        HighElasticity = Last
    }
    public enum T_WindsogSteildachDominanteSeiteInnendruck
    {
        Unbekannt = 0,
        Keine,
        Doppelt,
        Dreifach,

        First = Keine,
        Last = Dreifach,
        SeiteOhne = Last,
    }

    /// <summary>
    /// Felder werden einzeln gelistet
    /// </summary>
    public enum T_WindsogSteildachGebaeudeOffenTyp
    {
        Unbekannt = 0,
        /// <summary>
        /// Ein äußeres Feld ist geöffnet
        /// </summary>
        Offen,

        /// <summary>
        /// es sind alle Felder zueinander geöffnet; die Felder werden nachträglich gleichverteilt
        /// </summary>
        Offen_Gleichverteilt,

        /// <summary>
        /// alle ALLE Felder sind geschlossen zueinander, nur die Außenwände sind geöffnet
        /// </summary>
        Geschlossen,

        /// <summary>
        /// A loop from First to Last covers Offen, Offen_Gleichverteilt and Geschlossen, which are
        /// 1 to 3.
        /// </summary>
        First = Offen,
        Last = Geschlossen,
        MidrisesClosed = Last
    }

    public enum T_WindsogSteildachGelaendekategorieDatenTyp
    {
        Unbekannt = 0,
        /// <summary>
        /// Binnenland
        /// </summary>
        Binnenland,
        /// <summary>
        /// Küstennähe
        /// </summary>
        Kuestennah,
        /// <summary>
        /// Nordsee
        /// </summary>
        Nordsee,

        /// <summary>
        /// This range uses the names FirstEnum and LastEnum, unlike the First and Last used in most
        /// other types here.
        /// </summary>
        FirstEnum = Binnenland,
        LastEnum = Nordsee,
        OffeneSee = LastEnum
    }

    /// <summary>
    /// Lastübertragung vom Zugglied auf die Deckung...
    /// (Angabe mit welcher Flächen wird gearbeitet)
    /// </summary>
    public enum T_WindsogSteildachLastEinzugsflaeche
    {
        /// <summary>
        /// The numbers do not follow area size: Manuell is 2 and ZehnQuadratmeter is 3, so compare
        /// members, not numeric order.
        /// </summary>
        Unbekannt = 0,
        EinQuadratmeter = 1,
        Manuell = 2,
        ZehnQuadratmeter = 3,

        First = EinQuadratmeter,
        Last = ZehnQuadratmeter,
    }

    /// <summary>
    /// Trapezblech oder homogen
    /// </summary>
    public enum T_WindsogSteildachTragdeckeArt
    {
        Unbekannt = 0,
        Trapezblech = 1,
        HomogenerUntergrund = 2,

        First = Trapezblech,
        Last = HomogenerUntergrund
    }

    /// <summary>
    /// was für eine Windzone ist zu beachten
    /// </summary>
    public enum T_WindsogSteildachWindzone
    {
        Unbekannt = 0,
        Windzone1,
        Windzone2,
        Windzone3,
        Windzone4,

        First = Windzone1,
        Last = Windzone4,
        W4 = Windzone4
    }

    /// <summary>
    /// bisher wurde nur die Fassung von 2009 realisiert, ab 20140113 kann die Eurocode-Fassung gewählt werden
    /// </summary>
    public enum T_WindsogSteildach_Windsognorm
    {
        Unbekannt = 0,
        /// <summary>
        /// Fachregel von 2009
        /// </summary>
        FachRegel_2009 = 1,
        /// <summary>
        /// Eurocode
        /// </summary>
        EUROCODE2005 = 2,

        /// <summary>
        /// Last equals EUROCODE2005, so a new standard must also move Last to stay inside the
        /// range.
        /// </summary>
        First = FachRegel_2009,
        Last = EUROCODE2005,
        FachRegel_2013 = EUROCODE2005,
    }

}
