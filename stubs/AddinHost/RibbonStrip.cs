// Stand-in for Outlook hosting an add-in through Add-in Express, not the real thing:
// the ribbon of one window (the main window or an item window). It shows the add-in's visible
// ribbon groups, buttons, drop-downs and menus for that window as plain controls; a click raises
// the control's OnClick, a choice in a drop-down its OnAction. It redraws when the add-in changes
// a ribbon control.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using AddinExpress.MSO;

namespace OutlookHost
{
    internal class RibbonStrip : FlowLayoutPanel
    {
        #region Fields
        private readonly ADXAddinModule objModule;
        private readonly ADXRibbons enmRibbon;
        private readonly object objWindow;
        private readonly ToolTip objToolTip = new ToolTip();
        private bool blnRebuildPending;

        /// <summary>The built-in tabs the window shows now (the main window's tabs follow the folder kind); null: every tab.</summary>
        internal Func<ICollection<string>> fnBuiltInTabs;
        #endregion

        /// <summary>The ribbon enmRibbon of the window objWindow (Explorer or Inspector of the Outlook stand-in).</summary>
        internal RibbonStrip(ADXAddinModule objModule, ADXRibbons enmRibbon, object objWindow)
        {
            this.objModule = objModule;
            this.enmRibbon = enmRibbon;
            this.objWindow = objWindow;
            Dock = DockStyle.Top;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            WrapContents = true;
            Padding = new Padding(2);
            ADXRibbonControl.Invalidated += Ribbon_Invalidated;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ADXRibbonControl.Invalidated -= Ribbon_Invalidated;
                objToolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Ribbon_Invalidated(object sender, EventArgs e)
        {
            if (blnRebuildPending || !IsHandleCreated || IsDisposed) return;
            blnRebuildPending = true;
            BeginInvoke((MethodInvoker)Rebuild);
        }

        #region Drawing
        /// <summary>Draws the visible groups of the window's tabs anew.</summary>
        internal void Rebuild()
        {
            blnRebuildPending = false;
            if (IsDisposed) return;
            SuspendLayout();
            List<Control> lstOld = Controls.Cast<Control>().ToList();
            Controls.Clear();
            foreach (Control ctl in lstOld) ctl.Dispose();
            if (objModule != null)
            {
                ICollection<string> colTabs = fnBuiltInTabs == null ? null : fnBuiltInTabs();
                foreach (ADXRibbonTab objTab in objModule.Components<ADXRibbonTab>())
                {
                    if (!objTab.Visible || (objTab.Ribbons & enmRibbon) == 0) continue;
                    if (colTabs != null && !string.IsNullOrEmpty(objTab.IdMso) && !colTabs.Contains(objTab.IdMso)) continue;
                    foreach (ADXRibbonGroup objGroup in objTab.Controls.OfType<ADXRibbonGroup>())
                    {
                        if (objGroup.Visible) AddGroup(objGroup);
                    }
                }
            }
            ResumeLayout(true);
        }

        private void AddGroup(ADXRibbonGroup objGroup)
        {
            FlowLayoutPanel pnlControls = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Location = new Point(4, 16) };
            foreach (ADXRibbonControl objControl in objGroup.Controls)
            {
                Control ctl = ControlFor(objControl);
                if (ctl != null) pnlControls.Controls.Add(ctl);
            }
            if (pnlControls.Controls.Count == 0) { pnlControls.Dispose(); return; }
            Size szControls = pnlControls.GetPreferredSize(Size.Empty);
            pnlControls.Size = szControls;
            GroupBox grpGroup = new GroupBox { Text = objGroup.Caption, Size = new Size(Math.Max(szControls.Width + 8, TextRenderer.MeasureText(objGroup.Caption ?? "", Font).Width + 16), szControls.Height + 22) };
            grpGroup.Controls.Add(pnlControls);
            Controls.Add(grpGroup);
        }

        private Control ControlFor(ADXRibbonControl objControl)
        {
            if (!objControl.Visible) return null;
            ADXRibbonButton objButton = objControl as ADXRibbonButton;
            if (objButton != null)
            {
                Button btn = NewButton(Text(objButton), objButton.ScreenTip);
                if (objButton.Size == ADXRibbonXControlSize.Large) btn.MinimumSize = new Size(0, 40);
                btn.Click += delegate { objButton.Click(objWindow); };
                return btn;
            }
            ADXRibbonDropDown objDropDown = objControl as ADXRibbonDropDown;
            if (objDropDown != null)
            {
                ComboBox cmb = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160, Margin = new Padding(3, 8, 3, 3) };
                foreach (ADXRibbonItem objItem in objDropDown.Items) cmb.Items.Add(Text(objItem));
                if (objDropDown.SelectedItemIndex >= 0 && objDropDown.SelectedItemIndex < cmb.Items.Count) cmb.SelectedIndex = objDropDown.SelectedItemIndex;
                cmb.SelectionChangeCommitted += delegate { objDropDown.Select(cmb.SelectedIndex, objWindow); };
                return cmb;
            }
            ADXRibbonMenu objMenu = objControl as ADXRibbonMenu;
            if (objMenu != null)
            {
                ContextMenuStrip mnu = new ContextMenuStrip();
                foreach (ADXRibbonButton objEntry in objMenu.Controls.OfType<ADXRibbonButton>().Where(b => b.Visible))
                {
                    ADXRibbonButton objTarget = objEntry;
                    ToolStripItem mi = mnu.Items.Add(Text(objEntry));
                    mi.ToolTipText = objEntry.ScreenTip;
                    mi.Click += delegate { objTarget.Click(objWindow); };
                }
                Button btn = NewButton(Text(objMenu) + " \u25BE", "");
                btn.Disposed += delegate { mnu.Dispose(); };
                btn.Click += delegate { mnu.Show(btn, 0, btn.Height); };
                return btn;
            }
            return null;
        }

        private Button NewButton(string strText, string strTip)
        {
            Button btn = new Button { Text = strText, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Height = 28 };
            if (!string.IsNullOrEmpty(strTip)) objToolTip.SetToolTip(btn, strTip);
            return btn;
        }

        /// <summary>The caption, or the id when the add-in gave none.</summary>
        private static string Text(ADXRibbonControl objControl)
        {
            return string.IsNullOrEmpty(objControl.Caption) ? objControl.Id : objControl.Caption;
        }
        #endregion
    }
}
