// Stands in for the mshtml interop assembly (Microsoft.mshtml): an element's style object, read
// from its style attribute. Shorthands (border, border-top, padding, margin ...) are spread over
// their parts and lengths written as the browser gives them ("3.0pt" reads "3pt"). Properties are
// read by their script names (borderTopColor, paddingTop), not case sensitive; unset ones read "".
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace mshtml
{
    public class HTMLStyle : DynamicObject
    {
        private static readonly string[] arrSides = { "top", "right", "bottom", "left" };
        private static readonly HashSet<string> setBorderStyles = new HashSet<string>
            { "none", "hidden", "dotted", "dashed", "solid", "double", "groove", "ridge", "inset", "outset" };

        private readonly Dictionary<string, string> dicValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public HTMLStyle(string strCssText)
        {
            cssText = strCssText ?? "";
            foreach (string strDeclaration in cssText.Split(';'))
            {
                int intColon = strDeclaration.IndexOf(':');
                if (intColon <= 0) continue;
                string strName = strDeclaration.Substring(0, intColon).Trim().ToLowerInvariant();
                string strValue = strDeclaration.Substring(intColon + 1).Trim();
                strValue = Regex.Replace(strValue, @"\s*!important\s*$", "", RegexOptions.IgnoreCase);
                Set(strName, strValue);
            }
        }

        /// <summary>
        /// cssText can only be read here, while the mshtml style object also lets it be set.
        /// </summary>
        public string cssText { get; }

        /// <summary>The value of a property by its script or css name.</summary>
        public string this[string strName]
        {
            get
            {
                string strValue;
                return dicValues.TryGetValue(CssName(strName), out strValue) ? strValue : "";
            }
        }

        /// <summary>
        /// Every member name succeeds here: a name the mshtml style object does not have reads ""
        /// instead of failing as an unknown member. With no TrySetMember, assigning a style
        /// property through dynamic throws, while the mshtml style object takes the new value.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            if (binder.Name.Equals("cssText", StringComparison.OrdinalIgnoreCase))
                result = cssText;
            else
                result = this[binder.Name];
            return true;
        }

        private void Set(string strName, string strValue)
        {
            string[] arrParts = Regex.Split(strValue.Trim(), @"\s+(?![^(]*\))");
            switch (strName)
            {
                case "border":
                    foreach (string strSide in arrSides) SetBorder("border-" + strSide, arrParts);
                    return;
                case "border-top":
                case "border-right":
                case "border-bottom":
                case "border-left":
                    SetBorder(strName, arrParts);
                    return;
                case "border-width":
                case "border-style":
                case "border-color":
                    string strPart = strName.Substring("border-".Length);
                    SetBoxSides(i => "border-" + arrSides[i] + "-" + strPart, arrParts);
                    return;
                case "padding":
                case "margin":
                    SetBoxSides(i => strName + "-" + arrSides[i], arrParts);
                    return;
            }
            dicValues[strName] = Normalize(strValue);
        }

        private void SetBorder(string strSide, string[] arrParts)
        {
            foreach (string strPart in arrParts)
            {
                if (strPart.Length == 0) continue;
                string strLower = strPart.ToLowerInvariant();
                if (setBorderStyles.Contains(strLower))
                    dicValues[strSide + "-style"] = strLower;
                else if (char.IsDigit(strLower[0]) || strLower[0] == '.' || strLower == "thin" || strLower == "medium" || strLower == "thick")
                    dicValues[strSide + "-width"] = Normalize(strPart);
                else
                    dicValues[strSide + "-color"] = strLower;
            }
        }

        /// <summary>One to four values for top, right, bottom, left, as css spreads them.</summary>
        private void SetBoxSides(Func<int, string> objName, string[] arrParts)
        {
            if (arrParts.Length == 0 || arrParts[0].Length == 0) return;
            string[] arrValues = new string[4];
            arrValues[0] = arrParts[0];
            arrValues[1] = arrParts.Length > 1 ? arrParts[1] : arrValues[0];
            arrValues[2] = arrParts.Length > 2 ? arrParts[2] : arrValues[0];
            arrValues[3] = arrParts.Length > 3 ? arrParts[3] : arrValues[1];
            for (int intIndex = 0; intIndex < 4; intIndex++) dicValues[objName(intIndex)] = Normalize(arrValues[intIndex]);
        }

        /// <summary>"3.0pt" reads "3pt", "1.50em" reads "1.5em"; other text is kept.</summary>
        private static string Normalize(string strValue)
        {
            return Regex.Replace(strValue, @"(?<![\w#.])(\d*\.\d+)(?=[a-z%]*\b)", m =>
            {
                decimal decValue;
                if (!decimal.TryParse(m.Groups[1].Value, NumberStyles.Number, CultureInfo.InvariantCulture, out decValue)) return m.Value;
                return (decValue / 1.000000000000000000000000000000000m).ToString(CultureInfo.InvariantCulture);
            }, RegexOptions.IgnoreCase);
        }

        /// <summary>borderTopColor, BorderTopColor and border-top-color name one property.</summary>
        private static string CssName(string strName)
        {
            if (strName.Contains("-")) return strName.ToLowerInvariant();
            var objBuilder = new StringBuilder();
            for (int intIndex = 0; intIndex < strName.Length; intIndex++)
            {
                char chrCurrent = strName[intIndex];
                if (intIndex > 0 && char.IsUpper(chrCurrent)) objBuilder.Append('-');
                objBuilder.Append(char.ToLowerInvariant(chrCurrent));
            }
            return objBuilder.ToString();
        }
    }
}
