/*
 * Shows HTML views in an embedded WebBrowser window and reacts to change notifications from the
 * add-in module. CommandfromAddin routes each change type to task edits, page reloads,
 * licence-state changes or filter updates, and most branches navigate webKanban back to the index
 * page. The window size is read from the registry on load and written back on close, and an empty
 * pair of values means maximized. Closing also stops the folder monitor, stores the last URL for
 * the folder's EntryID and releases the folder COM object. The public methods return simple
 * strings, such as the current user, a localized label and an application-info JSON object.
 */
namespace SelteRex.Forms
{
  using System;
  using System.Windows.Forms;
  using System.Drawing;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Runtime.InteropServices;
  using System.Security.Permissions;
  using System.Linq;

  using LORDEVOCommonCodes;
  using bs365;
  
  using Microsoft.Office.Interop.Outlook;
  using AddinExpress.MSO;
  using AddinExpress.OL;
  using AddinExpress.OL.SilentFolder;

  using SyvaNia;

  //HTML View Page as RENTERA enhancement
  public partial class frmHTMLViews : Form
  {
    #region Form Related Functions
    /// <summary>
    /// The change type picks one branch. The call returns early when LogAndCheck reports false, and
    /// any exception goes to cErrorHandling without being rethrown.
    /// </summary>
    private void CommandfromAddin(AddinModule.ChangeType objChnage, string command)
    {
      if (!cCommonFunctions.LogAndCheck("CommandfromAddin", "KanbanTaskManager.frmHTMLView", "", "command =" + command + System.Environment.NewLine + "ChangeType = " + objChnage.ToString())) return;

      try
      {
        if (objChnage == AddinModule.ChangeType.TaskAddEditDeleteChanges)
        {
          NewEditDeleteTasks(command);
        }
        else if (objChnage == AddinModule.ChangeType.LoaderShow)
        {
        }
        else if (objChnage == AddinModule.ChangeType.RefreshHtmlPage)
        {
          // The loader is shown only while a sync is running, before the page reload below.
          if (objAddin.SyncInProgress)
          {
            LoaderShow();
          }
          // A disposed browser cannot navigate, so it is rebuilt before use.
          if (webKanban.IsDisposed)
          {
            InitialiseWebRENTERA();
          }
          webKanban.Visible = true;

          // Pumps the message loop until the browser is idle, so Navigate is not issued while an
          // earlier load is still running.
          while (webKanban.IsBusy)
          {
            System.Windows.Forms.Application.DoEvents();
          }
          webKanban.Navigate(RENTERAStatic.getRENTERAWebPagesPath(RENTERAStatic.enRENTERAPageName.index));

        }
        else if (objChnage == AddinModule.ChangeType.ExpireLicense)
        {
          // Expiry and activation both set the flag and then reload the index page, so the page
          // reads the new state when it loads.
          IsExpired = true;
          webKanban.Navigate(RENTERAStatic.getRENTERAWebPagesPath(RENTERAStatic.enRENTERAPageName.index));

        }
        else if (objChnage == AddinModule.ChangeType.LicenseActivate)
        {
          IsExpired = false;
          webKanban.Navigate(RENTERAStatic.getRENTERAWebPagesPath(RENTERAStatic.enRENTERAPageName.index));
        }
        else if (objChnage == AddinModule.ChangeType.SetDropdownFilter)
        {
          // NewTaskFromHTMLPage skips exactly one filter reset. When it is set, this notification
          // only clears it, and the next one applies SetDDFilter again.
          if (!NewTaskFromHTMLPage)
          {
            SetDDFilter();
          }
          else
          {
            NewTaskFromHTMLPage = false;
          }
        }

      }
      catch (System.Exception ex)
      {
        cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
      }
    }

    private void SetFormSizeOnLoad()
    {
      try
      {
        bool defaultLocation = false;
        String height = cCommonVariables.GetValuesFromReg("HTMLView_Height");
        String width = cCommonVariables.GetValuesFromReg("HTMLView_Width");

        // A missing width or height, which closing writes when the form was maximized, selects the
        // maximized default.
        if (string.IsNullOrEmpty(height) || string.IsNullOrEmpty(width))
        {
          defaultLocation = true;
        }
        else
        {
          // A non-numeric stored value makes Convert.ToInt32 throw, and the form falls back to
          // maximized.
          try
          {
            this.Height = Convert.ToInt32(height);
            this.Width = Convert.ToInt32(width);
          }
          catch
          {
            defaultLocation = true;
          }
        }
        if (defaultLocation)
        {
          this.WindowState = FormWindowState.Maximized;
        }
        // New logic to place
        this.Location = new Point(0, 0);
        // Any failure in the method is swallowed, and the designer size is kept.
        this.StartPosition = FormStartPosition.CenterScreen;
      }
      catch
      {
      }

    }



    /// <summary>
    /// Every completed document in the hidden ticket browser triggers loading of settings and
    /// tasks.
    /// </summary>
    private void webTicketForm_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
    {
      LoadSettingsandTasks();

    }

    private void frmHTMLViews_FormClosing(object sender, FormClosingEventArgs e)
    {
      try
      {
        if (objRootMonitor != null)
        {
          // The monitor is stopped and its reference cleared before the folder is released.
          objRootMonitor.StopMonitoring();
          objRootMonitor = null;
        }
        if (LORDEVOFolder != null)
        {
          // The key includes the folder EntryID, so each folder keeps its own last view. This line
          // must run before ReleaseComObject because EntryID is read from the COM object.
          cCommonVariables.SetValuesToReg("LastHTMLViewURL" + LORDEVOFolder.EntryID, webKanban.Url.ToString());
          Marshal.ReleaseComObject(LORDEVOFolder);
          LORDEVOFolder = null;
        }
        // Empty strings are stored for a maximized window so that SetFormSizeOnLoad maximizes it
        // again on the next open.
        if (this.WindowState == FormWindowState.Maximized)
        {
          //Form Status is Maximise
          cCommonVariables.SetValuesToReg("HTMLView_Height", "");
          cCommonVariables.SetValuesToReg("HTMLView_Width", "");
        }
        else
        {
          cCommonVariables.SetValuesToReg("HTMLView_Height", this.Height);
          cCommonVariables.SetValuesToReg("HTMLView_Width", this.Width);
        }

      }
      catch (System.Exception)
      {
      }

    }
    /// <summary>
    /// Shows the browser, hides the loader, and then sets the caption from the current URL.
    /// </summary>
    public void ShowWEBBrowser()
    {
      if (!cCommonFunctions.LogAndCheck("ShowWEBBrowser", "KanbanTaskManager.frmHTMLView", "", "")) return;

      try
      {
        webKanban.Visible = true;
        objLoader.HideLoader();
        SetFormCaptiobyURL();

      }
      catch (System.Exception ex)
      {
        cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
      }

    }
    private void SetFormCaptiobyURL()
    {
      if (!cCommonFunctions.LogAndCheck("SetFormCaptiobyURL", "KanbanTaskManager.frmHTMLView", "", "")) return;

      try
      {
        SetFormCaptiobyURL(webKanban.Url.ToString());
      }
      catch (System.Exception ex)
      {
        cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
      }
    }
    /// <summary>
    /// Matching is a case-insensitive substring test. For example, ".../kProjectView.html?x=1" gets
    /// the project caption, and a URL matching none of the three page names gets the generic HTML
    /// views caption.
    /// </summary>
    private void SetFormCaptiobyURL(String URL)
    {
      if (!cCommonFunctions.LogAndCheck("SetFormCaptiobyURL", "KanbanTaskManager.frmHTMLView", "", "")) return;

      try
      {
        if (URL.ToLower().Contains("KanbanTaskManager.html".ToLower()))
        {
          this.Text = "Folder HelpDesk Kanban " + LORDEVOCommonCodes.cCommonVariables.objLang.LNGVIEW;
        }
        else if (URL.ToLower().Contains("kProjectView.html".ToLower()))
        {
          this.Text = "Folder HelpDesk " + LORDEVOCommonCodes.cCommonVariables.objLang.LNGPIE + " " + LORDEVOCommonCodes.cCommonVariables.objLang.LNGVIEW;
        }
        else if (URL.ToLower().Contains("kTimelineView.html".ToLower()))
        {
          this.Text = "Folder HelpDesk " + LORDEVOCommonCodes.cCommonVariables.objLang.LNGMONTH + " " + LORDEVOCommonCodes.cCommonVariables.objLang.LNGVIEW;
        }
        else
        {
          this.Text = "Folder HelpDesk HTML " + LORDEVOCommonCodes.cCommonVariables.objLang.LNGVIEWS;
        }
      }
      catch (System.Exception ex)
      {
        cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
      }

    }

    /// <summary>
    /// Returns the localized text held in LNGINCIDENTS.
    /// </summary>
    public string getLNGPROBLEM()
    {
      return LORDEVOCommonCodes.cCommonVariables.objLang.LNGINCIDENTS;
    }
    public string GetCurrentUser()
    {
      return bs365.cCommonFunctions.CurrentUser;
    }
    #endregion
    /// <summary>
    /// Returns "" when LogAndCheck fails and "[]" if serialization throws. Otherwise it returns a
    /// JSON object with Version, Name and ShortName.
    /// </summary>
    public string GetApplicationInfoJSON()
    {
      if (!cCommonFunctions.LogAndCheck("getApplicationInfoJSON", "KanbanTaskManager.frmHtml", "", "")) return ""; else
      {
        try
        {
          String str = "";
          ApplicationInfo objApplicationInfo = new ApplicationInfo();
          objApplicationInfo.Version = "14.0.10";
          objApplicationInfo.Name = "Folder HelpDesk";
          objApplicationInfo.ShortName = "LORDEVO";
          System.Web.Script.Serialization.JavaScriptSerializer Sr = new System.Web.Script.Serialization.JavaScriptSerializer();

          str = Sr.Serialize(objApplicationInfo);
          return str;
        }
        catch
        {
          return "[]";
        }
      }
    }

    /// <summary>
    /// Disposes the designer component container, which owns both timers, before base disposal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// webKanban fills the form and starts hidden until ShowWEBBrowser or a refresh shows it.
    /// webTicketForm stays small and hidden, and only its DocumentCompleted event is wired.
    /// timDelay ticks once a second.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmHTMLViews));
      this.timDelay = new System.Windows.Forms.Timer(this.components);
      this.timStartup = new System.Windows.Forms.Timer(this.components);
      this.webKanban = new System.Windows.Forms.WebBrowser();
      this.webTicketForm = new System.Windows.Forms.WebBrowser();
      this.SuspendLayout();
      // 
      // timDelay
      // 
      this.timDelay.Interval = 1000;
      this.timDelay.Tick += new System.EventHandler(this.timDelay_Tick);
      // 
      // timStartup
      // 
      this.timStartup.Tick += new System.EventHandler(this.timStartup_Tick);
      // 
      // webKanban
      // 
      this.webKanban.Dock = System.Windows.Forms.DockStyle.Fill;
      this.webKanban.IsWebBrowserContextMenuEnabled = false;
      this.webKanban.Location = new System.Drawing.Point(0, 0);
      this.webKanban.MinimumSize = new System.Drawing.Size(20, 20);
      this.webKanban.Name = "webKanban";
      this.webKanban.Size = new System.Drawing.Size(1008, 741);
      this.webKanban.TabIndex = 2;
      this.webKanban.Visible = false;
      this.webKanban.WebBrowserShortcutsEnabled = false;
      // 
      // webTicketForm
      // 
      this.webTicketForm.IsWebBrowserContextMenuEnabled = false;
      this.webTicketForm.Location = new System.Drawing.Point(266, 216);
      this.webTicketForm.MinimumSize = new System.Drawing.Size(20, 20);
      this.webTicketForm.Name = "webTicketForm";
      this.webTicketForm.Size = new System.Drawing.Size(62, 75);
      this.webTicketForm.TabIndex = 3;
      this.webTicketForm.Visible = false;
      this.webTicketForm.WebBrowserShortcutsEnabled = false;
      this.webTicketForm.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webTicketForm_DocumentCompleted);
      // 
      // frmHTMLViews
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1008, 741);
      this.Controls.Add(this.webTicketForm);
      this.Controls.Add(this.webKanban);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "frmHTMLViews";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmHTMLViews_FormClosing);
      this.Load += new System.EventHandler(this.frmHTMLViews_Load);
      this.ResumeLayout(false);
    }

  }

}
