/*
 * Shared helpers for a Xamarin.Forms app, covering icon resource names, factories for styled
 * controls, number parsing and formatting, input validation and small string and list utilities.
 * Control factories take their sizes from DefaultCtrlFontSize and DefaultIconSize and their colors
 * from MFColors, so every control they build follows the same configuration. Typed-in numbers go
 * through GetValueFromString, then through DDX_Double or DDX_Int for the range check, and each
 * failure comes back as a CSuccessResult built by one of the GetFehler_ helpers. Formatting goes
 * through FormatLocale, which reads from two static NumberFormatInfo caches that
 * GetNumberFormatInfo fills on demand and that nothing removes from.
 */
using System;

using ObbeNex.Base;
using ObbeNex.Base.Formel;
using ObbeNex.Controls;
using Xamarin.Forms;


namespace ObbeNex.Base {
    #region Helpers ...
    /// <summary>
    /// Static class, so its extension methods (Left, Success, AddTapGesture, AppendText) can be
    /// called on strings, views, results and builders.
    /// </summary>
    public static class CCommon {
        #region Constants ...
        /// <summary>
        /// Allows a decimal point and a leading sign only, which are the same flags
        /// GetValueFromString passes inline; thousands separators, whitespace and exponents are
        /// rejected under it.
        /// </summary>
        public const System.Globalization.NumberStyles NumberStyle = System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign;
        /// <summary>
        /// Image resource file names, passed to CreateShortcutImage and the like; the cancel, close
        /// and last icons all point to the same file.
        /// </summary>
        public const string m_strCancelIcon = "links.png";
        public const string m_strCancelIconBlueOnWhite = "abbrechen_blueonwhite.png";
        public const string m_strSchliessenIcon = "links.png";
        public const string m_strLastIcon = "links.png";
        public const string m_strNextIcon = "rechts.png";
        public const string m_strFertigIcon = "ok.png";
        public const string m_strFertigIconBlueOnWhite = "Ok_blue.png";
        public const string m_strSuchenIconNebenEingabezeile = "suchen_2.png";
        public const string m_strSuchenIconFuerWerkzeugleiste = "suchen.png";
        public const string m_strMenuIcon = "menu.png";
        public const string m_strBearbeitenIcon = "options.png";
        public const string m_strBearbeitenIconWhite = "options_white.png";
        public const string m_strSaveIcon = "speichern.png";
        public const string m_strTabFilterIcon = "Filter.png";
        public const string m_strTabDatenIcon = "daten.png";
        public const string m_strTabUeberblickIcon = "uebersicht.png";
        public const string m_strMonat = "monat.png";
        public const string m_strNeuesDokumentIcon = "neu.png";
        public const string m_strZoomInIcon = "zoom_in.png";
        public const string m_strZoomOutIcon = "zoom_out.png";
        public const string m_strBemassungIcon = "bemassung.png";
        public const string m_strBemassungAllIcon = "bemassung_all.png";
        public const string m_strGPS = "gps.png";
        public const string m_strGPSBlueOnWhite = "gps_blue.png";
        public const string m_strAktualisierenBlueOnWhite = "aktualisieren_blueonwhite.png";
        public const string m_strAktualisierenWhiteOnTransparent = "aktualisieren_whiteontransparent.png";
        public const string m_strEmptyIcon = "empty.png";
        public const string m_strPhotoWhite = "foto_white.png";
        public const string m_strMicrophoneWhite = "microphone_white.png";
        public const string m_strMusic = "ic_music.png";
        public const string m_strFarbeWaehlen = "ic_choose_color.png";
        public const string m_strPen = "ic_edit.png";
        public const string m_strEraser = "ic_eraser.png";
        public const string m_strPenUnterschrift = "signature.png";
        public const string m_strIconCrop = "CropIconWhite.png";
        public const string m_strIconResize = "ResizeWhite.png";
        public const string m_strIMailAntworten = "ic_imailantw.png";
        public const string m_strIMailWeiterleiten = "ic_imailweiter.png";
        public const string m_strIMailGesendetUndBereitsGelesen = "ic_imailgesendethaberueck.png";
        public const string m_strIMailGesendetUndNochNichtGelesen = "ic_imailgesendetwarteaufrueck.png";
        public const string m_strIMailGelesen = "ic_imailgelesen.png";
        public const string m_strIMailUngelesen = "ic_imailungelesennormal.png";
        public const string m_strHabeDateianhang = "ic_dateianhang.png";
        public const string m_strNeu = "plus.png";
        public const string m_strAlle = "alle.png";
        public const string m_strIch = "ich.png";
        public const string m_strHeute = "Heute.png";
        public const string m_strDelete = "trash.png";
        public const string m_strWarnungWeissesDreieck = "warnung_weiss.png";
        public const string m_strWarnungBlauesDreieck = "warnung.png";
        public const string m_strDirectoryIcon = "directory.png";
        public const string m_strKeyboardIcon = "tastatur.png";
        public const string m_strScrollingIcon = "scrollrad.png";
        public const string m_strNoFilter = "NoFilter.png";
        public const string m_strGallerie = "gallerie.png";
        public const string m_strText = "Text.png";
        public const string m_strMoveIcon = "move_main.png";
        /// <summary>
        /// Plain texts, not image files, although they sit among the icon names.
        /// </summary>
        public const string m_strInternBeteiligte = "Interne";
        public const string m_strExternBeteiligte = "Externe";
        public const string m_strUndo = "undo.png";
        public const string m_strKey = "key.png";
        public const string m_strWinkel = "winkel.png";
        public const string m_strWinkelHorizVert = "winkel_horiz_vert.png";
        public const string m_strRechterWinkel = "winkel_rechtw.png";
        public const string m_strImageConvultion = "img_convul.png";
        public const string m_strInformation = "information.png";

        public const string DefaultFilterText_Alles = "Alles";
        #endregion

        /// <summary>
        /// Recomputed from CProgrammKonfigurationBase.GetAnzeigeGroesse(16) on every read and not
        /// cached, so each new control picks up the configuration in force when it is created.
        /// </summary>
        public static int DefaultCtrlFontSize {
            get { return CProgrammKonfigurationBase.GetAnzeigeGroesse(16); }
        }

        public static int DefaultIconSize {
            get { return CProgrammKonfigurationBase.GetAnzeigeGroesse(48); }
        }

        /// <summary>
        /// 80 percent of the control font size, truncated: a font size of 16 gives 12.8, which
        /// becomes 12.
        /// </summary>
        public static int DefaultListViewIconSize {
            get { return (int)(0.8 * DefaultCtrlFontSize); }
        }

        #region Combine ...
        /// <summary>
        /// Press feedback: the view shrinks to 0.8 over 50 ms, holds for 100 ms, then grows back
        /// over 50 ms, about 200 ms in all; the anchor is moved just off center and left there
        /// afterwards.
        /// </summary>
        public static async System.Threading.Tasks.Task ShowPress(Xamarin.Forms.View vw) {
            vw.AnchorX = 0.48;
            vw.AnchorY = 0.48;
            await vw.ScaleTo(0.8, 50, Xamarin.Forms.Easing.Linear);
            await System.Threading.Tasks.Task.Delay(100);
            await vw.ScaleTo(1, 50, Xamarin.Forms.Easing.Linear);
        }

        /// <summary>
        /// First Anzahl characters, or the whole text when it is shorter.
        /// </summary>
        public static string Left(this string Text, int Anzahl) {
            // A negative Anzahl is clamped by Math.Max, so Left("abc", -3) returns "" instead of
            // throwing; Left("Hallo", 3) returns "Hal".
            return Text.Length <= Anzahl ? Text : Text.Substring(0, Math.Max(0, Anzahl));
        }
        /// <summary>
        /// Same as CSuccessResult.Success(Result); a null result counts as failure.
        /// </summary>
        public static bool Success(this CSuccessResult Result) {
            return CSuccessResult.Success(Result);
        }

        /// <summary>
        /// Each call adds one more recognizer, and nothing checks for one already attached.
        /// </summary>
        public static void AddTapGesture(this Xamarin.Forms.View vw, Action execute, Func<bool> IsCurrentlyEnabled = null) {
            vw.GestureRecognizers.Add(CreateTapGesture(vw, execute, IsCurrentlyEnabled));
        }
        /// <summary>
        /// IsCurrentlyEnabled is asked at tap time, not when the recognizer is built; when it
        /// returns false, neither the animation nor the action runs. The action only starts after
        /// ShowPress has finished, and a null action still plays the animation.
        /// </summary>
        public static Xamarin.Forms.TapGestureRecognizer CreateTapGesture(Xamarin.Forms.View vw, Action execute, Func<bool> IsCurrentlyEnabled = null) {
            return new Xamarin.Forms.TapGestureRecognizer()
            {
                Command = new Xamarin.Forms.Command(async () => {
                    if ((IsCurrentlyEnabled == null) || IsCurrentlyEnabled()) {
                        await CCommon.ShowPress(vw);
                        if (execute != null) {
                            execute();
                        }
                    }
                }),
            };
        }


        /// <summary>
        /// When cmd is null the button gets no Command and does nothing when pressed until a caller
        /// assigns one.
        /// </summary>
        public static Xamarin.Forms.Button CreateButton(string ctrlText, Action cmd = null) {
            Xamarin.Forms.Button btn = new Xamarin.Forms.Button() {
                Text = ctrlText,
                FontSize = DefaultCtrlFontSize,
                TextColor = MFColors.m_BtnText,
                BackgroundColor = MFColors.m_BtnBk,
            };
            Xamarin.Forms.Button retBtn = btn;
            if (cmd != null) {
                retBtn.Command = new Xamarin.Forms.Command(cmd);
            }
            return retBtn;
        }
        /// <summary>
        /// The Action overloads wrap the delegate in a Command; a null action stays null instead of
        /// becoming an empty Command.
        /// </summary>
        public static CShortcutImage CreateShortcutImage(string _ImgRes, Action cmd) {
            return CreateShortcutImage(_ImgRes, (cmd == null) ? null : new Xamarin.Forms.Command(cmd));
        }
        public static CShortcutImage CreateShortcutImage(Xamarin.Forms.ImageSource _ImgRes, Action cmd) {
            return CreateShortcutImage(_ImgRes, (cmd == null) ? null : new Xamarin.Forms.Command(cmd));
        }
        /// <summary>
        /// The string overload loads the image through SetShortcutImage, while the ImageSource
        /// overload assigns Source directly; both use the MFBlau background.
        /// </summary>
        public static CShortcutImage CreateShortcutImage(string _ImgRes, Xamarin.Forms.Command cmd = null) {
            CShortcutImage ctrlImg = new CShortcutImage() {
                BackgroundColor = MFColors.m_MFBlau,
            };
            ctrlImg.SetShortcutImage(_ImgRes);
            ctrlImg.Command = cmd;
            return ctrlImg;
        }
        public static CShortcutImage CreateShortcutImage(Xamarin.Forms.ImageSource _ImgRes, Xamarin.Forms.Command cmd = null) {
            CShortcutImage ctrlImg = new CShortcutImage() {
                BackgroundColor = MFColors.m_MFBlau,
                Source = _ImgRes,
                Command = cmd,
            };
            return ctrlImg;
        }
        #endregion

        /// <summary>
        /// Linear scan; Text is appended only when CCompare.CompareNoCase returns 0 for no existing
        /// element, so entries that differ only in case are not added twice.
        /// </summary>
        public static void AddIfNotExist_IgnoreCase(System.Collections.Generic.List<string> Array, string Text) {
            foreach (var C in Array) {
                if (CCompare.CompareNoCase(C, Text) == 0) {
                    return;
                }
            }
            Array.Add(Text);
        }

        /// <summary>
        /// Same as CreateTextLabel, with bold text added on top.
        /// </summary>
        public static Xamarin.Forms.Label CreateLabel(string ctrlText = "") {
            Xamarin.Forms.Label ret = CreateTextLabel(ctrlText);
            ret.FontAttributes = Xamarin.Forms.FontAttributes.Bold;
            return ret;
        }

        public static Xamarin.Forms.Label CreateTextLabel(string ctrlText = "") {
            Xamarin.Forms.Label ret = new Xamarin.Forms.Label() {
                Text = ctrlText,
                FontSize = DefaultCtrlFontSize,
                TextColor = MFColors.m_ColorForeground,
                BackgroundColor = MFColors.m_ColorWindowBackground,
            };
            return ret;
        }

        /// <summary>
        /// HeightRequest is set to DefaultIconSize and the text is centered vertically, so a row of
        /// these lines up with icon buttons of the default size.
        /// </summary>
        public static LabelButton CreateTextLabelButton(string ctrlText = "", Action cmd = null) {
            LabelButton ret = new LabelButton() {
                Text = ctrlText,
                FontSize = DefaultCtrlFontSize,
                TextColor = MFColors.m_ColorForeground,
                BackgroundColor = MFColors.m_ColorWindowBackground,
                HeightRequest = DefaultIconSize,
                VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
            };
            if (cmd != null) {
                ret.Command = new Xamarin.Forms.Command(cmd);
            }
            return ret;
        }
        /// <summary>
        /// With WidthRequest 1 the entry asks for almost no width of its own, so its width comes
        /// from FillAndExpand rather than from its text.
        /// </summary>
        public static CMyEntry CreateEntry(string ctrlText = "") {
            return new CMyEntry() {
                Text = ctrlText,
                FontSize = DefaultCtrlFontSize,
                TextColor = MFColors.m_ColorForeground,
                PlaceholderColor = MFColors.m_ColorForeground,
                BackgroundColor = MFColors.m_ColorWindowBackground,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                WidthRequest = 1,
            };
        }

        public static Xamarin.Forms.Editor CreateEditor(string ctrlText = "") {
            return new Xamarin.Forms.Editor() {
                Text = ctrlText,
                FontSize = DefaultCtrlFontSize,
                TextColor = MFColors.m_ColorForeground,
                BackgroundColor = MFColors.m_ColorWindowBackground,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
            };
        }

        /// <summary>
        /// All styling is applied to the control returned by GetView, not to the wrapper itself.
        /// </summary>
        public static CMyEditorMantel CreateMyEditor(string ctrlText = "") {
            CMyEditorMantel Ret = new CMyEditorMantel();
            Ret.GetView().Text = ctrlText;
            Ret.GetView().FontSize = DefaultCtrlFontSize;
            Ret.GetView().TextColor = MFColors.m_ColorForeground;
            Ret.GetView().BackgroundColor = MFColors.m_ColorWindowBackground;
            Ret.GetView().HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand;
            Ret.GetView().VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand;
            return Ret;
        }
        #region zu Windows-String-Kompatibilität zurückkehren ...
        /// <summary>
        /// Returns the position of strB in strA, ignoring case under the current culture, or -1
        /// when it is absent; an empty strB is found at 0.
        /// </summary>
        public static int stristr(string strA, string strB) {
            return strA.IndexOf(strB, StringComparison.CurrentCultureIgnoreCase);
        }
        /// <summary>
        /// True for an empty strB, because stristr then returns 0.
        /// </summary>
        public static Boolean Contains(string strA, string strB) {
            return stristr(strA, strB) >= 0;
        }

        /// <summary>
        /// Compares whole strings, not substrings, using the current culture; case is ignored
        /// unless bIgnoreCase is false.
        /// </summary>
        public static bool Contains(System.Collections.Generic.List<string> strArray, string Text, bool bIgnoreCase = true) {
            foreach (var S in strArray) {
                if (S.Equals(Text, (bIgnoreCase)? StringComparison.CurrentCultureIgnoreCase: StringComparison.CurrentCulture)) {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region Benutze Systemroutinen ...
        /// <summary>
        /// Tries three formats in turn: "." as separator, then ",", then the de-DE culture; the
        /// first that parses wins. "3.5" succeeds on the first try, while "3,5" fails there and
        /// parses as 3.5 on the second. Leading or trailing spaces are not allowed under these
        /// flags, so " 3.5" fails all three and v is set to 0.
        /// </summary>
        public static Boolean GetValueFromString(string Val, out double v) {
            if (double.TryParse(Val,
                System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign,
                numberFormatInfo_Punkt, out v)) {
                return true;
            }
            if (double.TryParse(Val,
                System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign,
                numberFormatInfo_Komma, out v)) {
                return true;
            }
            if (double.TryParse(Val,
                System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign,
                numberFormatInfo_deDE, out v)) {
                return true;
            }
            v = 0;
            return false;
        }

        /// <summary>
        /// Fehler is true when the text could not be parsed, and the return value is then 0.
        /// </summary>
        public static double strtodGlobal(string Val, out Boolean Fehler) {
            double v;
            Fehler = !GetValueFromString(Val, out v);
            return v;
        }
        /// <summary>
        /// Discards the error flag, so callers cannot tell "0" from text that failed to parse; both
        /// return 0.
        /// </summary>
        public static double strtodGlobal(string Val) {
            Boolean Fehler;
            return strtodGlobal(Val, out Fehler);
        }
        #endregion
        /// <summary>
        /// Creates a new CFormelBerechnungClass for each call, so no calculator state carries over
        /// between calls.
        /// </summary>
        public static bool strtodFormel(string Text, out double Result, out string Fehlermeldung) {
            CFormelBerechnungClass FormelRechner = new CFormelBerechnungClass();
            return FormelRechner.strtodFormel(Text, out Result, out Fehlermeldung);
        }
        public static double strtodFormel(string Text) {
            CFormelBerechnungClass FormelRechner = new CFormelBerechnungClass();
            return FormelRechner.strtodFormel(Text);
        }

        /// <summary>
        /// With ZusatzTitel "Breite", 1 and 10 the message reads: Bitte geben Sie einen Wert
        /// "Breite" zwischen 1 und 10 ein. An empty or whitespace title leaves out the quoted part.
        /// </summary>
        private static CSuccessResult GetFehler_WertNichtZwischenMinMax(string strMinVal, string strMaxVal, string ZusatzTitel = "") {
            string strRetVal = "Bitte geben Sie einen Wert";
            if (!string.IsNullOrWhiteSpace(ZusatzTitel)) {
                strRetVal += " \"" + ZusatzTitel + "\"";
            }
            strRetVal += string.Format(" zwischen {0} und {1} ein.", strMinVal, strMaxVal);
            return CSuccessResult.Fehler(strRetVal);
        }
        /// <summary>
        /// Both bounds are inclusive. The bounds in the message are formatted with the current
        /// culture, so 0.5 may show up as "0,5".
        /// </summary>
        public static CSuccessResult DDX_Double(double Val, double MinVal, double MaxVal, string ZusatzTitel = "") {
            if ((Val < MinVal) || (Val > MaxVal)) {
                return GetFehler_WertNichtZwischenMinMax(string.Format("{0}", MinVal), string.Format("{0}", MaxVal), ZusatzTitel);
            }
            return CSuccessResult.OK();
        }
        /// <summary>
        /// Integer version of DDX_Double, with the same inclusive bounds and the same message.
        /// </summary>
        public static CSuccessResult DDX_Int(int Val, int MinVal, int MaxVal, string ZusatzTitel = "") {
            if ((Val < MinVal) || (Val > MaxVal)) {
                return GetFehler_WertNichtZwischenMinMax(string.Format("{0}", MinVal), string.Format("{0}", MaxVal), ZusatzTitel);
            }
            return CSuccessResult.OK();
        }
        public static CSuccessResult GetFehler_WertEingabeFehlt(string ZusatzTitel = "") {
            string strRetVal = "Bitte geben Sie einen Wert";
            if (!string.IsNullOrWhiteSpace(ZusatzTitel)) {
                strRetVal += " \"" + ZusatzTitel + "\"";
            }
            strRetVal += " ein.";
            return CSuccessResult.Fehler(strRetVal);
        }
        public static CSuccessResult GetFehler_WertEingabeFehlerhaft(string ZusatzTitel = "") {
            string strRetVal = "Der Wert";
            if (!string.IsNullOrWhiteSpace(ZusatzTitel)) {
                strRetVal += " \"" + ZusatzTitel + "\"";
            }
            strRetVal += " enthält ungültige Zeichen.";
            return CSuccessResult.Fehler(strRetVal);
        }
        /// <summary>
        /// The checks run in order: empty input, then text that does not parse, then the range
        /// check. On a range error Result still holds the parsed number; "12,5" with range 0 to 10
        /// leaves Result at 12.5 and returns the range message.
        /// </summary>
        public static CSuccessResult GetMinMaxValue_Double(string strVal, double MinVal, double MaxVal, out double Result, string ZusatzTitel = "") {
            Result = 0;
            if (string.IsNullOrWhiteSpace(strVal)) {
                return GetFehler_WertEingabeFehlt(ZusatzTitel);
            }
            if (!GetValueFromString(strVal, out Result)) {
                return GetFehler_WertEingabeFehlerhaft(ZusatzTitel);
            }
            return DDX_Double(Result, MinVal, MaxVal, ZusatzTitel);
        }
        /// <summary>
        /// Unlike the double version, this uses int.TryParse with the current culture and its
        /// default integer style, so surrounding spaces and a sign are accepted, while "12.0"
        /// counts as invalid.
        /// </summary>
        public static CSuccessResult GetMinMaxValue_Int(string strVal, int MinVal, int MaxVal, out int Result, string ZusatzTitel = "") {
            Result = 0;
            if (string.IsNullOrWhiteSpace(strVal)) {
                return GetFehler_WertEingabeFehlt(ZusatzTitel);
            }
            if (!int.TryParse(strVal, out Result)) {
                return GetFehler_WertEingabeFehlerhaft(ZusatzTitel);
            }
            return DDX_Int(Result, MinVal, MaxVal, ZusatzTitel);
        }

        /// <summary>
        /// Produces eight hex digits in alpha, red, green, blue order, with each channel truncated
        /// after scaling by 255. Opaque red gives "FFFF0000", and an alpha of 0.5 gives 127.5,
        /// which becomes "7F".
        /// </summary>
        public static string GetColorAsHexString(Xamarin.Forms.Color Value) {
            int valR = (int)(Value.R * 255),
                valG = (int)(Value.G * 255),
                valB = (int)(Value.B * 255),
                valA = (int)(Value.A * 255);
            return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", valA, valR, valG, valB);
        }
        /// <summary>
        /// Adds nothing when Value is empty or whitespace. Otherwise it writes an optional "Title:
        /// ", the value, an optional " unit", and a closing "\n"; for example ("Länge", "3,5", "m")
        /// adds "Länge: 3,5 m\n".
        /// </summary>
        public static void AddValue(System.Text.StringBuilder sb, string Title, string Value, string Einheit = "") {
            if (string.IsNullOrWhiteSpace(Value)) {
                return;
            }
            if (!string.IsNullOrWhiteSpace(Title)) {
                sb.Append(Title);
                sb.Append(": ");
            }
            sb.Append(Value);
            if (!string.IsNullOrWhiteSpace(Einheit)) {
                sb.Append(" ");
                sb.Append(Einheit);
            }
            sb.Append("\n");
        }
        /// <summary>
        /// Comma as decimal separator, no thousands grouping.
        /// </summary>
        public static string GetDoubleValue(double Value, int AnzahlNachkommastellen) {
            return FormatLocale(Value, AnzahlNachkommastellen, false);
        }
        /// <summary>
        /// The integer is formatted with "{0}" under the current culture and then passed to the
        /// string overload.
        /// </summary>
        public static void AddValue(System.Text.StringBuilder sb, string Title, int Value, string Einheit = "") {
            AddValue(sb, Title, string.Format("{0}", Value), Einheit);
        }
        public static void AddValue(System.Text.StringBuilder sb, string Title, double Value, int AnzahlNK, string Einheit = "") {
            AddValue(sb, Title, GetDoubleValue(Value, AnzahlNK), Einheit);
        }

        /// <summary>
        /// Picks the white or the normal options icon depending on dark mode. It uses a
        /// half-transparent white background and a fixed 48 by 24 size that does not go through
        /// GetAnzeigeGroesse.
        /// </summary>
        public static CShortcutImage CreateOptionButton() {
            CShortcutImage ret = CreateShortcutImage((CBackgroundForegroundDesignModeItem.IstDarkmode()) ? CCommon.m_strBearbeitenIconWhite : CCommon.m_strBearbeitenIcon);
            ret.BackgroundColor = Xamarin.Forms.Color.FromRgba(1, 1, 1, 0.5);
            ret.WidthRequest = 48;
            ret.HeightRequest = 24;
            ret.HorizontalOptions = Xamarin.Forms.LayoutOptions.End;
            ret.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;
            return ret;
        }

        #region FormatLocale ...
        /// <summary>
        /// "." as decimal separator with no group separator; NumberNegativePattern 1 puts the sign
        /// directly before the number, as in "-5".
        /// </summary>
        public static System.Globalization.NumberFormatInfo numberFormatInfo_Punkt = new System.Globalization.NumberFormatInfo() {
            NumberDecimalSeparator = ".",
            NegativeSign = "-",
            NumberNegativePattern = 1,
            NumberGroupSeparator = "",
        };
        /// <summary>
        /// "," as decimal separator with no group separator; besides parsing, this is the base that
        /// FormatLocale clones when no grouping is requested.
        /// </summary>
        public static System.Globalization.NumberFormatInfo numberFormatInfo_Komma = new System.Globalization.NumberFormatInfo() {
            NumberDecimalSeparator = ",",
            NegativeSign = "-",
            NumberNegativePattern = 1,
            NumberGroupSeparator = "",
        };
        /// <summary>
        /// The de-DE culture's number format; besides parsing, it is the base for grouped output,
        /// with "." between thousands and "," before decimals.
        /// </summary>
        public static System.Globalization.NumberFormatInfo numberFormatInfo_deDE = new System.Globalization.CultureInfo("de-DE").NumberFormat;

        /// <summary>
        /// Caches indexed by the number of decimal places: the entry at index i has
        /// NumberDecimalDigits set to i. One list is for grouped output and one for ungrouped
        /// output.
        /// </summary>
        static System.Collections.Generic.List<System.Globalization.NumberFormatInfo> m_Liste_NumberFormatInfo_OhneTausender = new System.Collections.Generic.List<System.Globalization.NumberFormatInfo>();
        static System.Collections.Generic.List<System.Globalization.NumberFormatInfo> m_Liste_NumberFormatInfo_MitTausender = new System.Collections.Generic.List<System.Globalization.NumberFormatInfo>();
        /// <summary>
        /// A negative digit count becomes 6. Missing entries are cloned from the base format up to
        /// the requested index: with an empty ungrouped list, a request for 2 digits adds entries
        /// for 0, 1 and 2 and returns the last, and a later request for 1 digit reuses the cached
        /// entry.
        /// </summary>
        static System.Globalization.NumberFormatInfo GetNumberFormatInfo(int AnzahlNachkommastellen, bool TausenderGruppierung) {
            System.Collections.Generic.List<System.Globalization.NumberFormatInfo> List = (TausenderGruppierung) ? m_Liste_NumberFormatInfo_MitTausender : m_Liste_NumberFormatInfo_OhneTausender;
            if (AnzahlNachkommastellen < 0) {
                AnzahlNachkommastellen = 6;
            }
            if (AnzahlNachkommastellen >= List.Count) {
                System.Globalization.NumberFormatInfo BasisFormat = (TausenderGruppierung) ? numberFormatInfo_deDE : numberFormatInfo_Komma;
                while (AnzahlNachkommastellen >= List.Count) {
                    System.Globalization.NumberFormatInfo NewNFI = (System.Globalization.NumberFormatInfo)BasisFormat.Clone();
                    NewNFI.NumberDecimalDigits = List.Count;
                    List.Add(NewNFI);
                }
            }
            return List[AnzahlNachkommastellen];
        }
        /// <summary>
        /// "{0:N}" without a precision takes its decimal count from the cached format. For 1234.5
        /// with 2 digits the result is "1.234,50" with grouping and "1234,50" without.
        /// </summary>
        public static string FormatLocale(double Value, int AnzahlNachkommastellen, bool TausenderGruppierung = true) {
            return string.Format(GetNumberFormatInfo(AnzahlNachkommastellen, TausenderGruppierung), "{0:N}", Value);
        }
        public static string FormatLocale_OhneNullenAmEnde(double Value, int AnzahlNachkommastellen, bool TausenderGruppierung = true) {
            string ret = FormatLocale(Value, AnzahlNachkommastellen, TausenderGruppierung);
            // Without a decimal separator there is nothing fractional to trim, so "100" keeps its zeros
            // instead of becoming "1".
            if (ret.IndexOf(',') < 0) {
                return ret;
            }
            // First removes trailing zeros, then a trailing separator: "2,50" becomes "2,5",
            // "3,00" becomes "3", and the grouped "1.000,00" becomes "1.000".
            return ret.TrimEnd(new char[] { '0' }).TrimEnd(new char[] { '.', ',' });
        }
        #endregion
        #region Text-Helpers ...
        /// <summary>
        /// Skips null and whitespace entries and puts the separator only between the entries it
        /// keeps: {"a", "", "b"} with ", " gives "a, b".
        /// </summary>
        public static string Concat(System.Collections.Generic.IEnumerable<string> Texte, string Trenner) {
            System.Text.StringBuilder Combined = new System.Text.StringBuilder();
            foreach (string S in Texte) {
                if (!string.IsNullOrWhiteSpace(S)) {
                    if (Combined.Length > 0) {
                        Combined.Append(Trenner);
                    }
                    Combined.Append(S);
                }
            }
            return Combined.ToString();
        }
        /// <summary>
        /// The params version takes the separator first so that the texts can follow as an argument
        /// list.
        /// </summary>
        public static string Concat(string Trenner, params string[] Texte) { return Concat(Texte, Trenner); }

        /// <summary>
        /// Builds the whole string on every call in order to test the ending.
        /// </summary>
        public static Boolean EndsWith(System.Text.StringBuilder sb, string Text) {
            return sb.ToString().EndsWith(Text);
        }
        /// <summary>
        /// Does nothing for empty or whitespace text. The separator is added only when the builder
        /// already has content and does not already end in it, so appending "b" to "a\n" gives
        /// "a\nb" rather than "a\n\nb".
        /// </summary>
        public static void AppendText(this System.Text.StringBuilder sb, string Text, string Trenner = "\n") {
            if (string.IsNullOrWhiteSpace(Text)) {
                return;
            }
            if (sb.Length > 0) {
                if ((sb.Length < Trenner.Length) || (!EndsWith(sb, Trenner))) {
                    sb.Append(Trenner);
                }
            }
            sb.Append(Text);
        }


        /// <summary>
        /// Each value is formatted without grouping and then given the suffix Endung. Values {1.5,
        /// 2} with 1 digit, "; " and " m" give "1,5 m; 2,0 m", or "1,5 m; 2 m" when
        /// bOhneNullenAmEnde is set.
        /// </summary>
        public static string GetDoubleArrayAlsTextliste(System.Collections.Generic.List<double> Values, int AnzahlNK, string Trenner, string Endung, bool bOhneNullenAmEnde = false) {
            System.Collections.Generic.List<string> StringArray = new System.Collections.Generic.List<string>();
            foreach (double V in Values) {
                StringArray.Add((bOhneNullenAmEnde) ? FormatLocale_OhneNullenAmEnde(V, AnzahlNK, false) + Endung : FormatLocale(V, AnzahlNK, false) + Endung);
            }
            return Concat(StringArray, Trenner);
        }
        /// <summary>
        /// Reads Length characters starting at Start as an int and moves Start past them only on
        /// success, so repeated calls walk through fixed-width fields: "123456" with Start 0 and
        /// Length 2 yields 12 and Start 2. On failure Value is 0 and Start stays unchanged.
        /// </summary>
        public static CSuccessResult GetPart(string strVal, ref int Start, int Length, out int Value) {
            if (((Start + Length) > strVal.Length) || !int.TryParse(strVal.Substring(Start, Length), out Value)) {
                Value = 0;
                return CSuccessResult.Fehler("Zeichenkette {0} hat ab {1} nicht {2} Ziffern", strVal, Start, Length);
            }
            Start += Length;
            return CSuccessResult.OK();
        }
        #endregion

        #region Collection-Helpers ...
        /// <summary>
        /// Orders items from oldest to newest by comparing their GetZeitstempel values.
        /// </summary>
        private static int SortiereAltJung_Comperator<CITEMTYPE>(CITEMTYPE lhs, CITEMTYPE rhs) where CITEMTYPE : IItemMitZeitstempel {
            return lhs.GetZeitstempel().CompareTo(rhs.GetZeitstempel());
        }
        /// <summary>
        /// Sorts oldest first and then reverses, giving newest first. List.Sort is not stable, so
        /// items with equal timestamps may end up in any order.
        /// </summary>
        public static void SortiereJungAlt<CITEMTYPE>(System.Collections.Generic.List<CITEMTYPE> DataArray) where CITEMTYPE : IItemMitZeitstempel {
            if (DataArray != null) {
                SortiereAltJung(DataArray);
                DataArray.Reverse();
            }
        }
        public static void SortiereAltJung<CITEMTYPE>(System.Collections.Generic.List<CITEMTYPE> DataArray) where CITEMTYPE : IItemMitZeitstempel {
            if (DataArray != null) {
                DataArray.Sort(SortiereAltJung_Comperator);
            }
        }
        /// <summary>
        /// Keeps the MaxCountArray newest items by removing from the end after sorting: 5 items
        /// with a maximum of 3 lose the 2 oldest, and a maximum of 0 or less empties the list.
        /// </summary>
        public static void SortiereJungAltUndEntferneAelteste<CITEMTYPE>(System.Collections.Generic.List<CITEMTYPE> DataArray, int MaxCountArray) where CITEMTYPE : IItemMitZeitstempel {
            SortiereJungAlt(DataArray);
            while (DataArray.Count > MaxCountArray) {
                DataArray.RemoveAt(DataArray.Count - 1);
            }
        }
        #endregion

        /// <summary>
        /// Square image with both sides set to DefaultListViewIconSize; AspectFit scales the
        /// picture to fit inside without cropping.
        /// </summary>
        public static Xamarin.Forms.Image CreateSmallImageForListView() {
            Xamarin.Forms.Image ret = new Xamarin.Forms.Image();
            ret.WidthRequest = DefaultListViewIconSize;
            ret.HeightRequest = DefaultListViewIconSize;
            ret.Aspect = Xamarin.Forms.Aspect.AspectFit;
            return ret;
        }

        /// <summary>
        /// Only a null or empty A falls back to B; an A that holds only whitespace is returned as
        /// it is.
        /// </summary>
        public static string GetFirstOrOtherIfEmpty(string A, string B) {
            if (!string.IsNullOrEmpty(A)) {
                return A;
            }
            return B;
        }

        /// <summary>
        /// The list must already be sorted by the same comparer. A negative BinarySearch result is
        /// the complement of the insertion point: inserting 4 into [1, 3, 5] gives ~2, so 4 goes in
        /// at index 2. When an equal item is found, the new one goes in before it.
        /// </summary>
        public static void SortedAdd<T>(System.Collections.Generic.List<T> List, T Item, System.Collections.Generic.IComparer<T> Comparer) {
            int Ret = List.BinarySearch(Item, Comparer);
            if (Ret < 0) {
                List.Insert(~Ret, Item);
            } else {
                List.Insert(Ret, Item);
            }
        }

        public static Xamarin.Forms.Color ContrastColor(Xamarin.Forms.Color color) {
            // from here: https://stackoverflow.com/questions/1855884/determine-font-color-based-on-background-color
            int d = 0;

            // Counting the perceptive luminance - human eye favors green color...
            double a = 0.299 * color.R + 0.587 * color.G + 0.114 * color.B;

            // The color channels range from 0 to 1 and the weights add up to 1, so 0.5 is the
            // midpoint; a mid gray of 0.5 is not above it and gets white text.
            if (a > 0.5)
                d = 0; // bright colors - black font
            else
                d = 255; // dark colors - white font

            return Xamarin.Forms.Color.FromRgb(d, d, d);
        }

        /// <summary>
        /// CRLF pairs are turned into "\n" first so that each one becomes a single break instead of
        /// two; then any remaining "\r" becomes "\n", and finally every "\n" is replaced by NL.
        /// </summary>
        public static void SetNewLineText(System.Text.StringBuilder Text, string NL) {
            Text.Replace("\r\n", "\n");
            Text.Replace("\r", "\n");
            Text.Replace("\n", NL);
        }

    }
    #endregion
}
