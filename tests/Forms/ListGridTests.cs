using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using bs365;
using LORDEVO.Tests.Common;
using LORDEVOCommonCodes;
using LORDEVOSettings;
using Xunit;

namespace LORDEVO.Tests.Forms
{
    /// <summary>T1: a list tab's grid (clsAddGridToForm) as the settings program uses it.</summary>
    [Collection("Outlook")]
    public class ListGridTests
    {
        static object Run(frmSettings frmForm, string strMethod)
        {
            return typeof(frmSettings).GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frmForm, null);
        }

        [Fact]
        public void AddedChangedAndDeletedRowsAreSavedAndAnEmptyNewRowIsNot()
        {
            HelpDeskPlace.NewHelpDesk();
            cDataLayer objData = cCommonVariables.objDataLayer;
            objData.AddEditProblemType(new cProblemType { ProblemDescription = "Printer", ProblemCategory = "Hardware", DefaultMinutes = 15 });
            objData.AddEditProblemType(new cProblemType { ProblemDescription = "Network", ProblemCategory = "Hardware", DefaultMinutes = 30 });
            cCommonVariables.objCommonSettings.GetSettings(false, false, true);
            int intStored = cCommonVariables.objCommonSettings.objProblemTypes.DicList.Count;

            // The problem-type tab as the settings program fills it.
            frmSettings frmForm = new frmSettings("");
            Run(frmForm, "AddIncident");
            clsAddGridToForm objGridClass = (clsAddGridToForm)typeof(frmSettings).GetField("objIncidentGridClass", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(frmForm);
            DataGridView objGrid = objGridClass.objGrid;
            List<DataGridViewRow> lstRows = objGrid.Rows.Cast<DataGridViewRow>().Where(objRow => !objRow.IsNewRow).ToList();
            Assert.Equal(intStored, lstRows.Count);

            lstRows.First(objRow => (string)objRow.Cells["ProblemDescription"].Value == "Printer").Cells["ProblemCategory"].Value = "Devices";
            objGrid.ClearSelection();
            lstRows.First(objRow => (string)objRow.Cells["ProblemDescription"].Value == "Network").Selected = true;
            objGrid.ContextMenuStrip.Items[3].PerformClick();
            DataGridViewRow objNew = objGrid.Rows[objGrid.Rows.Add()];
            objNew.Cells["ProblemDescription"].Value = "Phone";
            objNew.Cells["ProblemCategory"].Value = "Telephony";
            objGrid.Rows.Add();
            objGrid.Rows[objGrid.Rows.Add()].Cells["DefaultMinutes"].Value = "0";
            // Typed into the grid's empty last row and committed: a name stored already but for its
            // case, then letters as minutes; both are put back.
            foreach (string[] arrTyped in new[] { new[] { "ProblemDescription", "printer" }, new[] { "DefaultMinutes", "abc" } })
            {
                objGrid.CurrentCell = objGrid.Rows[objGrid.NewRowIndex].Cells[arrTyped[0]];
                objGrid.BeginEdit(true);
                objGrid.EditingControl.Text = arrTyped[1];
                objGrid.EndEdit();
            }

            // The changes handed back: edit, delete, the new row; the untouched empty rows are left out,
            // the row with only minutes in it comes back and is refused by the settings program.
            JavaScriptSerializer objSerializer = new JavaScriptSerializer();
            List<Dictionary<string, object>> lstChanges = objSerializer.Deserialize<object[]>(objGridClass.GetChangedDataJSON()).Cast<Dictionary<string, object>>().ToList();
            Assert.Equal(new[] { "Delete", "Edit", "New", "New" }, lstChanges.Select(objChange => (string)objChange["ChangeType"]).OrderBy(strType => strType));
            Assert.Equal("Network", lstChanges.Single(objChange => (string)objChange["ChangeType"] == "Delete")["OriginalValue"]);
            Assert.Equal("Printer", lstChanges.Single(objChange => (string)objChange["ChangeType"] == "Edit")["OriginalValue"]);

            // OK starts the save with a fresh record of renamed entries, then saves each tab.
            typeof(frmSettings).GetField("objChangedDic", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(frmForm, new cChangedSettingDictionaries());
            Run(frmForm, "SaveIncident");
            cProblemTypes objRead = new cProblemTypes();
            objRead.FromDatabase();
            Assert.Equal(intStored, objRead.DicList.Count);
            Assert.Equal("Devices", objRead.DicList["Printer"].ProblemCategory);
            Assert.Equal("Telephony", objRead.DicList["Phone"].ProblemCategory);
            Assert.False(objRead.DicList.ContainsKey("Network"));
            Assert.DoesNotContain(objRead.DicList.Values, objType => string.IsNullOrEmpty(objType.ProblemDescription.Trim()));
        }
    }
}
