-- Tables of a roster file, created by DataAccess.CreateSchema when the program creates a database.
-- Written in SQL Server Compact's dialect as far as the SQLite-backed stand-in (stubs/System.Data.SqlServerCe)
-- accepts it: an "Id INTEGER NOT NULL PRIMARY KEY" column numbers its rows there, as an IDENTITY column does
-- in SQL Server Compact, and "select @@identity" returns the new Id. Statements end with a semicolon.
-- CTimeStamp holds the row's GUID (change token) and SaveTimeStampUTC the UTC time of its last save.

CREATE TABLE Infos (Name nvarchar(100) NOT NULL PRIMARY KEY, Value nvarchar(100));
CREATE TABLE tblCompInfo (PropName nvarchar(100) NOT NULL PRIMARY KEY, PropValue ntext);

CREATE TABLE Groups (Id INTEGER NOT NULL PRIMARY KEY, Name nvarchar(20), IsReadOnly bit, SortOrder int, ParentId int, CreatedDate datetime,
    StartDate datetime, EndDate datetime, CTimeStamp nvarchar(40), SaveTimeStampUTC datetime);
CREATE TABLE Days (Id INTEGER NOT NULL PRIMARY KEY, GroupId int, DayDate datetime, CTimeStamp nvarchar(40), SaveTimeStampUTC datetime);
CREATE TABLE DayNotes (Id INTEGER NOT NULL PRIMARY KEY, DayId int, PriorityItemId int, PageIndex smallint, FilterText ntext,
    CTimeStamp nvarchar(40), SaveTimeStampUTC datetime);

-- Shifts (Title ... OwnerId) and filter bookings (FilterId ... Label) share this table and its ids.
CREATE TABLE Bookings (Id INTEGER NOT NULL PRIMARY KEY, Title nvarchar(100), StartTime datetime, EndTime datetime, Locked bit, Color int,
    Notes ntext, BlockId int, DayId int, OwnerId int, FilterId int, EntryId int, Active bit, Label nvarchar(200), CTimeStamp nvarchar(40),
    SaveTimeStampUTC datetime);

CREATE TABLE Sessions (Id INTEGER NOT NULL PRIMARY KEY, FilterId int, GroupId int, Enabled bit, CTimeStamp nvarchar(40),
    SaveTimeStampUTC datetime);
CREATE TABLE SessionDayLinks (SessionId int, DayId int, GroupId int, StartTime datetime, EndTime datetime);
CREATE TABLE SessionEntryLinks (SessionId int, BookingId int, GroupId int, LinkType int);
CREATE TABLE SessionBindings (BookingId int, SessionId int, GroupId int, StartTime datetime, EndTime datetime, Flagged bit);

CREATE TABLE Filters (Id INTEGER NOT NULL PRIMARY KEY, Title nvarchar(100), Subtitle nvarchar(100), OwnerName nvarchar(100), Enabled bit,
    Keyword nvarchar(100), Category nvarchar(100), PageSize tinyint, MinAmount money, MaxAmount money, IncludeArchived int, KindId int,
    Code nvarchar(100), Payload image, Note ntext, Since datetime, CTimeStamp nvarchar(40), SaveTimeStampUTC datetime);
CREATE TABLE ContentHolders (Id INTEGER NOT NULL PRIMARY KEY, FilterId int, AccountId int, CTimeStamp nvarchar(40),
    SaveTimeStampUTC datetime);
CREATE TABLE Containers (Id INTEGER NOT NULL PRIMARY KEY, Title nvarchar(100), CTimeStamp nvarchar(40), SaveTimeStampUTC datetime);
CREATE TABLE ContainerMembers (ContainerId int, FilterId int);

CREATE TABLE Pages (Id INTEGER NOT NULL PRIMARY KEY, PrimaryText nvarchar(100), SecondaryText nvarchar(100), StartTime datetime,
    EndTime datetime, Color int, DeviceId int, Minutes int, Locked bit, RowIndex int, CTimeStamp nvarchar(40), SaveTimeStampUTC datetime);
CREATE TABLE PageZones (PageId int, ZoneId int, FromZone bit, Included bit);
CREATE TABLE Zones (Id INTEGER NOT NULL PRIMARY KEY, PrimaryText nvarchar(100), SecondaryText nvarchar(100), Weight smallint, Color int,
    CTimeStamp nvarchar(40), SaveTimeStampUTC datetime);
CREATE TABLE PriorityItems (Id INTEGER NOT NULL PRIMARY KEY, PrimaryText nvarchar(100), SecondaryText nvarchar(100), Priority smallint,
    CTimeStamp nvarchar(40), SaveTimeStampUTC datetime);
CREATE TABLE Accounts (Id INTEGER NOT NULL PRIMARY KEY, PrimaryText nvarchar(100), SecondaryText nvarchar(100), CTimeStamp nvarchar(40),
    SaveTimeStampUTC datetime);
CREATE TABLE ListEntries (Id INTEGER NOT NULL PRIMARY KEY, PrimaryText nvarchar(100), SecondaryText nvarchar(100), Active bit, Color int,
    CTimeStamp nvarchar(40), SaveTimeStampUTC datetime);
CREATE TABLE Devices (Id INTEGER NOT NULL PRIMARY KEY, PrimaryText nvarchar(100), SecondaryText nvarchar(100), LabelText nvarchar(200),
    Color int, CTimeStamp nvarchar(40), SaveTimeStampUTC datetime);
CREATE TABLE Appointments (Id INTEGER NOT NULL PRIMARY KEY, Title nvarchar(100), Description ntext, StartDate datetime, EndDate datetime,
    Frequency int, RepeatInterval int, Occurrences int, DayMask int, CTimeStamp nvarchar(40), SaveTimeStampUTC datetime);

-- Elements belong to a session, a booking or (with neither) the document options; their parts hold the values.
CREATE TABLE Elements (Id INTEGER NOT NULL PRIMARY KEY, Code int, SessionId int, BookingId int, Visible bit, Locked bit);
CREATE TABLE ElementParts (Id INTEGER NOT NULL PRIMARY KEY, ElementId int, Priority int, Code nvarchar(100), Value float,
    Label nvarchar(200));
CREATE TABLE Progress (Code int NOT NULL PRIMARY KEY, Value int, Completed bit);


-- The document's own row (its current group) and its settings: one row each.
CREATE TABLE DocumentRow (CurrentGroupId int);
CREATE TABLE DocumentSettings (PrimaryColor int, SecondaryColor int, AccentColor int, RowHeight int, HeaderHeight int, GapSize int, MarginSize int,
    MaxItems int, Timeout int, PageCount int, WorkStart datetime, WorkEnd datetime, ReportStart datetime, ReportEnd datetime);
