/*
 * Evaluates arithmetic formulas from text with a recursive-descent parser. get_token turns
 * characters into tokens. expr handles + and -, term handles *, / and implied multiplication,
 * prim_or_pow handles ^, °, ² and ³, and prim handles numbers, names, functions, unary minus and
 * brackets. All parse state lives in fields, so an instance parses one formula at a time. Each
 * public entry point resets that state and reads the first token before parsing.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ObbeNex
{
    namespace Base
    {
        namespace Formel
        {
            public class CFormelBerechnungClass
            {
                /// <summary>
                /// Token most recently read; the parse functions inspect it and call get_token to
                /// move on. Once it is _ERROR, get_token returns it unchanged, so parsing stops
                /// consuming input.
                /// </summary>
                private token_value BaseFormel_CurrentToken;
                /// <summary>
                /// Value of the last _NUMBER token, set by lese_Zahl.
                /// </summary>
                private double number_value;
                /// <summary>
                /// Text of the last _NAME token; braced names keep their braces.
                /// </summary>
                private string name_string;
                private string BaseFormel_FormelText;
                private int BaseFormel_FormelText_Index;
                private int BaseFormel_FormelText_Laenge;
                /// <summary>
                /// When true, look registers unknown names as variables with value 1.0, and
                /// division by zero is not reported.
                /// </summary>
                private bool BaseFormel_ForVariablesOnly;
                /// <summary>
                /// Opened minus closed brackets so far. A negative count is an error; brackets left
                /// open are caught where prim expects the closer.
                /// </summary>
                private int BaseFormel_KlammerAnzahl;

                /// <summary>
                /// Makes x and X read as multiplication when they begin a token.
                /// </summary>
                private bool USE_X_AS_MUL = true;

                /// <summary>
                /// Holds the first error only; later errors leave these values unchanged.
                /// </summary>
                private string BaseFormelFirstFehler = "";
                private int BaseFormelFirstFehlerIndex = -1;

                /// <summary>
                /// Names collected in variables-only mode. The list is never cleared, so entries
                /// persist across calls on the same instance.
                /// </summary>
                private CVarFctTabelle FctTabelle = new CVarFctTabelle();
                /// <summary>
                /// Shared built-in constants and functions, searched before FctTabelle.
                /// </summary>
                private CFormelBerechnungClassDefaultFctTabelle DefaultFctTabelle = CFormelBerechnungClassDefaultFctTabelle.GetTabelle();

                /// <summary>
                /// Set while a two-argument function's arguments are read. There a comma separates
                /// arguments instead of acting as a decimal separator.
                /// </summary>
                private CFlag InFCTArgumenten = new CFlag();


                public CFormelBerechnungClass()
                {
                    BaseFormel_ForVariablesOnly = false;
                    BaseFormel_KlammerAnzahl = 0;

                }



                private static bool isspez(char ch)
                {
                    return (ch == 'ä')
                        || (ch == 'Ä')
                        || (ch == 'ö')
                        || (ch == 'Ö')
                        || (ch == 'ü')
                        || (ch == 'Ü')
                        || (ch == 'ß')
                        || (ch == '_')
                    ;
                }


                private static bool isdigit(char ch)
                {
                    return ((ch >= '0') && (ch <= '9'));
                }


                private static bool isspace(char ch)
                {
                    // Matches space plus the control characters tab through carriage return (0x09
                    // to 0x0D); && binds tighter than ||.
                    return (ch == ' ') || (ch >= '\t') && (ch <= 0x0D);
                }


                /// <summary>
                /// Matches ASCII letters only; umlauts and ß are covered by isspez.
                /// </summary>
                private static bool isalpha(char ch)
                {
                    if ((ch >= 'a') && (ch <= 'z'))
                        return true;
                    if ((ch >= 'A') && (ch <= 'Z'))
                        return true;
                    return false;
                }
                /// <summary>
                /// Reads consecutive ASCII digits and leaves the index on the first non-digit;
                /// returns an empty string if there are none.
                /// </summary>
                private string leseZiffern()
                {
                    string S = "";
                    while (
                        (
                            (BaseFormel_FormelText_Index < BaseFormel_FormelText_Laenge)
                            &&
                            !(
                              (BaseFormel_FormelText[BaseFormel_FormelText_Index] == '²')
                              ||
                              (BaseFormel_FormelText[BaseFormel_FormelText_Index] == '³')
                              ||
                              (!isdigit(BaseFormel_FormelText[BaseFormel_FormelText_Index]))
                            )

                        ))

                    {
                        S = S + BaseFormel_FormelText[BaseFormel_FormelText_Index].ToString();
                        BaseFormel_FormelText_Index++;
                    }
                    return S;

                }

                private void lese_Zahl()
                {

                    bool isZeit = false;

                    // get_tokenZeichen already consumed the first character, so step back to read
                    // it as part of the number.
                    BaseFormel_FormelText_Index--;

                    double V1;
                    string S = leseZiffern();
                    string S2 = "";
                    if (BaseFormel_FormelText_Index < BaseFormel_FormelText_Laenge)
                    {
                        // Dot acts as decimal separator, and comma too outside function arguments;
                        // 'h' or 'H' makes the number an hour-minute value.
                        if ((BaseFormel_FormelText[BaseFormel_FormelText_Index] == ',' && !InFCTArgumenten.GetFlag())
                                ||
                            (BaseFormel_FormelText[BaseFormel_FormelText_Index] == '.')
                            ||
                            (BaseFormel_FormelText[BaseFormel_FormelText_Index] == 'h')
                            ||
                            (BaseFormel_FormelText[BaseFormel_FormelText_Index] == 'H')

                            )
                        {

                            // After h or H, the digits are minutes: 1h30 gives 1 + 30/60 = 1.5.
                            // Otherwise the fractional digits are joined with a dot, so 2,5
                            // outside function arguments and 2.5 both give 2.5.
                            if (BaseFormel_FormelText[BaseFormel_FormelText_Index] == 'h' || BaseFormel_FormelText[BaseFormel_FormelText_Index] == 'H')
                            {
                                isZeit = true;
                            }
                            BaseFormel_FormelText_Index++;
                            S2 = leseZiffern();
                            if (!isZeit)
                            {
                                S = S + '.' + S2;
                            }
                        }
                    }
                    if (isZeit)
                    {
                        double V2;
                        V1 = CCommon.strtodGlobal(S);
                        V2 = CCommon.strtodGlobal(S2);
                        number_value = V1 + V2 / 60;
                    }
                    else
                    {
                        V1 = CCommon.strtodGlobal(S);
                        number_value = V1;
                    }


                }

                /// <summary>
                /// Case-insensitive lookup, built-ins first, so a name such as E or PI resolves to
                /// the built-in constant. In variables-only mode an unknown name is added once with
                /// value 1.0, and later occurrences find that entry. Names collected by
                /// GetFormelVariablen stay in FctTabelle and resolve to 1.0 in later GetFormel
                /// calls on this instance.
                /// </summary>
                private CBaseFormelIdentifier look(string p)
                {
                    foreach (CBaseFormelIdentifier BaseFormelIdentifier in DefaultFctTabelle)
                    {
                        if (CCompare.CompareNoCase(BaseFormelIdentifier.Name, p) == 0)
                        {
                            return BaseFormelIdentifier;
                        }
                    }

                    foreach (CBaseFormelIdentifier BaseFormelIdentifier in FctTabelle)
                    {
                        if (CCompare.CompareNoCase(BaseFormelIdentifier.Name, p) == 0)
                        {
                            return BaseFormelIdentifier;
                        }
                    }
                    if (BaseFormel_ForVariablesOnly)
                    {
                        CBaseFormelIdentifier BaseFormelIdentifier = new CBaseFormelIdentifier(p, 1.0);

                        FctTabelle.Add(BaseFormelIdentifier);

                        return BaseFormelIdentifier;
                    }
                    return null;

                }


                /// <summary>
                /// Records the first message with the current text index, forces the token to
                /// _ERROR and returns 0 so callers can return it as their value.
                /// </summary>
                private double error(string e)
                {
                    BaseFormel_CurrentToken = token_value._ERROR;
                    if (string.IsNullOrEmpty(BaseFormelFirstFehler))
                    {
                        BaseFormelFirstFehler = e;
                        BaseFormelFirstFehlerIndex = BaseFormel_FormelText_Index;
                    }
                    return 0;
                }

                /// <summary>
                /// Empty when no error occurred. Otherwise it holds the message, then the text
                /// split at the error index with a &lt;&lt;hier&gt;&gt; marker. The index lies just
                /// past the character that triggered the error; for 2+$ the marker follows $.
                /// </summary>
                public string GetFormelFehlermeldung()
                {
                    StringBuilder SB = new StringBuilder();
                    if (BaseFormelFirstFehlerIndex >= 0)
                    {
                        SB.Append(BaseFormelFirstFehler);
                        SB.Append(":\n\n");
                        SB.Append(BaseFormel_FormelText.Substring(0, BaseFormelFirstFehlerIndex));
                        SB.Append("\n<<hier>>\n");
                        SB.Append(BaseFormel_FormelText.Substring(BaseFormelFirstFehlerIndex));
                    }

                    return SB.ToString();
                }



                /// <summary>
                /// Returns the next character that is not skippable whitespace and advances past
                /// it, or returns '\0' at the end. Tab is not skipped, so it can come back as a
                /// separator token.
                /// </summary>
                private char get_tokenZeichen()
                {
                    char ch;
                    do
                    {

                        if (BaseFormel_FormelText_Index >= BaseFormel_FormelText_Laenge)
                        {
                            return '\0';
                        }
                        ch = BaseFormel_FormelText[BaseFormel_FormelText_Index++];
                    } while ((ch != '\x0009') && isspace(ch));

                    // Only the first character of a token passes through here. Letters inside
                    // names such as max stay intact, while 3x4 reads as 3*4.
                    if (USE_X_AS_MUL)
                    {
                        if ((ch == 'x') || (ch == 'X'))
                        {
                            ch = '*';
                        }
                    }
                    return ch;
                }

                /// <summary>
                /// Reads one token into BaseFormel_CurrentToken and returns it; numbers also set
                /// number_value and names set name_string.
                /// </summary>
                private token_value get_token()
                {
                    if (BaseFormel_CurrentToken == token_value._ERROR)
                    {
                        return BaseFormel_CurrentToken;
                    }
                    char ch = get_tokenZeichen();
                    if (ch == '\0')
                    {
                        return BaseFormel_CurrentToken = token_value._END;
                    }
                    // This check comes before the switch, so inside function arguments a comma
                    // never starts a number.
                    if (InFCTArgumenten.GetFlag() && ch == ',')
                    {
                        return BaseFormel_CurrentToken = token_value.FCTARGTRENNUNG;
                    }
                    switch (ch)
                    {
                        case '°':
                        case '²':
                        case '³':
                            // Postfix degree, square and cube marks; the character itself is cast
                            // to the token value.
                            return BaseFormel_CurrentToken = (token_value)ch;
                        case ';':
                        case '\x0009':
                            // Semicolon and tab give WHAT, which no parse rule accepts, so expr
                            // stops there.
                            return BaseFormel_CurrentToken = token_value.WHAT;
                        case '(':
                        case ')':
                        case '*':
                        case '+':
                        case '-':
                        case '/':
                        case ':':
                        case '[':
                        case ']':
                        case '^':
                            switch (ch)
                            {
                                case '(':
                                case '[':
                                    BaseFormel_KlammerAnzahl++;
                                    break;
                                case ')':
                                case ']':
                                    BaseFormel_KlammerAnzahl--;
                                    break;
                            }
                            // Only an excess closing bracket is caught here; a missing one is
                            // reported where prim expects it.
                            if (BaseFormel_KlammerAnzahl < 0)
                            {
                                error("schließende Klammer ohne öffnende");
                                BaseFormel_CurrentToken = token_value._ERROR;
                                return BaseFormel_CurrentToken;
                            }
                            return BaseFormel_CurrentToken = (token_value)ch;
                        case ',':
                        case '.':
                        case '0':
                        case '1':
                        case '2':
                        case '3':
                        case '4':
                        case '5':
                        case '6':
                        case '7':
                        case '8':
                        case '9':
                            lese_Zahl();
                            return BaseFormel_CurrentToken = token_value._NUMBER;
                        // Braced names may contain any characters up to the next }, as in {Wand
                        // A}; the braces stay part of name_string.
                        case '{':
                            name_string = "";
                            name_string += ch;
                            while ((BaseFormel_FormelText_Index < BaseFormel_FormelText_Laenge) && (BaseFormel_FormelText[BaseFormel_FormelText_Index] != '}'))
                            {
                                name_string = name_string + BaseFormel_FormelText[BaseFormel_FormelText_Index++];
                            }
                            if ((BaseFormel_FormelText_Index >= BaseFormel_FormelText_Laenge) || (BaseFormel_FormelText[BaseFormel_FormelText_Index] != '}'))
                            {
                                error("Sondername endet nicht mit '}'");
                                BaseFormel_CurrentToken = token_value._ERROR;
                                return BaseFormel_CurrentToken;
                            }
                            name_string = name_string + BaseFormel_FormelText[BaseFormel_FormelText_Index++];
                            BaseFormel_CurrentToken = token_value._NAME;
                            return BaseFormel_CurrentToken;

                        default:
                            // Plain names start with a letter, umlaut, ß or underscore and may go
                            // on with digits. They stop at °, ² or ³, so r² reads as the name r
                            // followed by the square mark.
                            if (isalpha(ch) || isspez(ch))
                            {
                                name_string = "";
                                name_string += ch;
                                while (BaseFormel_FormelText_Index < BaseFormel_FormelText_Laenge)
                                {

                                    char ch3 = BaseFormel_FormelText[BaseFormel_FormelText_Index];
                                    if (
                                        (ch3 == '°')
                                        ||
                                        (ch3 == '²')
                                        ||
                                        (ch3 == '³')
                                        )
                                    {
                                        break;
                                    }

                                    bool altAlpha = isalpha(ch3);
                                    bool altDigit = isdigit(ch3);
                                    bool altSpec = isspez(ch3);
                                    if (!altAlpha && !altDigit && !altSpec)
                                    {
                                        break;
                                    }
                                    name_string += ch3;
                                    BaseFormel_FormelText_Index++;
                                }
                            }
                            else
                            {
                                error("unbekanntes Zeichen(\"" + ch + "\")");
                                BaseFormel_CurrentToken = token_value._ERROR;
                                return BaseFormel_CurrentToken;
                            }
                            BaseFormel_CurrentToken = token_value._NAME;
                            return BaseFormel_CurrentToken;

                    }
                }

                /// <summary>
                /// Parses primary values. The token after a name is read before look runs, so a
                /// function finds its argument or opening bracket as the current token.
                /// </summary>
                private double prim()
                {
                    double prim1;
                    switch (BaseFormel_CurrentToken)
                    {
                        case token_value._NUMBER:
                            prim1 = number_value;
                            get_token();
                            return prim1;

                        case token_value._NAME:
                            get_token();
                            CBaseFormelIdentifier BaseFormelIdentifier = look(name_string);
                            if (BaseFormelIdentifier == null)
                            {
                                return error("Undefinierter Name");
                            }
                            // One-argument functions take a prim_or_pow, so they bind tighter than
                            // * and /. sin 2*3 is sin(2)*3, and sin 90° is sin(pi/2) = 1.
                            if (BaseFormelIdentifier.fct1 != null)
                            {

                                return BaseFormelIdentifier.fct1(prim_or_pow());
                            }
                            else if (BaseFormelIdentifier.fct2 != null)
                            {
                                // Each argument is parsed as a term, so a top-level + or - inside
                                // it stops with ', erwartet'. max((1+2),3) parses, while
                                // max(1+2,3) does not.
                                InFCTArgumenten.SetFlag();
                                if (BaseFormel_CurrentToken != token_value.LClag)
                                {
                                    return error("( erwartet");
                                }
                                get_token();
                                double fa1 = term();

                                if (BaseFormel_CurrentToken != token_value.FCTARGTRENNUNG)
                                {
                                    return error(", erwartet");
                                }

                                get_token();
                                double fa2 = term();

                                if (BaseFormel_CurrentToken != token_value.RClag)
                                {
                                    return error(") erwartet");
                                }
                                get_token();
                                InFCTArgumenten.ReleaseFlag();


                                return BaseFormelIdentifier.fct2(fa1, fa2);
                            }
                            return BaseFormelIdentifier.Value;

                        // Unary minus applies to a prim_or_pow, so -2^2 gives -(2^2) = -4.
                        case token_value.MINUS:
                            get_token();
                            return -prim_or_pow();

                        case token_value.LClag:
                            get_token();
                            prim1 = expr();
                            if (BaseFormel_CurrentToken != token_value.RClag)
                            {
                                return error(") erwartet");
                            }
                            get_token();
                            return prim1;

                        // Square brackets group like parentheses but must close with ].
                        case token_value.LOBrc:
                            get_token();
                            prim1 = expr();
                            if (BaseFormel_CurrentToken != token_value.ROBrc)
                            {
                                return error("] erwartet");
                            }
                            get_token();
                            return prim1;

                        case token_value._END:
                            return error("Zahl erwartet");
                        default:
                            return error("Zahl erwartet");
                    }
                }







                /// <summary>
                /// ^ recurses to the right, so 2^3^2 = 2^9 = 512. Only one of °, ² or ³ is applied
                /// here, and ° converts degrees to radians.
                /// </summary>
                private double prim_or_pow()
                {
                    double prim1 = prim();
                    if (BaseFormel_CurrentToken == token_value.POW)
                    {
                        get_token();
                        double V = prim_or_pow();
                        return Math.Pow(prim1, V);
                    }
                    if (BaseFormel_CurrentToken == token_value.GRAD)
                    {
                        get_token();
                        return prim1 * Math.PI / 180.0;
                    }
                    if (BaseFormel_CurrentToken == token_value.ZWEIERPOTENZ)
                    {
                        get_token();
                        return prim1 * prim1;
                    }
                    if (BaseFormel_CurrentToken == token_value.DREIERPOTENZ)
                    {
                        get_token();
                        return prim1 * prim1 * prim1;
                    }
                    return prim1;
                }


                /// <summary>
                /// A ( or [ directly after a factor multiplies implicitly: 2(3+4) = 14.
                /// </summary>
                private double term()
                {
                    double term1 = prim_or_pow();
                    while (true)
                    {
                        switch (BaseFormel_CurrentToken)
                        {
                            case token_value.MUL:
                            case token_value.MUL1:
                            case token_value.MUL2:
                                get_token();
                                term1 *= prim_or_pow();
                                break;

                            case token_value.DIV:
                            case token_value.DIV1:
                                {
                                    get_token();
                                    double div1 = prim_or_pow();
                                    // Exact zero divisors are rejected unless only variables are
                                    // collected; very small nonzero ones still divide.
                                    if (div1 == 0.0 && !BaseFormel_ForVariablesOnly)
                                    {
                                        return error("Division durch Null");
                                    }
                                    term1 /= div1;
                                }
                                break;
                            case token_value.LClag:
                            case token_value.LOBrc:
                                term1 *= prim_or_pow();
                                break;
                            default:
                                return term1;
                        }
                    }
                }

                /// <summary>
                /// A name or number right after a complete term is an error, as in 2 3. Other
                /// unusable tokens just end the expression. GetFormel does not require _END
                /// afterwards, so 2;3 yields 2 with no error.
                /// </summary>
                private double expr()
                {
                    double expr = term();
                    while (true)
                    {
                        switch (BaseFormel_CurrentToken)
                        {
                            case token_value._NAME:
                                error("+ oder - erwartet");
                                return 0;

                            case token_value._NUMBER:
                                error("+ oder - erwartet");
                                return 0;

                            case token_value.PLUS:
                                get_token();
                                expr += term();
                                break;

                            case token_value.MINUS:
                                get_token();
                                expr -= term();
                                break;

                            default:
                                return expr;
                        }
                    }
                }



                /// <summary>
                /// Resets all parse state. The token is primed with _NAME because get_token returns
                /// at once while a previous _ERROR is still current. An empty text gives 0 with
                /// FehlerIndex -1; otherwise FehlerIndex is -1 on success or the first error's
                /// index.
                /// </summary>
                public double GetFormel(string F, out int FehlerIndex, out string Fehlermeldung)
                {
                    double OV;
                    OV = 0;


                    BaseFormel_FormelText_Index = 0;
                    BaseFormel_FormelText = F;
                    BaseFormel_FormelText_Laenge = F.Length;
                    BaseFormel_CurrentToken = token_value._NAME;
                    BaseFormelFirstFehler = "";
                    BaseFormelFirstFehlerIndex = -1;

                    BaseFormel_ForVariablesOnly = false;
                    BaseFormel_KlammerAnzahl = 0;


                    get_token();
                    if ((BaseFormel_CurrentToken != token_value._END) && (BaseFormel_CurrentToken != token_value._ERROR))
                    {
                        OV = expr();
                    }


                    FehlerIndex = BaseFormelFirstFehlerIndex;
                    Fehlermeldung = GetFormelFehlermeldung();
                    return OV;
                }




                /// <summary>
                /// Parses F in variables-only mode and fills Variablen with the names this call
                /// added to FctTabelle, in first-seen order; built-in names are not listed. On a
                /// fresh instance, a*b+A lists a and b, because A matches a case-insensitively.
                /// Returns true when no error was recorded.
                /// </summary>
                public bool GetFormelVariablen(string F, out int FehlerIndex, List<string> Variablen, out string Fehlermeldung)
                {
                    BaseFormel_FormelText_Index = 0;
                    BaseFormel_FormelText = F;
                    BaseFormel_FormelText_Laenge = F.Length;
                    BaseFormel_CurrentToken = token_value._NAME;
                    BaseFormelFirstFehler = "";
                    BaseFormelFirstFehlerIndex = -1;


                    int AnzahlVorher = FctTabelle.Count;
                    BaseFormel_ForVariablesOnly = true;
                    BaseFormel_KlammerAnzahl = 0;

                    get_token();
                    if ((BaseFormel_CurrentToken != token_value._END) && (BaseFormel_CurrentToken != token_value._ERROR))
                    {
                        expr();
                    }

                    FehlerIndex = BaseFormelFirstFehlerIndex;
                    Fehlermeldung = GetFormelFehlermeldung();

                    // Variablen is cleared even when parsing failed, then filled from the entries
                    // added since AnzahlVorher.
                    Variablen.Clear();
                    for (int i = AnzahlVorher; i < FctTabelle.Count; i++)
                    {
                        CBaseFormelIdentifier ACBaseFormelIdentifier = FctTabelle[i];
                        Variablen.Add(ACBaseFormelIdentifier.Name);
                    }

                    return FehlerIndex < 0;
                }







                /// <summary>
                /// Tokenizes F without evaluating it and rebuilds the text. Listed names become the
                /// Werte entry at the same index, formatted with AnzahlNK digits; other known names
                /// are copied, and numbers are reformatted. Whitespace and tokens without a case
                /// here, such as ; or tab, add nothing. Stops at the end or at the first error and
                /// returns the text built so far.
                /// </summary>
                public string WandleVariablen(string F, List<string> Variablen, List<double> Werte, int AnzahlNK)
                {



                    BaseFormel_ForVariablesOnly = false;
                    BaseFormel_CurrentToken = token_value._NAME;
                    BaseFormel_FormelText_Index = 0;
                    BaseFormel_FormelText = F;
                    BaseFormel_FormelText_Laenge = F.Length;
                    BaseFormel_KlammerAnzahl = 0;
                    string FRet = "";
                    do
                    {
                        get_token();
                        switch (BaseFormel_CurrentToken)
                        {
                            case token_value._NAME:
                                // A name that is neither known nor listed in Variablen appends
                                // nothing.
                                if (look(name_string) != null && !Variablen.Exists(v => CCompare.CompareNoCase(v, name_string) == 0))
                                {
                                    FRet += name_string;
                                }
                                else
                                {
                                    for (int i = 0; i < Variablen.Count; i++)
                                    {
                                        {
                                            if (CCompare.CompareNoCase(Variablen[i], name_string) == 0)
                                            {
                                                FRet += CCommon.FormatLocale(Werte[i], AnzahlNK, true);
                                                break;
                                            }
                                        }
                                    }
                                }
                                break;

                            case token_value._NUMBER:
                                FRet += CCommon.FormatLocale(number_value, AnzahlNK, true);
                                break;

                            case token_value.PLUS:
                                FRet += "+";
                                break;
                            case token_value.MINUS:
                                FRet += "-";
                                break;
                            case token_value.MUL:
                            case token_value.MUL1:
                            case token_value.MUL2:
                                FRet += "*";
                                break;
                            case token_value.DIV:
                            case token_value.DIV1:
                                FRet += "/";
                                break;
                            case token_value.POW:
                                FRet += "^";
                                break;
                            case token_value.GRAD:
                            case token_value.ZWEIERPOTENZ:
                            case token_value.DREIERPOTENZ:
                            case token_value.LClag:
                            case token_value.RClag:
                            case token_value.LOBrc:
                            case token_value.ROBrc:
                                // These tokens were cast from their characters, so casting back
                                // restores °, ², ³ and the brackets.
                                FRet += (char)BaseFormel_CurrentToken;
                                break;

                            case token_value._END:
                                break;
                            case token_value._ERROR:
                                break;

                        }

                    } while ((BaseFormel_CurrentToken != token_value._END) && (BaseFormel_CurrentToken != token_value._ERROR));
                    return FRet;
                }



                //Rückgabe= false bei Fehler

                public bool strtodFormel(string Text, out double Result, out string Fehlermeldung)
                {

                    int dummy;
                    // The error index stays -1 only when no error was recorded, and that decides
                    // the return value.
                    Result = GetFormel(Text, out dummy, out Fehlermeldung);
                    return dummy < 0;
                }


                /// <summary>
                /// Returns 0 on any error, so an error and a formula that evaluates to 0 look the
                /// same to the caller.
                /// </summary>
                public double strtodFormel(string Text)
                {
                    double R;
                    string Fehlermeldung;

                    if (!strtodFormel(Text, out R, out Fehlermeldung))
                    {
                        return 0;
                    }
                    return R;
                }

            }
        }
    }
}
