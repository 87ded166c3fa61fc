using System;
using System.Windows.Forms;

namespace WYSIWYGEditor
{
    /// <summary>
    /// The editing surface of WYSIWYGEditor: a multi-line text box holding the page's HTML as text
    /// (no page is rendered). IsScrollBarShown switches its scroll bars.
    /// </summary>
    public class IEEditor : TextBox
    {
        #region Members

        private bool blnScrollBarShown = false;

        #endregion

        #region Constructor

        public IEEditor()
        {
            this.Multiline = true;
            this.AcceptsReturn = true;
            this.AcceptsTab = true;
            this.WordWrap = true;
            this.MaxLength = 0;
            this.ScrollBars = ScrollBars.None;
        }

        #endregion

        #region Properties

        /// <summary>
        /// True shows the scroll bars: the vertical one only, as the text wraps at the edge.
        /// </summary>
        public bool IsScrollBarShown
        {
            get { return blnScrollBarShown; }
            set
            {
                blnScrollBarShown = value;
                this.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None;
            }
        }

        #endregion
    }
}
