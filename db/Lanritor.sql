-- The LANRITOR database: tables and stored procedures that the data layer calls.
-- Batches are separated by GO lines, as sqlcmd takes them.
CREATE SCHEMA Flite
GO
CREATE TABLE LogEvents (
    LogEventId int IDENTITY(1,1) PRIMARY KEY,
    LogEvent nvarchar(100),
    Waybill nvarchar(50),
    Parcel nvarchar(50),
    LogDescription nvarchar(max),
    ReferenceNumber nvarchar(max),
    Comments nvarchar(max),
    LogEventType nvarchar(100),
    LogEventName nvarchar(max),
    StackTrace nvarchar(max),
    EventDateTime datetime,
    ExceptionId nvarchar(50)
)
GO
CREATE PROCEDURE InsertLogEvents @LogEvent nvarchar(100), @Waybill nvarchar(50), @Parcel nvarchar(50), @LogDescription nvarchar(max),
    @ReferenceNumber nvarchar(max), @Comments nvarchar(max), @LogEventType nvarchar(100), @LogEventName nvarchar(max),
    @StackTrace nvarchar(max), @LogEventDatetime datetime, @ExceptionId nvarchar(50)
AS
INSERT INTO LogEvents (LogEvent, Waybill, Parcel, LogDescription, ReferenceNumber, Comments, LogEventType, LogEventName, StackTrace, EventDateTime, ExceptionId)
VALUES (@LogEvent, @Waybill, @Parcel, @LogDescription, @ReferenceNumber, @Comments, @LogEventType, @LogEventName, @StackTrace, @LogEventDatetime, @ExceptionId)
GO
CREATE TABLE WSCallLog (
    WSCallLogId int IDENTITY(1,1) PRIMARY KEY,
    WSMethodName nvarchar(200),
    ParameterNames nvarchar(max),
    ParmeterValues nvarchar(max),
    OutputData nvarchar(max),
    OutputError nvarchar(max),
    CalDateTime datetime
)
GO
CREATE PROCEDURE InsertWSCallLog @WSMethodName nvarchar(200), @ParameterNames nvarchar(max), @ParmeterValues nvarchar(max),
    @OutputData nvarchar(max), @OutputError nvarchar(max), @CalDateTime datetime
AS
INSERT INTO WSCallLog (WSMethodName, ParameterNames, ParmeterValues, OutputData, OutputError, CalDateTime)
VALUES (@WSMethodName, @ParameterNames, @ParmeterValues, @OutputData, @OutputError, @CalDateTime)
GO
CREATE TABLE ServiceNotification (
    ServiceNotificationId int IDENTITY(1,1) PRIMARY KEY,
    ServiceName nvarchar(200),
    ServiceDesc nvarchar(max),
    ServiceMethod nvarchar(200),
    ParamDet nvarchar(max),
    StartDateTime nvarchar(50),
    EndDateTime nvarchar(50),
    ManifestCount int
)
GO
CREATE PROCEDURE InsertServiceNotification @ServiceName nvarchar(200), @ServiceDesc nvarchar(max), @ServiceMethod nvarchar(200),
    @ParamDet nvarchar(max), @startDateTime nvarchar(50), @EndDateTime nvarchar(50), @ManifestCount int
AS
INSERT INTO ServiceNotification (ServiceName, ServiceDesc, ServiceMethod, ParamDet, StartDateTime, EndDateTime, ManifestCount)
VALUES (@ServiceName, @ServiceDesc, @ServiceMethod, @ParamDet, @startDateTime, @EndDateTime, @ManifestCount)
GO
