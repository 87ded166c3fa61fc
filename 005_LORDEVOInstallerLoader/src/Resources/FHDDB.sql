/* The help desk's database on SQL Server: the same tables as the Access database
   (FolderHelpDesk.mdb, made by cCreateLORDEVODatabase). The settings program runs this script
   on the server's master database: FolderHelpDeskSQL is replaced by the chosen database name,
   and the batches are separated by lines holding only the batch separator. */
CREATE DATABASE [FolderHelpDeskSQL]
GO
USE [FolderHelpDeskSQL]
GO
CREATE TABLE [dbo].[tblCallerCategories] (
    [intCallerCategoryID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_tblCallerCategories] PRIMARY KEY,
    [strCallerCategory] nvarchar(255) NULL,
    [dteDateModified] datetime NULL,
    [IsDeleted] bit NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[tblCallers] (
    [intCallerID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_tblCallers] PRIMARY KEY,
    [strFullName] nvarchar(255) NULL,
    [strTelephone] nvarchar(255) NULL,
    [strEmail] nvarchar(255) NULL,
    [strComment] nvarchar(255) NULL,
    [strCategory] nvarchar(255) NULL,
    [strResponsible] nvarchar(255) NULL,
    [nuAutoEmail] int NULL,
    [dteDateModified] datetime NULL,
    [IsDeleted] bit NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[tblOtherSettings] (
    [intSettingID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_tblOtherSettings] PRIMARY KEY,
    [strPropName] nvarchar(255) NULL,
    [strPropValue] nvarchar(max) NULL,
    [dteDateModified] datetime NULL,
    [IsDeleted] bit NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[tblPersons] (
    [intPersonID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_tblPersons] PRIMARY KEY,
    [strPersonName] nvarchar(255) NULL,
    [curRate] money NULL,
    [strEmail] nvarchar(255) NULL,
    [ColorCode] nvarchar(255) NULL,
    [dteDateModified] datetime NULL,
    [IsDeleted] bit NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[tblStatuses] (
    [intStatusID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_tblStatuses] PRIMARY KEY,
    [strStatus] nvarchar(255) NULL,
    [Sequence] int NULL,
    [ColorCode] nvarchar(255) NULL,
    [KColCount] int NULL,
    [dteDateModified] datetime NULL,
    [IsDeleted] bit NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[tblTemplateMessages] (
    [intTemplateID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_tblTemplateMessages] PRIMARY KEY,
    [strTemplateTitle] nvarchar(255) NULL,
    [strTemplateBody] nvarchar(max) NULL,
    [dteDateModified] datetime NULL,
    [IsDeleted] bit NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[tblTicketMsgs] (
    [intTicketMsgID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_tblTicketMsgs] PRIMARY KEY,
    [intTicketID] int NULL,
    [strSubject] nvarchar(255) NULL,
    [dteMsgDate] datetime NULL,
    [strFrom] nvarchar(255) NULL,
    [strTo] nvarchar(255) NULL,
    [intMailType] int NULL,
    [strHTMLBody] nvarchar(max) NULL,
    [dteDateModified] datetime NULL,
    [IsDeleted] bit NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[tblTickets] (
    [intTicketID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_tblTickets] PRIMARY KEY,
    [strTicketSubject] nvarchar(255) NULL,
    [strDescription] nvarchar(max) NULL,
    [intTicketType] int NULL,
    [strCustomerName] nvarchar(255) NULL,
    [strCustomerEmail] nvarchar(255) NULL,
    [intPriority] int NULL,
    [dteCreated] datetime NULL,
    [dteDueDate] datetime NULL,
    [dteClosed] datetime NULL,
    [intAssignedTo] int NULL,
    [blnClosed] bit NULL DEFAULT 0,
    [intMinutesWorked] int NULL,
    [strCustomerPhone] nvarchar(255) NULL,
    [strCustomerCategory] nvarchar(255) NULL,
    [curRate] money NULL,
    [IsReopen] bit NULL DEFAULT 0,
    [strMonthName] nvarchar(255) NULL,
    [strWeekdayName] nvarchar(255) NULL,
    [intMinutesOpen] int NULL,
    [intFirstResponseTime] int NULL,
    [strDescriptionHTML] nvarchar(max) NULL,
    [strTicketStatus] nvarchar(255) NULL,
    [strCustomerComment] nvarchar(255) NULL,
    [strTicketID] nvarchar(255) NULL,
    [dteDateModified] datetime NULL,
    [IsDeleted] bit NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[tblTypes] (
    [intTicketType] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_tblTypes] PRIMARY KEY,
    [strTypeDescription] nvarchar(255) NULL,
    [strCategory] nvarchar(255) NULL,
    [intDefMin] int NULL,
    [ColorCode] nvarchar(255) NULL,
    [dteDateModified] datetime NULL,
    [IsDeleted] bit NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[tblWork] (
    [intWorkItemID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_tblWork] PRIMARY KEY,
    [strPersonName] nvarchar(255) NULL,
    [intMinutesWorked] int NULL,
    [dteWorkedDate] datetime NULL,
    [strWorkDescription] nvarchar(255) NULL,
    [intTicketID] int NULL,
    [dteDateModified] datetime NULL,
    [IsDeleted] bit NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[tblAttachments] (
    [AttachmentID] int IDENTITY(1,1) NOT NULL CONSTRAINT [PK_tblAttachments] PRIMARY KEY,
    [intTicketID] int NULL,
    [AttachmentFileName] nvarchar(255) NULL,
    [AttachmentPath] nvarchar(255) NULL,
    [IsInline] bit NULL DEFAULT 0,
    [InlineId] nvarchar(255) NULL
)
GO
