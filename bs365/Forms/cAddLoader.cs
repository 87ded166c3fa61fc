/*
 * Lays a white, bordered panel with a bold title and a message over the middle of a form, sets the
 * wait cursor, and later removes it. ShowLoader builds the panel when there is none, fills the
 * labels and centres the panel through PlaceLoaderPanel. It then paints the panel and pumps
 * pending messages, so the panel appears before the caller's job takes over the same thread.
 * HideLoader restores the default cursor, removes the panel from the form and disposes it, so the
 * next ShowLoader builds a fresh one. The form and the font size are fixed when the object is
 * constructed.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace bs365
{
    /// <summary>
    /// Lays a wait panel (title and message) over a form while a job runs on the form's thread,
    /// and takes it away again.
    /// </summary>
    public class cAddLoader
    {
        #region Declarations

        /// <summary>
        /// Form that hosts the panel; its font family is reused for both labels.
        /// </summary>
        private Form objParentForm;
        /// <summary>
        /// Point size of both labels; PlaceLoaderPanel also derives the panel height from it.
        /// </summary>
        private float fltFontSize;
        private Panel pnlLoader;
        private Label lblTitle;
        private Label lblMessage;

        #endregion

        #region Constructor

        public cAddLoader(Form objForm, float fltMessageFontSize)
        {
            if (!cCommonFunctions.LogAndCheck("cAddLoader", "bs365.cAddLoader", "", "")) return;

            try
            {
                objParentForm = objForm;
                // Zero or a negative size falls back to 8 points, which gives a panel height of 8
                // * 12 + 40 = 136 pixels.
                fltFontSize = fltMessageFontSize > 0 ? fltMessageFontSize : 8F;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion

        #region Public

        /// <summary>Shows the wait panel in the middle of the form, above all its controls.</summary>
        public void ShowLoader(string strMessage, string strTitle)
        {
            if (!cCommonFunctions.LogAndCheck("ShowLoader", "bs365.cAddLoader", "", "")) return;

            try
            {
                // With no form, or a disposed one, nothing is shown and no panel is built.
                if (objParentForm == null || objParentForm.IsDisposed) return;
                // The panel is null before the first call and after HideLoader, so a fresh one is
                // built in those cases.
                if (pnlLoader == null || pnlLoader.IsDisposed)
                {
                    CreateLoaderPanel();
                }
                lblTitle.Text = strTitle ?? "";
                // "<BR>" markers become line breaks; Replace is case-sensitive, so "<br>" stays as
                // literal text.
                lblMessage.Text = (strMessage ?? "").Replace("<BR>", Environment.NewLine);
                PlaceLoaderPanel();
                pnlLoader.Visible = true;
                // BringToFront raises the panel above the form's other controls in the z-order, so
                // they cannot cover it.
                pnlLoader.BringToFront();
                objParentForm.Cursor = Cursors.WaitCursor;
                // Refresh paints the panel at once, and DoEvents handles the pending paint
                // messages, so the panel is visible before the caller's work blocks the thread.
                pnlLoader.Refresh();
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>Takes the wait panel away.</summary>
        public void HideLoader()
        {
            if (!cCommonFunctions.LogAndCheck("HideLoader", "bs365.cAddLoader", "", "")) return;

            try
            {
                // The cursor is reset and the panel detached only while the form is still alive;
                // the panel is disposed in every case.
                if (objParentForm != null && !objParentForm.IsDisposed)
                {
                    objParentForm.Cursor = Cursors.Default;
                    if (pnlLoader != null)
                    {
                        objParentForm.Controls.Remove(pnlLoader);
                    }
                }
                if (pnlLoader != null)
                {
                    pnlLoader.Dispose();
                    // Clearing the reference makes the next ShowLoader build a new panel rather
                    // than touch a disposed one.
                    pnlLoader = null;
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion

        #region Private

        private void CreateLoaderPanel()
        {
            if (!cCommonFunctions.LogAndCheck("CreateLoaderPanel", "bs365.cAddLoader", "", "")) return;

            try
            {
                pnlLoader = new Panel();
                pnlLoader.BorderStyle = BorderStyle.FixedSingle;
                pnlLoader.BackColor = Color.White;
                pnlLoader.Padding = new Padding(8);

                lblMessage = new Label();
                lblMessage.Dock = DockStyle.Fill;
                lblMessage.TextAlign = ContentAlignment.MiddleCenter;
                lblMessage.Font = new Font(objParentForm.Font.FontFamily, fltFontSize, FontStyle.Regular);

                lblTitle = new Label();
                lblTitle.Dock = DockStyle.Top;
                lblTitle.Height = 24;
                lblTitle.TextAlign = ContentAlignment.MiddleCenter;
                lblTitle.Font = new Font(objParentForm.Font.FontFamily, fltFontSize, FontStyle.Bold);

                pnlLoader.Controls.Add(lblMessage);
                // The title is added after the Fill message, so docking places it first: it takes
                // the top 24 pixels and the message fills what is left.
                pnlLoader.Controls.Add(lblTitle);
                objParentForm.Controls.Add(pnlLoader);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void PlaceLoaderPanel()
        {
            if (!cCommonFunctions.LogAndCheck("PlaceLoaderPanel", "bs365.cAddLoader", "", "")) return;

            try
            {
                Size objClient = objParentForm.ClientSize;
                // Width is half the client width, at least 260 but at most the client width less
                // 20 (never below 100): client 800 gives min(400, 780) = 400; client 300 gives
                // min(260, 280) = 260; client 100 gives min(260, 100) = 100.
                int intWidth = Math.Min(Math.Max(objClient.Width / 2, 260), Math.Max(objClient.Width - 20, 100));
                // Height grows with the font size, for example 10 points gives 10 * 12 + 40 = 160
                // pixels.
                int intHeight = (int)(fltFontSize * 12) + 40;
                pnlLoader.Size = new Size(intWidth, intHeight);
                // Centred in the client area and clamped at 0, so a panel larger than the form
                // sticks to the top-left corner; client 800x600 with a 400x136 panel gives (200,
                // 232).
                pnlLoader.Location = new Point(Math.Max((objClient.Width - intWidth) / 2, 0), Math.Max((objClient.Height - intHeight) / 2, 0));
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion
    }
}
