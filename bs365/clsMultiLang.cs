using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;

namespace bs365
{
    /// <summary>
    /// The phrases of a product in the user's language, read from the product's language pack.
    /// The packs were stored encoded and this library holds no reader for them: no phrase is read
    /// from a pack, and a phrase the pack does not hold reads as its key, so captions and messages
    /// show their keys.
    /// </summary>
    public class clsMultiLang
    {
        #region Enums

        /// <summary>Numeric language codes of the products (as the settings store them).</summary>
        public enum cLanguage
        {
            DBEnglish = 1,
            DBSwedish = 2,
            DBGerman = 3,
            DBItalian = 4,
            DBDutch = 5,
            DBSpanish = 6,
            DBFrench = 7,
            DBPortugese = 8,
            DBNorwegian = 9,
            DBInternational = 10,
            DBFinish = 11,
            DBDanish = 12,
            DBCzech = 13,
            DBHungarian = 18
        }

        #endregion

        #region Members

        /// <summary>The language pack as the product's resource holds it.</summary>
        private readonly string strLanguageResource;

        /// <summary>The LCID the phrases were read for.</summary>
        public int LCID { get; private set; }

        /// <summary>The phrases read; a key that is not held reads as itself.</summary>
        public cPhrases Phrases { get; private set; }

        #endregion

        #region Constructor

        public clsMultiLang(string strResource)
        {
            strLanguageResource = strResource ?? "";
            Phrases = new cPhrases();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the phrases of the given language from the pack. The packs are encoded and are not
        /// read here, so the phrase list stays empty and every phrase reads as its key.
        /// </summary>
        public void subReadPhrases(int intLCID)
        {
            if (!cCommonFunctions.LogAndCheck("subReadPhrases", "bs365.clsMultiLang", "", intLCID.ToString(CultureInfo.InvariantCulture))) return;
            try
            {
                LCID = intLCID;
                Phrases.Clear();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Puts the phrases into a form: the texts of the form, its controls, menu and tool strip
        /// items and list columns are keys, each replaced by its phrase when the pack holds one.
        /// </summary>
        public void SetFormCaptions(Control objForm)
        {
            if (!cCommonFunctions.LogAndCheck("SetFormCaptions", "bs365.clsMultiLang")) return;
            try
            {
                if (objForm == null) return;
                SetControlCaption(objForm);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Translator handed to editors: the phrase of a key (the key when not held).</summary>
        public string LanguageTranslator(string strKey)
        {
            if (!cCommonFunctions.LogAndCheck("LanguageTranslator", "bs365.clsMultiLang")) return strKey;
            return Phrases[strKey].LangPhrase;
        }

        /// <summary>The language code (cLanguage) of the user's Windows language; International when it has none.</summary>
        public int fncGetlocalLanguage()
        {
            if (!cCommonFunctions.LogAndCheck("fncGetlocalLanguage", "bs365.clsMultiLang")) return (int)cLanguage.DBInternational;
            try
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLowerInvariant())
                {
                    case "en": return (int)cLanguage.DBEnglish;
                    case "sv": return (int)cLanguage.DBSwedish;
                    case "de": return (int)cLanguage.DBGerman;
                    case "it": return (int)cLanguage.DBItalian;
                    case "nl": return (int)cLanguage.DBDutch;
                    case "es": return (int)cLanguage.DBSpanish;
                    case "fr": return (int)cLanguage.DBFrench;
                    case "pt": return (int)cLanguage.DBPortugese;
                    case "nb":
                    case "nn":
                    case "no": return (int)cLanguage.DBNorwegian;
                    case "fi": return (int)cLanguage.DBFinish;
                    case "da": return (int)cLanguage.DBDanish;
                    case "cs": return (int)cLanguage.DBCzech;
                    case "hu": return (int)cLanguage.DBHungarian;
                    default: return (int)cLanguage.DBInternational;
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return (int)cLanguage.DBInternational;
            }
        }

        #endregion

        #region Private

        private string Translate(string strText)
        {
            if (string.IsNullOrEmpty(strText) || !Phrases.ContainsKey(strText)) return strText;
            return Phrases[strText].LangPhrase;
        }

        private void SetControlCaption(Control objControl)
        {
            // A browser control has no caption: its Text cannot be set.
            if (!(objControl is WebBrowserBase)) objControl.Text = Translate(objControl.Text);
            ToolStrip objStrip = objControl as ToolStrip;
            if (objStrip != null)
            {
                foreach (ToolStripItem objItem in objStrip.Items) SetToolStripItemCaption(objItem);
            }
            ListView objListView = objControl as ListView;
            if (objListView != null)
            {
                foreach (ColumnHeader objColumn in objListView.Columns) objColumn.Text = Translate(objColumn.Text);
            }
            DataGridView objGrid = objControl as DataGridView;
            if (objGrid != null)
            {
                foreach (DataGridViewColumn objColumn in objGrid.Columns) objColumn.HeaderText = Translate(objColumn.HeaderText);
            }
            if (objControl.ContextMenuStrip != null) SetControlCaption(objControl.ContextMenuStrip);
            foreach (Control objChild in objControl.Controls) SetControlCaption(objChild);
        }

        private void SetToolStripItemCaption(ToolStripItem objItem)
        {
            objItem.Text = Translate(objItem.Text);
            objItem.ToolTipText = Translate(objItem.ToolTipText);
            ToolStripDropDownItem objDropDown = objItem as ToolStripDropDownItem;
            if (objDropDown != null)
            {
                foreach (ToolStripItem objChild in objDropDown.DropDownItems) SetToolStripItemCaption(objChild);
            }
        }

        #endregion
    }

    /// <summary>One phrase of a language pack.</summary>
    public class cPhrase
    {
        #region Properties

        public string Key { get; set; }

        public string LangPhrase { get; set; }

        #endregion
    }

    /// <summary>The phrases of a language pack by key; a key that is not held gives a phrase that reads as the key.</summary>
    public class cPhrases
    {
        #region Members

        private readonly Dictionary<string, cPhrase> dicPhrases = new Dictionary<string, cPhrase>();

        #endregion

        #region Properties

        public cPhrase this[string strKey]
        {
            get
            {
                cPhrase objPhrase;
                if (strKey != null && dicPhrases.TryGetValue(strKey, out objPhrase)) return objPhrase;
                return new cPhrase { Key = strKey, LangPhrase = strKey };
            }
        }

        public int Count
        {
            get { return dicPhrases.Count; }
        }

        #endregion

        #region Methods

        public bool ContainsKey(string strKey)
        {
            return strKey != null && dicPhrases.ContainsKey(strKey);
        }

        public void Add(string strKey, string strPhrase)
        {
            if (strKey == null) return;
            dicPhrases[strKey] = new cPhrase { Key = strKey, LangPhrase = strPhrase };
        }

        public void Clear()
        {
            dicPhrases.Clear();
        }

        #endregion
    }
}
