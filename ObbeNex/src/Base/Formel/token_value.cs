namespace ObbeNex.Base.Formel
{
    /// <summary>
    /// Lexical token id enumeration
    /// </summary>
    public enum token_value
    {
        /// <summary>
        /// a name of field or variable
        /// </summary>
        _NAME = 0,
        /// <summary>
        /// a integer or float number
        /// </summary>
        _NUMBER = 1,
        /// <summary>
        /// it represent end of the input
        /// </summary>
        _END = 2,
        /// <summary>
        /// it represent a unknow token
        /// </summary>
        _ERROR = 3,
        /// <summary>
        /// comment (; or Tab): the rest of the text is not evaluated
        /// </summary>
        WHAT = 4,
        /// <summary>
        /// Operator tokens reuse their character code as the id, so a single character maps
        /// straight to its token.
        /// </summary>
        PLUS = (int)'+',
        MINUS = (int)'-',
        /// <summary>
        /// *
        /// </summary>
        MUL = (int)'*',
        /// <summary>
        /// x
        /// </summary>
        MUL1 = (int)'x',
        /// <summary>
        /// X
        /// </summary>
        MUL2 = (int)'X',
        DIV = (int)'/',
        /// <summary>
        /// The colon is a second division sign.
        /// </summary>
        DIV1 = (int)':',
        POW = (int)'^',
        LClag = (int)'(',
        RClag = (int)')',
        LOBrc = (int)'[',
        ROBrc = (int)']',
        /// <summary>
        /// ;
        /// </summary>
        KOMMENT1 = (int)';',
        /// <summary>
        /// Tab
        /// </summary>
        KOMMENT2 = (int)'\t',
        /// <summary>
        /// The comma separates function arguments.
        /// </summary>
        FCTARGTRENNUNG = (int)',',
        /// <summary>
        /// The degree sign and the superscript squared and cubed signs are single tokens that
        /// follow a value.
        /// </summary>
        GRAD = (int)'°',
        ZWEIERPOTENZ = (int)'²',
        DREIERPOTENZ = (int)'³',
    }
}
