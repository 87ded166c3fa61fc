// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), not the real thing:
// the enumerations the code uses, with the numeric values of the real type library.
namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// Only some members of the real enumerations are here; Outlook's OlItemType and OlObjectClass,
    /// for one, have more. A value cast from another number prints as that number, not as a name.
    /// </summary>
    public enum OlDefaultFolders
    {
        olFolderDeletedItems = 3, olFolderOutbox = 4, olFolderSentMail = 5, olFolderInbox = 6,
        olFolderCalendar = 9, olFolderContacts = 10, olFolderJournal = 11, olFolderNotes = 12,
        olFolderTasks = 13, olFolderDrafts = 16, olPublicFoldersAllPublicFolders = 18,
        olFolderConflicts = 19, olFolderSyncIssues = 20, olFolderLocalFailures = 21,
        olFolderServerFailures = 22, olFolderJunk = 23, olFolderRssFeeds = 25, olFolderToDo = 28,
        olFolderManagedEmail = 29, olFolderSuggestedContacts = 30
    }

    public enum OlItemType
    {
        olMailItem = 0, olAppointmentItem = 1, olContactItem = 2, olTaskItem = 3, olJournalItem = 4,
        olNoteItem = 5, olPostItem = 6, olDistributionListItem = 7
    }

    public enum OlUserPropertyType
    {
        olOutlookInternal = 0, olText = 1, olNumber = 3, olDateTime = 5, olYesNo = 6, olDuration = 7,
        olKeywords = 11, olPercent = 12, olCurrency = 14, olFormula = 18, olCombination = 19,
        olInteger = 20, olEnumeration = 21
    }

    public enum OlImportance { olImportanceLow = 0, olImportanceNormal = 1, olImportanceHigh = 2 }

    public enum OlInspectorClose { olSave = 0, olDiscard = 1, olPromptForSave = 2 }

    public enum OlBodyFormat { olFormatUnspecified = 0, olFormatPlain = 1, olFormatHTML = 2, olFormatRichText = 3 }

    public enum OlSensitivity { olNormal = 0, olPersonal = 1, olPrivate = 2, olConfidential = 3 }

    public enum OlMarkInterval
    {
        olMarkToday = 0, olMarkTomorrow = 1, olMarkThisWeek = 2, olMarkNextWeek = 3, olMarkNoDate = 4,
        olMarkComplete = 5
    }

    public enum OlFlagStatus { olNoFlag = 0, olFlagComplete = 1, olFlagMarked = 2 }

    public enum OlTaskStatus
    {
        olTaskNotStarted = 0, olTaskInProgress = 1, olTaskComplete = 2, olTaskWaiting = 3, olTaskDeferred = 4
    }

    public enum OlViewType
    {
        olTableView = 0, olCardView = 1, olCalendarView = 2, olIconView = 3, olTimelineView = 4,
        olBusinessCardView = 5, olDailyTaskListView = 6, olPeopleView = 7
    }

    public enum OlViewSaveOption
    {
        olViewSaveOptionThisFolderEveryone = 0, olViewSaveOptionThisFolderOnlyMe = 1,
        olViewSaveOptionAllFoldersOfType = 2
    }

    public enum OlObjectClass
    {
        olApplication = 0, olNamespace = 1, olFolder = 2, olRecipient = 4, olAttachment = 5,
        olFolders = 15, olItems = 16, olRecipients = 17, olAttachments = 18, olAppointment = 26,
        olExplorer = 34, olInspector = 35, olUserProperties = 38, olUserProperty = 39, olContact = 40,
        olJournal = 42, olMail = 43, olNote = 44, olPost = 45, olReport = 46, olTask = 48,
        olMeetingRequest = 53, olExplorers = 60, olInspectors = 61, olDistributionList = 69,
        olSelection = 74, olViews = 79, olView = 80, olItemProperties = 98, olItemProperty = 99
    }

    public enum OlAttachmentType { olByValue = 1, olByReference = 4, olEmbeddeditem = 5, olOLE = 6 }





    public enum OlSaveAsType
    {
        olTXT = 0, olRTF = 1, olTemplate = 2, olMSG = 3, olDoc = 4, olHTML = 5, olVCard = 6, olVCal = 7,
        olICal = 8, olMSGUnicode = 9, olMHTML = 10
    }

    public enum OlWindowState { olMaximized = 0, olMinimized = 1, olNormalWindow = 2 }

}
