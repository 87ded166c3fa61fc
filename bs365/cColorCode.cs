using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;

namespace bs365
{
    /// <summary>
    /// Gives colours to responsibles, types and statuses: a pool of well distinguishable "top"
    /// colours is handed out in order, colours already in use can be taken out of the pool first,
    /// and a random colour is made when the pool is used up. Colours are written as
    /// "rgb(r, g, b)" or as hex "#rrggbb"; both, "r,g,b" and colour names are read.
    /// </summary>
    public class cColorCode
    {
        #region Members

        private static readonly int[] arrTopColors = new int[]
        {
            0x1F77B4, 0xFF7F0E, 0x2CA02C, 0xD62728, 0x9467BD, 0x8C564B, 0xE377C2, 0x7F7F7F,
            0xBCBD22, 0x17BECF, 0xAEC7E8, 0xFFBB78, 0x98DF8A, 0xFF9896, 0xC5B0D5, 0xC49C94,
            0xF7B6D2, 0xC7C7C7, 0xDBDB8D, 0x9EDAE5
        };

        private static readonly Random objRandom = new Random();

        /// <summary>The colours not handed out yet: rgb text -> colour, in pool order.</summary>
        private readonly List<KeyValuePair<string, Color>> lstPool = new List<KeyValuePair<string, Color>>();

        #endregion

        #region Constructor

        public cColorCode()
        {
            foreach (int intRGB in arrTopColors)
            {
                Color objColor = Color.FromArgb((intRGB >> 16) & 0xFF, (intRGB >> 8) & 0xFF, intRGB & 0xFF);
                lstPool.Add(new KeyValuePair<string, Color>(ToRGBText(objColor), objColor));
            }
        }

        #endregion

        #region Methods

        /// <summary>The next colour of the pool as "rgb(r, g, b)" (taken out of the pool); a random one when the pool is empty.</summary>
        public string GetRGBofTopColors()
        {
            if (!cCommonFunctions.LogAndCheck("GetRGBofTopColors", "bs365.cColorCode")) return "";
            return ToRGBText(TakeNextColor());
        }

        /// <summary>Takes the given colours (rgb or hex text) out of the pool, so they are not handed out again.</summary>
        public void RemoveExistingColorsFromDictionary(List<string> lstColors)
        {
            if (!cCommonFunctions.LogAndCheck("RemoveExistingColorsFromDictionary", "bs365.cColorCode")) return;
            try
            {
                if (lstColors == null) return;
                foreach (string strColor in lstColors)
                {
                    Color objColor;
                    if (!TryParseColor(strColor, out objColor)) continue;
                    lstPool.RemoveAll(p => p.Value.R == objColor.R && p.Value.G == objColor.G && p.Value.B == objColor.B);
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>The colour of an rgb or hex text; for an empty or unreadable text the next colour of the pool.</summary>
        public Color GetColorFromRGB(string strRGB)
        {
            if (!cCommonFunctions.LogAndCheck("GetColorFromRGB", "bs365.cColorCode")) return Color.Empty;
            try
            {
                Color objColor;
                if (TryParseColor(strRGB, out objColor)) return objColor;
                return TakeNextColor();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return TakeNextColor();
            }
        }

        /// <summary>A colour as "rgb(r, g, b)".</summary>
        public string GetRGBFromColor(Color objColor)
        {
            if (!cCommonFunctions.LogAndCheck("GetRGBFromColor", "bs365.cColorCode")) return "";
            return ToRGBText(objColor);
        }

        /// <summary>An rgb (or hex) colour text as hex "#RRGGBB"; "" when it is no colour.</summary>
        public string GetHexFromRGB(string strRGB)
        {
            if (!cCommonFunctions.LogAndCheck("GetHexFromRGB", "bs365.cColorCode")) return "";
            Color objColor;
            if (!TryParseColor(strRGB, out objColor)) return "";
            return "#" + objColor.R.ToString("X2") + objColor.G.ToString("X2") + objColor.B.ToString("X2");
        }

        #endregion

        #region Private

        private Color TakeNextColor()
        {
            if (lstPool.Count > 0)
            {
                Color objColor = lstPool[0].Value;
                lstPool.RemoveAt(0);
                return objColor;
            }
            lock (objRandom)
            {
                return Color.FromArgb(objRandom.Next(32, 224), objRandom.Next(32, 224), objRandom.Next(32, 224));
            }
        }

        private static string ToRGBText(Color objColor)
        {
            return "rgb(" + objColor.R + ", " + objColor.G + ", " + objColor.B + ")";
        }

        /// <summary>Reads "rgb(r, g, b)", "r,g,b", "#rrggbb", "#rgb" or a colour name.</summary>
        private static bool TryParseColor(string strText, out Color objColor)
        {
            objColor = Color.Empty;
            if (string.IsNullOrEmpty(strText)) return false;
            string strValue = strText.Trim();
            Match objMatch = Regex.Match(strValue, @"^(?:rgba?\s*\()?\s*(\d{1,3})\s*,\s*(\d{1,3})\s*,\s*(\d{1,3})\s*(?:,[^)]*)?\)?$", RegexOptions.IgnoreCase);
            if (objMatch.Success)
            {
                int intR = int.Parse(objMatch.Groups[1].Value, CultureInfo.InvariantCulture);
                int intG = int.Parse(objMatch.Groups[2].Value, CultureInfo.InvariantCulture);
                int intB = int.Parse(objMatch.Groups[3].Value, CultureInfo.InvariantCulture);
                if (intR > 255 || intG > 255 || intB > 255) return false;
                objColor = Color.FromArgb(intR, intG, intB);
                return true;
            }
            objMatch = Regex.Match(strValue, @"^#?([0-9a-f]{6}|[0-9a-f]{3})$", RegexOptions.IgnoreCase);
            if (objMatch.Success)
            {
                string strHex = objMatch.Groups[1].Value;
                if (strHex.Length == 3) strHex = new string(new[] { strHex[0], strHex[0], strHex[1], strHex[1], strHex[2], strHex[2] });
                int intRGB = int.Parse(strHex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                objColor = Color.FromArgb((intRGB >> 16) & 0xFF, (intRGB >> 8) & 0xFF, intRGB & 0xFF);
                return true;
            }
            if (Regex.IsMatch(strValue, @"^[a-z]+$", RegexOptions.IgnoreCase))
            {
                Color objNamed = Color.FromName(strValue);
                if (objNamed.IsKnownColor)
                {
                    objColor = Color.FromArgb(objNamed.R, objNamed.G, objNamed.B);
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
