namespace DalbeBex.Berechnung
{
    //-------------------------------------------------
    public enum T_Modus_AnlegenBereicheFG
    {
        /// <summary>
        /// 0 is the default order: F1, then the rest, then F2.
        /// </summary>
        F1_Rest_F2 = 0,
        F1_G_Rest = 1,  // 1F / 1G (dominante) / 1Rest    
        Rest_G_F2 = 2   // 1Rest / 1G (dominante) / 1F
    }
}
