namespace DalbeBex.Berechnung
{
    /// <summary>
    /// Explicit numbers keep each member's value fixed even if the members are reordered here.
    /// </summary>
    public enum T_WindsogSteildachBemassung_Art
    {
        MassAnGrunsdlinie = 0,
        MassRandbreite = 1,
        MassAnGrunsdlinie_GebaeudeKante = 2,
        MassVonEckeKreis = 3,
        MassAnGrunsdlinie_FussoderGratLinie = MassAnGrunsdlinie,
    }

    public enum T_PultdachOrtgangOption
    {
        Normal = 0,            // normale Zahlenfolge innerhalb der Module ohne x-wert vor der Zahl
        NurHhoch = 1,         // nur H(Hoch) ist gerechent ist besonders für den Entwurf gedacht wird benutzt
        NurHtief = 2,         //nur H(tief) ist gerechnet wird besonders für den Entwurf benutzt
    }

    /// <summary>
    /// EineKlammer is 0, so an unset field of this type reads as one clip.
    /// </summary>
    public enum T_ZiegelKlammerTyp
    {
        EineKlammer = 0,
        ZweiKlammern = 1,
    }

    public enum T_ZiegelTyp
    {
        Dachziegel = 0,
        Dachstein = 1,
        Sonstiges = 2,
    }
}
