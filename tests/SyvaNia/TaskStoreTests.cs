/*
 * Exercises the Kanban task store on three back ends (an Access database file, the Outlook Tasks
 * folder and SharePoint lists), then the name and ID look-ups on the board settings. Each test
 * first calls UseBoardSettings to reset the shared static settings. It then builds a task with
 * NewTask, saves it through one store and checks the fields read back. The tests share static
 * state on RENTERAStatic, and the xUnit collection keeps them from running in parallel with each
 * other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using bs365;
using SyvaNia;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace LORDEVO.Tests.SyvaNiaTests
{
    /// <summary>L3: the Kanban task store, and the look-ups the Kanban window rests on.</summary>
    [Collection("Outlook")]
    public class TaskStoreTests
    {
        /// <summary>
        /// Resets the language object and the global settings to a fixed board: two projects, two
        /// phases, two lanes, one responsible with ID 7 and no extra fields. Every test calls this
        /// first because the stores and look-ups read these statics.
        /// </summary>
        static void UseBoardSettings()
        {
            // The language object must be set here; the SharePoint test reads its project and lane
            // names.
            RENTERAStatic.setLangObject();
            RENTERAStatic.objRENTERASettings = new cRENTERASettings();
            cRENTERASettings objSettings = RENTERAStatic.objRENTERASettings;
            objSettings.Projects = new[] { new cProjectProps { ID = 1, Name = "Alpha" }, new cProjectProps { ID = 2, Name = "Beta" } };
            objSettings.Phases = new[] { new cPhaseProps { ID = 1, Name = "To do", Sequence = 1 }, new cPhaseProps { ID = 2, Name = "Doing", Sequence = 2 } };
            objSettings.Lanes = new[] { new cLanePropertiesSP { ID = 1, Name = "Lane A", Sequence = 1 }, new cLanePropertiesSP { ID = 2, Name = "Lane B", Sequence = 2 } };
            objSettings.Responsibles = new[] { new cResponsibleProps { ID = 7, Name = "Ann" } };
            objSettings.ExtraValues = new cExtraFieldPropertiesSP[0];
            objSettings.DefaultValues = new cDefaultValues();
        }

        /// <summary>
        /// Builds a task in project Alpha, phase 2 and lane 2. An ID of 0 asks the store to add a
        /// new task, so the returned TaskId must be positive; the Outlook test passes a nonzero ID
        /// and uses it to find the item again.
        /// </summary>
        static cTaskProperties NewTask(int intTaskId)
        {
            cTaskProperties objTask = new cTaskProperties();
            objTask.TaskId = intTaskId;
            objTask.Task_Name = "Replace toner";
            // Resolves against the Responsibles list set by UseBoardSettings, so that method must
            // run before this one.
            objTask.objResponsible = RENTERAStatic.GetResponsibleObj(7);
            objTask.Project = "Alpha";
            objTask.PhaseId = 2;
            objTask.LaneID = 2;
            objTask.Priority = 2;
            objTask.TaskStatus = 1;
            objTask.Sequence = 1.5;
            objTask.CompletedInpercent = 40;
            objTask.StartDate = DateTime.Today;
            objTask.DueDate = DateTime.Today.AddDays(3);
            // The bold word lets the Access test check that the HTML body survives a save and
            // read.
            objTask.HTMLBody = "<p>Toner <b>black</b></p>";
            objTask.Createdby = "tester";
            objTask.DateCreated = DateTime.Now;
            objTask.ModifiedDate = DateTime.Now;
            return objTask;
        }

        [Fact]
        public void ATaskIsAddedEditedAndDeletedInTheDatabaseStore()
        {
            UseBoardSettings();
            string strFolder = TestPlace.NewFolder();
            // The database file is created inside a fresh folder, under the name the creator class
            // expects.
            string strDb = Path.Combine(strFolder, cCreateRENTERAAccessDatabase.DBName);
            Assert.True(new cCreateRENTERAAccessDatabase(false).CreateDatabase(strDb));
            RENTERAStatic.objOLSettings = new cOutlookSettings();
            // The connection info must point at the new file before Connect is called.
            RENTERAStatic.objOLSettings.objConnectionInfo = new cConnectionInfo { ConnectionType = cConnectionInfo.DBConnectionType.MSAccess, StrConnectionDBPath = cCommonFunctions.GetAccessConnectionString(strDb) };
            cDataLayer objStore = new cDataLayer();
            Assert.True(objStore.Connect());
            Assert.True(objStore.VerifyDataBase());

            cTaskProperties objAdded = objStore.AddEditTask(NewTask(0), strFolder);
            Assert.True(objAdded.TaskId > 0);
            // The result is keyed by task ID and covers tasks changed since a day ago, which
            // includes the one just added.
            cTaskProperties objRead = objStore.GetLatestTasks(DateTime.Now.AddDays(-1), true)[objAdded.TaskId];
            Assert.Equal("Replace toner", objRead.Task_Name);
            Assert.Equal(2, objRead.LaneID);
            Assert.Contains("black", objRead.HTMLBody);

            objRead.Task_Name = "Replace toner and drum";
            objRead.Project = "Beta";
            // Saving a task that already has an ID edits it rather than adding a copy; the Single
            // assertion below confirms only one task exists.
            objStore.AddEditTask(objRead, strFolder);
            Dictionary<int, cTaskProperties> objDicTasks = objStore.GetLatestTasks(DateTime.Now.AddDays(-1), true);
            Assert.Single(objDicTasks);
            Assert.Equal("Beta", objDicTasks[objAdded.TaskId].Project);

            Assert.True(objStore.DeleteTask(objDicTasks[objAdded.TaskId]));
            // A deleted task is still returned by GetLatestTasks, with IsDeleted set, so deletion
            // is soft.
            Assert.True(objStore.GetLatestTasks(DateTime.Now.AddDays(-1), true)[objAdded.TaskId].IsDeleted);

            // With the callers as the board's extra field, a task keeps its caller's name.
            RENTERAStatic.objRENTERASettings.ExtraFieldName = "Callers";
            // The extra field is enabled only after its name is set on the settings.
            objStore.EnableExtraField();
            cTaskProperties objWithCaller = NewTask(0);
            objWithCaller.ExtraValue = "Ann Caller";
            objWithCaller = objStore.AddEditTask(objWithCaller, strFolder);
            Assert.Equal("Ann Caller", objStore.GetLatestTasks(DateTime.Now.AddDays(-1), true)[objWithCaller.TaskId].ExtraValue);
        }

        /// <summary>
        /// Needs a working Outlook profile, because the task is written to the real default Tasks
        /// folder.
        /// </summary>
        [Fact]
        public void ATaskIsWrittenToAnOutlookTaskItemAndReadBack()
        {
            UseBoardSettings();
            RENTERAStatic.IsSingleUser = false;
            cCommonFunctions.OutlookApp = new Outlook.Application();
            Outlook.MAPIFolder objFolder = cCommonFunctions.OutlookApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderTasks);
            cKanBanOutlook objKanban = new cKanBanOutlook();
            // Random.Next excludes its upper bound, so IDs fall in 1000 to 99999 and repeated runs
            // are unlikely to reuse one.
            int intTaskId = new Random().Next(1000, 100000);

            // Adding returns a non-empty string when the item is created.
            Assert.False(string.IsNullOrEmpty(objKanban.AddNewTaskinOutlook(objFolder, NewTask(intTaskId))));
            cTaskProperties objBack = objKanban.GetTaskPropertyFromOutlookTaskItem(objKanban.GetTaskItemFromID(intTaskId, objFolder), false);
            Assert.Equal("Replace toner", objBack.Task_Name);
            Assert.Equal("Alpha", objBack.Project);
            Assert.Equal(40, objBack.CompletedInpercent);
            Assert.Equal(7, objBack.objResponsible.ID);

            objKanban.DeleteTask(intTaskId, objFolder);
            // Once the task is deleted, looking it up by ID returns null.
            Assert.Null(objKanban.GetTaskItemFromID(intTaskId, objFolder));
        }

        [Fact]
        public void ATaskIsAddedAndReadBackOnSharePointLists()
        {
            // The lists' settings as the Kanban settings keep them after the lists are made.
            Environment.SetEnvironmentVariable("SHAREPOINT_STUB_ROOT", TestPlace.NewFolder());
            UseBoardSettings();
            RENTERAStatic.objOLSettings = new cOutlookSettings();
            RENTERAStatic.objOLSettings.objConnectionInfo = new cConnectionInfo { ConnectionType = cConnectionInfo.DBConnectionType.SharePoint, StrConnectionDBPath = "http://localhost/sites/kanban" };
            cRENTERASettings objSettings = RENTERAStatic.objRENTERASettings;
            // Before the lists exist, each internal name is just the display name; both are
            // replaced below with the internal names read from the created list.
            objSettings.ProjectPros = new RENTERAFieldPros { Name = RENTERAStatic.objLang.LNGPROJECT, InternalName = RENTERAStatic.objLang.LNGPROJECT };
            objSettings.LanePros = new RENTERAFieldPros { Name = RENTERAStatic.objLang.LNGLANE, InternalName = RENTERAStatic.objLang.LNGLANE };
            cDataLayer objStore = new cDataLayer(null);
            RENTERAStatic.ObjDataLayer = objStore;
            Assert.True(objStore.Connect());
            bool blnNew;
            // The flag saying whether the list was new is not checked.
            Assert.True(objStore.CreateSPList(true, out blnNew, false));
            cOutlookSettings objOLSettings = RENTERAStatic.objOLSettings;
            // These dictionaries map display names to the lists' internal field names and choice
            // values; the project and lane lines below index them by the language's display names.
            objOLSettings.objDicInternalTaskName = objStore.FillTaskFiledsInterNameDictionaries();
            objOLSettings.objDicInternalRegistrationName = objStore.FillSettingsFiledsInterNameDictionaries();
            objOLSettings.objDicPriorityChoices = objStore.GetSPPriorityFieldChoices();
            objOLSettings.objDicStatusChoices = objStore.GetSPStatusFieldChoices();
            objSettings.ProjectPros = new RENTERAFieldPros { Name = RENTERAStatic.objLang.LNGPROJECT, InternalName = objOLSettings.objDicInternalTaskName[RENTERAStatic.objLang.LNGPROJECT] };
            objSettings.LanePros = new RENTERAFieldPros { Name = RENTERAStatic.objLang.LNGLANE, InternalName = objOLSettings.objDicInternalTaskName[RENTERAStatic.objLang.LNGLANE] };
            RENTERAStatic.LoadDefaultStatus();

            cTaskProperties objTask = NewTask(0);
            // Uses the first phase's ID, which is 1 with the board settings above.
            objTask.PhaseId = objSettings.Phases[0].ID;
            cTaskProperties objAdded = objStore.AddEditTask(objTask, "");
            Assert.True(objAdded.TaskId > 0);

            // A second, newly connected data layer reads the task back, so the read goes through a
            // new connection rather than the instance that wrote it.
            cDataLayer objNextStart = new cDataLayer(null);
            Assert.True(objNextStart.Connect());
            // DateTime.MinValue as the start takes every task regardless of when it changed.
            cTaskProperties objRead = objNextStart.GetLatestTasks(DateTime.MinValue, true)[objAdded.TaskId];
            Assert.Equal("Replace toner", objRead.Task_Name);
            Assert.Equal("Alpha", objRead.Project);
            Assert.Equal(40, objRead.CompletedInpercent);
        }

        [Fact]
        public void LanesPhasesAndProjectsAreFoundByNameAndId()
        {
            UseBoardSettings();
            // "lane b" finds "Lane B" with ID 2, so the lane-name look-up ignores case.
            Assert.Equal(2, RENTERAStatic.GetLaneID("lane b"));
            Assert.Equal("Lane A", RENTERAStatic.GetLaneNameByID(1));
            Assert.Equal(2, RENTERAStatic.GetPhaseByName("Doing").ID);
            // No phase is tied to status 9, so the look-up yields 0.
            Assert.Equal(0, RENTERAStatic.GetPhaseIDByStatus(9));
            Assert.Equal(2, RENTERAStatic.GetProjectIDByName("Beta"));
            // The index page resolves to a path ending in KanbanBoard.html.
            Assert.EndsWith("KanbanBoard.html", RENTERAStatic.getRENTERAWebPagesPath(RENTERAStatic.enRENTERAPageName.index));
        }
    }
}
