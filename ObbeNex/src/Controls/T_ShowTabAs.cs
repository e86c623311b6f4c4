namespace ObbeNex.Controls
{
    /// <summary>
    /// How a tab header is shown: as nothing, as text, or as an icon.
    /// </summary>
    public enum T_ShowTabAs
    {
        None = 0,
        Text,
        Icon,
    }
}
