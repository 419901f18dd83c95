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
CREATE PROCEDURE InsertLogEvents @LogEvent nvarchar(100) = NULL, @Waybill nvarchar(50) = NULL, @Parcel nvarchar(50) = NULL, @LogDescription nvarchar(max) = NULL,
    @ReferenceNumber nvarchar(max), @Comments nvarchar(max) = NULL, @LogEventType nvarchar(100) = NULL, @LogEventName nvarchar(max) = NULL,
    @StackTrace nvarchar(max) = NULL, @LogEventDatetime datetime, @ExceptionId nvarchar(50)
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
CREATE PROCEDURE InsertWSCallLog @WSMethodName nvarchar(200) = NULL, @ParameterNames nvarchar(max) = NULL, @ParmeterValues nvarchar(max) = NULL,
    @OutputData nvarchar(max) = NULL, @OutputError nvarchar(max) = NULL, @CalDateTime datetime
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
CREATE PROCEDURE InsertServiceNotification @ServiceName nvarchar(200) = NULL, @ServiceDesc nvarchar(max) = NULL, @ServiceMethod nvarchar(200) = NULL,
    @ParamDet nvarchar(max) = NULL, @startDateTime nvarchar(50) = NULL, @EndDateTime nvarchar(50) = NULL, @ManifestCount int
AS
INSERT INTO ServiceNotification (ServiceName, ServiceDesc, ServiceMethod, ParamDet, StartDateTime, EndDateTime, ManifestCount)
VALUES (@ServiceName, @ServiceDesc, @ServiceMethod, @ParamDet, @startDateTime, @EndDateTime, @ManifestCount)
GO
CREATE TABLE Route (
    Route_Id int PRIMARY KEY,
    Region_Id int,
    Name nvarchar(100),
    Route_Code nvarchar(100),
    LANRITOR_User_Id int,
    Driver_Assistant_Required bit,
    Planning_Authorisation_Required bit,
    Minutes_Per_Task_Average int,
    Connection_Interval_Minutes int,
    Kms_Per_Day_Average int,
    Base_To_Task_Start_Minutes_Average int,
    Route_Colour nvarchar(100)
)
GO
CREATE PROCEDURE InsertRoute @routeId int, @regionId int, @name nvarchar(100) = NULL, @routeCode nvarchar(100) = NULL, @lanritorUserId int, @driverAssistantRequired bit, @planningAuthorisationRequired bit, @minutesPerTaskAverage int, @connectionIntervalMinutes int, @kmsPerDayAverage int, @baseToTaskStartMinutesAverage int, @routeColour nvarchar(100) = NULL
AS
INSERT INTO Route (Route_Id, Region_Id, Name, Route_Code, LANRITOR_User_Id, Driver_Assistant_Required, Planning_Authorisation_Required, Minutes_Per_Task_Average, Connection_Interval_Minutes, Kms_Per_Day_Average, Base_To_Task_Start_Minutes_Average, Route_Colour)
VALUES (@routeId, @regionId, @name, @routeCode, @lanritorUserId, @driverAssistantRequired, @planningAuthorisationRequired, @minutesPerTaskAverage, @connectionIntervalMinutes, @kmsPerDayAverage, @baseToTaskStartMinutesAverage, @routeColour)
GO
CREATE TABLE Service_Type (
    Service_Type_Id int PRIMARY KEY,
    Task_Type_Id int,
    Name nvarchar(100),
    Description nvarchar(100),
    Colour_Id int,
    Service_Type_Sequence int,
    Service_Type_Code nvarchar(100),
    Possible_Number_Of_Tasks int,
    Y_Offset_Position_In_Set int,
    X_Offset_Position int,
    Wrap_Tasks bit,
    Cut_Off_Time_Advertised nvarchar(100),
    Company_Id int,
    Waybill_Is_First_Parcel_Single bit,
    Waybill_Is_First_Parcel_Multiple bit
)
GO
CREATE PROCEDURE InsertServiceType @serviceTypeId int, @taskTypeId int, @name nvarchar(100) = NULL, @description nvarchar(100) = NULL, @colourId int, @serviceTypeSequence int, @serviceTypeCode nvarchar(100) = NULL, @possibleNumberOfTasks int, @yOffsetPositionInSet int, @xOffsetPosition int, @wrapTasks bit, @cutOffTimeAdvertised nvarchar(100) = NULL, @companyId int, @waybillIsFirstParcelSingle bit, @waybillIsFirstParcelMultiple bit
AS
INSERT INTO Service_Type (Service_Type_Id, Task_Type_Id, Name, Description, Colour_Id, Service_Type_Sequence, Service_Type_Code, Possible_Number_Of_Tasks, Y_Offset_Position_In_Set, X_Offset_Position, Wrap_Tasks, Cut_Off_Time_Advertised, Company_Id, Waybill_Is_First_Parcel_Single, Waybill_Is_First_Parcel_Multiple)
VALUES (@serviceTypeId, @taskTypeId, @name, @description, @colourId, @serviceTypeSequence, @serviceTypeCode, @possibleNumberOfTasks, @yOffsetPositionInSet, @xOffsetPosition, @wrapTasks, @cutOffTimeAdvertised, @companyId, @waybillIsFirstParcelSingle, @waybillIsFirstParcelMultiple)
GO
CREATE TABLE Vehicle (
    Registration_No nvarchar(100) PRIMARY KEY,
    Fleet_No nvarchar(100),
    Vehicle_Profile_Id int,
    Company_Id int,
    Is_Active bit,
    Vehicle_Type_Id int,
    Last_Odometer_Reading int,
    Odometer_Reading_Question_Id int
)
GO
CREATE PROCEDURE InsertVehicle @registrationNo nvarchar(100) = NULL, @fleetNo nvarchar(100) = NULL, @vehicleProfileId int, @companyId int, @isActive bit, @vehicleTypeId int, @lastOdometerReading int, @odometerReadingQuestionId int
AS
INSERT INTO Vehicle (Registration_No, Fleet_No, Vehicle_Profile_Id, Company_Id, Is_Active, Vehicle_Type_Id, Last_Odometer_Reading, Odometer_Reading_Question_Id)
VALUES (@registrationNo, @fleetNo, @vehicleProfileId, @companyId, @isActive, @vehicleTypeId, @lastOdometerReading, @odometerReadingQuestionId)
GO
CREATE TABLE Vehicle_Type (
    Vehicle_Type_Id int PRIMARY KEY,
    Name nvarchar(100),
    Description nvarchar(100),
    Company_Id int
)
GO
CREATE PROCEDURE InsertVehicleType @vehicleTypeId int, @name nvarchar(100) = NULL, @description nvarchar(100) = NULL, @companyId int
AS
INSERT INTO Vehicle_Type (Vehicle_Type_Id, Name, Description, Company_Id)
VALUES (@vehicleTypeId, @name, @description, @companyId)
GO
CREATE TABLE Company (
    Company_Id int PRIMARY KEY,
    Name nvarchar(100),
    Lanritor_Server nvarchar(100),
    Webservice_URL nvarchar(100),
    Software_Version_Id int,
    Brand_Image_Location nvarchar(100),
    Company_Code nvarchar(100),
    Waybill_Is_First_Parcel_Single bit,
    Waybill_Is_First_Parcel_Multiple bit,
    Endorsement_Requires_Password bit,
    Mobile_Task_List_SQL nvarchar(max),
    Barcode_Validation_Waybill nvarchar(100),
    Barcode_Validation_Parcel nvarchar(100),
    Payment_Discrepancy_Requires_Endorsement bit,
    Postal_Code_Validation_Required bit,
    Postal_Code_Search_Limit int,
    Barcode_Generation_Allowed bit,
    Default_Parcels_Per_Waybill int,
    Incorrect_Scan_Requires_Endorsement bit,
    Show_Special_Instructions bit,
    Accept_Notifications_On_Receival bit,
    Reallocate_Task_Before_Confirm bit,
    Reallocate_Task_After_Scan_In bit,
    Show_Disclaimer bit,
    Disclaimer nvarchar(max),
    Trim_Barcode_Front int,
    Trim_Barcode_End int,
    Enable_One_Touch_Dialler bit,
    Complete_Checklist_On_Login bit,
    Use_Account_Master_For_Adhoc_Collectins bit,
    Manage_Preloads_On_Mobile_Server bit,
    Preload_Waybills_And_Parcels bit,
    Display_Preload_Message bit,
    Display_Load_Message bit,
    Display_Name_For_Collection_Acceptance nvarchar(100),
    Display_Name_For_Delivery_Acceptance nvarchar(100),
    Allow_Range_Scan bit,
    Terms_And_Conditions nvarchar(max),
    Display_Survey_And_Service_Request bit,
    Return_To_Main_Menu_On_Completion bit,
    Assistant_Allocation_By_Driver bit,
    Reset_Assistant_Allocation_Time int,
    Auto_Allocate_Coll_To_Assistant bit,
    Auto_Allocate_Del_To_Assistant bit,
    Notify_Assistant_New_Del bit,
    Notify_Assistant_New_Coll bit,
    Download_Branch_Assistants_Only bit,
    Remove_Coll_Task_After_Alloc bit,
    Remove_Del_Task_After_Alloc bit
)
GO
CREATE PROCEDURE InsertCompany @companyId int, @name nvarchar(100) = NULL, @lanritorServer nvarchar(100) = NULL, @webserviceURL nvarchar(100) = NULL, @softwareVersionId int, @brandImageLocation nvarchar(100) = NULL, @companyCode nvarchar(100) = NULL, @waybillIsFirstParcelSingle bit, @waybillIsFirstParcelMultiple bit, @endorsementRequiresPassword bit, @mobileTaskListSQL nvarchar(max) = NULL, @barcodeValidationWaybill nvarchar(100) = NULL, @barcodeValidationParcel nvarchar(100) = NULL, @paymentDiscrepancyRequiresEndorsement bit, @postalCodeValidationRequired bit, @postalCodeSearchLimit int, @barcodeGenerationAllowed bit, @defaultParcelsPerWaybill int, @incorrectScanRequiresEndorsement bit, @showSpecialInstructions bit, @acceptNotificationsOnReceival bit, @reallocateTaskBeforeConfirm bit, @reallocateTaskAfterScanIn bit, @showDisclaimer bit, @disclaimer nvarchar(max) = NULL, @trimBarcodeFront int, @trimBarcodeEnd int, @enableOneTouchDialler bit, @completeChecklistOnLogin bit, @useAccountMasterForAdhocCollectins bit, @managePreloadsOnMobileServer bit, @preloadWaybillsAndParcels bit, @displayPreloadMessage bit, @displayLoadMessage bit, @displayNameForCollectionAcceptance nvarchar(100) = NULL, @displayNameForDeliveryAcceptance nvarchar(100) = NULL, @allowRangeScan bit, @termsAndConditions nvarchar(max) = NULL, @displaySurveyAndServiceRequest bit, @returnToMainMenuOnCompletion bit, @assistantAllocationByDriver bit, @resetAssistantAllocationTime int, @autoAllocateCollToAssistant bit, @autoAllocateDelToAssistant bit, @notifyAssistantNewDel bit, @notifyAssistantNewColl bit, @downloadBranchAssistantsOnly bit, @removeCollTaskAfterAlloc bit, @removeDelTaskAfterAlloc bit
AS
INSERT INTO Company (Company_Id, Name, Lanritor_Server, Webservice_URL, Software_Version_Id, Brand_Image_Location, Company_Code, Waybill_Is_First_Parcel_Single, Waybill_Is_First_Parcel_Multiple, Endorsement_Requires_Password, Mobile_Task_List_SQL, Barcode_Validation_Waybill, Barcode_Validation_Parcel, Payment_Discrepancy_Requires_Endorsement, Postal_Code_Validation_Required, Postal_Code_Search_Limit, Barcode_Generation_Allowed, Default_Parcels_Per_Waybill, Incorrect_Scan_Requires_Endorsement, Show_Special_Instructions, Accept_Notifications_On_Receival, Reallocate_Task_Before_Confirm, Reallocate_Task_After_Scan_In, Show_Disclaimer, Disclaimer, Trim_Barcode_Front, Trim_Barcode_End, Enable_One_Touch_Dialler, Complete_Checklist_On_Login, Use_Account_Master_For_Adhoc_Collectins, Manage_Preloads_On_Mobile_Server, Preload_Waybills_And_Parcels, Display_Preload_Message, Display_Load_Message, Display_Name_For_Collection_Acceptance, Display_Name_For_Delivery_Acceptance, Allow_Range_Scan, Terms_And_Conditions, Display_Survey_And_Service_Request, Return_To_Main_Menu_On_Completion, Assistant_Allocation_By_Driver, Reset_Assistant_Allocation_Time, Auto_Allocate_Coll_To_Assistant, Auto_Allocate_Del_To_Assistant, Notify_Assistant_New_Del, Notify_Assistant_New_Coll, Download_Branch_Assistants_Only, Remove_Coll_Task_After_Alloc, Remove_Del_Task_After_Alloc)
VALUES (@companyId, @name, @lanritorServer, @webserviceURL, @softwareVersionId, @brandImageLocation, @companyCode, @waybillIsFirstParcelSingle, @waybillIsFirstParcelMultiple, @endorsementRequiresPassword, @mobileTaskListSQL, @barcodeValidationWaybill, @barcodeValidationParcel, @paymentDiscrepancyRequiresEndorsement, @postalCodeValidationRequired, @postalCodeSearchLimit, @barcodeGenerationAllowed, @defaultParcelsPerWaybill, @incorrectScanRequiresEndorsement, @showSpecialInstructions, @acceptNotificationsOnReceival, @reallocateTaskBeforeConfirm, @reallocateTaskAfterScanIn, @showDisclaimer, @disclaimer, @trimBarcodeFront, @trimBarcodeEnd, @enableOneTouchDialler, @completeChecklistOnLogin, @useAccountMasterForAdhocCollectins, @managePreloadsOnMobileServer, @preloadWaybillsAndParcels, @displayPreloadMessage, @displayLoadMessage, @displayNameForCollectionAcceptance, @displayNameForDeliveryAcceptance, @allowRangeScan, @termsAndConditions, @displaySurveyAndServiceRequest, @returnToMainMenuOnCompletion, @assistantAllocationByDriver, @resetAssistantAllocationTime, @autoAllocateCollToAssistant, @autoAllocateDelToAssistant, @notifyAssistantNewDel, @notifyAssistantNewColl, @downloadBranchAssistantsOnly, @removeCollTaskAfterAlloc, @removeDelTaskAfterAlloc)
GO
CREATE TABLE Driver_Profile (
    Driver_Profile_Id int PRIMARY KEY,
    Name nvarchar(100),
    Description nvarchar(100)
)
GO
CREATE PROCEDURE insertDriverProfile @driverProfileId int, @name nvarchar(100) = NULL, @description nvarchar(100) = NULL
AS
INSERT INTO Driver_Profile (Driver_Profile_Id, Name, Description)
VALUES (@driverProfileId, @name, @description)
GO
CREATE TABLE Manifest (
    Manifest_Id nvarchar(100) PRIMARY KEY,
    Name nvarchar(100),
    Company_Id int,
    Manifest_Date datetime,
    No_Of_Tasks int,
    DebriefBranchCode nvarchar(100),
    LANRITOR_User_Id int,
    Route_Id int,
    Registration_No nvarchar(100),
    Branch_Id int,
    Is_Held bit
)
GO
CREATE PROCEDURE insertManifest @manifestId nvarchar(100) = NULL, @name nvarchar(100) = NULL, @companyId int, @manifestDate datetime = NULL, @noOfTasks int, @DebriefBranchCode nvarchar(100) = NULL, @LanritorUserId int, @RouteId int, @RegistrationNo nvarchar(100) = NULL, @BranchId int
AS
INSERT INTO Manifest (Manifest_Id, Name, Company_Id, Manifest_Date, No_Of_Tasks, DebriefBranchCode, LANRITOR_User_Id, Route_Id, Registration_No, Branch_Id)
VALUES (@manifestId, @name, @companyId, @manifestDate, @noOfTasks, @DebriefBranchCode, @LanritorUserId, @RouteId, @RegistrationNo, @BranchId)
GO
CREATE TABLE Task (
    Task_Id nvarchar(100) PRIMARY KEY,
    LANRITOR_User_Id int,
    Task_Type_Id int,
    Service_Type_Id int,
    Task_Status_Id int,
    Manifest_Id nvarchar(100),
    Region_Id int,
    Route_Id int,
    Route_Seq int,
    Name nvarchar(100),
    Contact nvarchar(100),
    Address1 nvarchar(100),
    Address2 nvarchar(100),
    Address3 nvarchar(100),
    Address4 nvarchar(100),
    Suburb nvarchar(100),
    Town nvarchar(100),
    Country nvarchar(100),
    Postal_Code nvarchar(100),
    Tel nvarchar(100),
    Special_Instructions nvarchar(max),
    Is_Direct_Delivery bit,
    Company_Id int,
    Recipient_Name nvarchar(100),
    Recipient_Contact nvarchar(100),
    Recipient_Address1 nvarchar(100),
    Recipient_Address2 nvarchar(100),
    Recipient_Address3 nvarchar(100),
    Recipient_Address4 nvarchar(100),
    Recipient_Suburb nvarchar(100),
    Recipient_Town nvarchar(100),
    Recipient_Country nvarchar(100),
    Recipient_Postal_Code nvarchar(100),
    Recipient_Tel nvarchar(100),
    Task_Profile nvarchar(100),
    Customer_Code nvarchar(100),
    TaskReference nvarchar(100),
    Identity_Number nvarchar(100),
    Consignee_Comments nvarchar(max),
    Shipper_Reference nvarchar(100),
    Cash_Amount decimal(18,2),
    Cost_Centre nvarchar(100),
    Account_Name nvarchar(100),
    Longitude nvarchar(100),
    Latitude nvarchar(100),
    Name_Required bit,
    Text_Colour nvarchar(100),
    Cut_Off_Time_Before datetime,
    Required_Payment_Amount decimal(18,2),
    Actual_Payment_Amount decimal(18,2),
    Payment_Status_Id int,
    Payment_Ref nvarchar(100),
    Signature nvarchar(max),
    Signature_Image_Location nvarchar(100),
    Signature_Download_Date datetime,
    Electronic_Location_Required bit,
    Location_Barcode nvarchar(100),
    Third_Party_Company_Id int,
    Required_Auth_Id int,
    Parent_Task_Id nvarchar(100),
    Parent_Linked_Task_Id nvarchar(100),
    Cage_Id int,
    Reschedule_Date datetime,
    Non_Schedule_Sender_Name nvarchar(100),
    Non_Schedule_Sender_Contact nvarchar(100),
    Non_Schedule_Sender_Address nvarchar(100),
    Non_Schedule_Sender_Postal_Code nvarchar(100),
    Non_Schedule_Sender_Suburb nvarchar(100),
    Non_Schedule_Sender_Tel nvarchar(100),
    Batch_Timestamp datetime,
    Customer_Type_Id int,
    Cut_Off_Time_After datetime,
    Signature_Image_Full_Path nvarchar(100),
    Insert_Stamp datetime,
    Update_User_Id int,
    Update_Stamp datetime,
    Security_Available bit,
    Electronic_Collection bit,
    Customer_Order nvarchar(100),
    Process_Profile_ID int,
    IsDebrief int
)
GO
CREATE PROCEDURE insertTask @taskId nvarchar(100) = NULL, @lanritorUserId int, @taskTypeId int, @serviceTypeId int, @taskStatusId int, @manifestId nvarchar(100) = NULL, @regionId int, @routeId int, @routeSeq int, @nameRequired bit, @name nvarchar(100) = NULL, @contact nvarchar(100) = NULL, @address1 nvarchar(100) = NULL, @address2 nvarchar(100) = NULL, @address3 nvarchar(100) = NULL, @address4 nvarchar(100) = NULL, @suburb nvarchar(100) = NULL, @town nvarchar(100) = NULL, @country nvarchar(100) = NULL, @postalCode nvarchar(100) = NULL, @tel nvarchar(100) = NULL, @textColour nvarchar(100) = NULL, @cutOffTimeBefore datetime = NULL, @specialInstructions nvarchar(max) = NULL, @requiredPaymentAmount decimal(18,2), @actualPaymentAmount decimal(18,2), @paymentStatusId int, @paymentRef nvarchar(100) = NULL, @isDirectDelivery bit, @signature nvarchar(max) = NULL, @signatureImageLocation nvarchar(100) = NULL, @signatureDownloadDate datetime = NULL, @electronicLocationRequired bit, @locationBarcode nvarchar(100) = NULL, @thirdPartyCompanyId int, @requiredAuthId int, @parentTaskId nvarchar(100) = NULL, @parentLinkedTaskId nvarchar(100) = NULL, @companyId int, @cageId int, @rescheduleDate datetime = NULL, @nonScheduleSenderName nvarchar(100) = NULL, @nonScheduleSenderContact nvarchar(100) = NULL, @nonScheduleSenderAddress nvarchar(100) = NULL, @nonScheduleSenderPostalCode nvarchar(100) = NULL, @nonScheduleSenderSuburb nvarchar(100) = NULL, @nonScheduleSenderTel nvarchar(100) = NULL, @batchTimestamp datetime = NULL, @customerTypeId int, @cutOffTimeAfter datetime = NULL, @signatureImageFullPath nvarchar(100) = NULL, @recipientName nvarchar(100) = NULL, @recipientContact nvarchar(100) = NULL, @recipientAddress1 nvarchar(100) = NULL, @recipientAddress2 nvarchar(100) = NULL, @recipientAddress3 nvarchar(100) = NULL, @recipientAddress4 nvarchar(100) = NULL, @recipientSuburb nvarchar(100) = NULL, @recipientTown nvarchar(100) = NULL, @recipientCountry nvarchar(100) = NULL, @recipientPostalCode nvarchar(100) = NULL, @recipientTel nvarchar(100) = NULL, @insertStamp datetime = NULL, @updateUserId int, @updateStamp datetime = NULL, @securityAvailable bit, @electronicCollection bit, @taskProfile nvarchar(100) = NULL, @customerOrder nvarchar(100) = NULL, @customerCode nvarchar(100) = NULL, @processProfileID int, @taskReference nvarchar(100) = NULL, @Identity_Number nvarchar(100) = NULL, @Consignee_Comments nvarchar(max) = NULL, @Shipper_Reference nvarchar(100) = NULL, @Cash_Amount decimal(18,2), @Cost_Centre nvarchar(100) = NULL, @Account_Name nvarchar(100) = NULL, @Longitude nvarchar(100) = NULL, @Latitude nvarchar(100) = NULL
AS
INSERT INTO Task (Task_Id, LANRITOR_User_Id, Task_Type_Id, Service_Type_Id, Task_Status_Id, Manifest_Id, Region_Id, Route_Id, Route_Seq, Name, Contact, Address1, Address2, Address3, Address4, Suburb, Town, Country, Postal_Code, Tel, Special_Instructions, Is_Direct_Delivery, Company_Id, Recipient_Name, Recipient_Contact, Recipient_Address1, Recipient_Address2, Recipient_Address3, Recipient_Address4, Recipient_Suburb, Recipient_Town, Recipient_Country, Recipient_Postal_Code, Recipient_Tel, Task_Profile, Customer_Code, TaskReference, Identity_Number, Consignee_Comments, Shipper_Reference, Cash_Amount, Cost_Centre, Account_Name, Longitude, Latitude,
    Name_Required, Text_Colour, Cut_Off_Time_Before, Required_Payment_Amount, Actual_Payment_Amount, Payment_Status_Id, Payment_Ref, Signature, Signature_Image_Location, Signature_Download_Date, Electronic_Location_Required, Location_Barcode, Third_Party_Company_Id, Required_Auth_Id, Parent_Task_Id, Parent_Linked_Task_Id, Cage_Id, Reschedule_Date, Non_Schedule_Sender_Name, Non_Schedule_Sender_Contact, Non_Schedule_Sender_Address, Non_Schedule_Sender_Postal_Code, Non_Schedule_Sender_Suburb, Non_Schedule_Sender_Tel, Batch_Timestamp, Customer_Type_Id, Cut_Off_Time_After, Signature_Image_Full_Path, Insert_Stamp, Update_User_Id, Update_Stamp, Security_Available, Electronic_Collection, Customer_Order, Process_Profile_ID)
VALUES (@taskId, @lanritorUserId, @taskTypeId, @serviceTypeId, @taskStatusId, @manifestId, @regionId, @routeId, @routeSeq, @name, @contact, @address1, @address2, @address3, @address4, @suburb, @town, @country, @postalCode, @tel, @specialInstructions, @isDirectDelivery, @companyId, @recipientName, @recipientContact, @recipientAddress1, @recipientAddress2, @recipientAddress3, @recipientAddress4, @recipientSuburb, @recipientTown, @recipientCountry, @recipientPostalCode, @recipientTel, @taskProfile, @customerCode, @taskReference, @Identity_Number, @Consignee_Comments, @Shipper_Reference, @Cash_Amount, @Cost_Centre, @Account_Name, @Longitude, @Latitude,
    @nameRequired, @textColour, @cutOffTimeBefore, @requiredPaymentAmount, @actualPaymentAmount, @paymentStatusId, @paymentRef, @signature, @signatureImageLocation, @signatureDownloadDate, @electronicLocationRequired, @locationBarcode, @thirdPartyCompanyId, @requiredAuthId, @parentTaskId, @parentLinkedTaskId, @cageId, @rescheduleDate, @nonScheduleSenderName, @nonScheduleSenderContact, @nonScheduleSenderAddress, @nonScheduleSenderPostalCode, @nonScheduleSenderSuburb, @nonScheduleSenderTel, @batchTimestamp, @customerTypeId, @cutOffTimeAfter, @signatureImageFullPath, @insertStamp, @updateUserId, @updateStamp, @securityAvailable, @electronicCollection, @customerOrder, @processProfileID)
GO
CREATE TABLE Waybill (
    Waybill_Id nvarchar(100) PRIMARY KEY,
    Waybill_Status_Id int,
    Barcode nvarchar(100),
    Waybill_Date datetime,
    Collection_Id nvarchar(100),
    Delivery_Id nvarchar(100),
    Sender_Name nvarchar(100),
    Sender_Contact nvarchar(100),
    Sender_Address1 nvarchar(100),
    Sender_Address2 nvarchar(100),
    Sender_Address3 nvarchar(100),
    Sender_Address4 nvarchar(100),
    Sender_Suburb nvarchar(100),
    Sender_Town nvarchar(100),
    Sender_Country nvarchar(100),
    Sender_Tel nvarchar(100),
    Sender_Postal_Code nvarchar(100),
    Recipient_Name nvarchar(100),
    Recipient_Contact nvarchar(100),
    Recipient_Address1 nvarchar(100),
    Recipient_Address2 nvarchar(100),
    Recipient_Address3 nvarchar(100),
    Recipient_Address4 nvarchar(100),
    Recipient_Suburb nvarchar(100),
    Recipient_Town nvarchar(100),
    Recipient_Country nvarchar(100),
    Recipient_Tel nvarchar(100),
    Recipient_Postal_Code nvarchar(100),
    Company_Id int,
    Service_Type_Id int,
    Number_Of_Parcels int,
    Weight decimal(18,2),
    Special_Instruction nvarchar(max)
)
GO
CREATE PROCEDURE insertWaybill @waybillId nvarchar(100) = NULL, @waybillStatusId int, @barcode nvarchar(100) = NULL, @waybillDate datetime, @collectionId nvarchar(100) = NULL, @deliveryId nvarchar(100) = NULL, @senderName nvarchar(100) = NULL, @senderContact nvarchar(100) = NULL, @senderAddress1 nvarchar(100) = NULL, @senderAddress2 nvarchar(100) = NULL, @senderAddress3 nvarchar(100) = NULL, @senderAddress4 nvarchar(100) = NULL, @senderSuburb nvarchar(100) = NULL, @senderTown nvarchar(100) = NULL, @senderCountry nvarchar(100) = NULL, @senderTel nvarchar(100) = NULL, @senderPostalCode nvarchar(100) = NULL, @recipientName nvarchar(100) = NULL, @recipientContact nvarchar(100) = NULL, @recipientAddress1 nvarchar(100) = NULL, @recipientAddress2 nvarchar(100) = NULL, @recipientAddress3 nvarchar(100) = NULL, @recipientAddress4 nvarchar(100) = NULL, @recipientSuburb nvarchar(100) = NULL, @recipientTown nvarchar(100) = NULL, @recipientCountry nvarchar(100) = NULL, @recipientTel nvarchar(100) = NULL, @recipientPostalCode nvarchar(100) = NULL, @companyId int, @serviceTypeId int, @numberOfParcels int, @Weight decimal(18,2) = NULL, @Spl_Instruction nvarchar(max)
AS
INSERT INTO Waybill (Waybill_Id, Waybill_Status_Id, Barcode, Waybill_Date, Collection_Id, Delivery_Id, Sender_Name, Sender_Contact, Sender_Address1, Sender_Address2, Sender_Address3, Sender_Address4, Sender_Suburb, Sender_Town, Sender_Country, Sender_Tel, Sender_Postal_Code, Recipient_Name, Recipient_Contact, Recipient_Address1, Recipient_Address2, Recipient_Address3, Recipient_Address4, Recipient_Suburb, Recipient_Town, Recipient_Country, Recipient_Tel, Recipient_Postal_Code, Company_Id, Service_Type_Id, Number_Of_Parcels, Weight, Special_Instruction)
VALUES (@waybillId, @waybillStatusId, @barcode, @waybillDate, @collectionId, @deliveryId, @senderName, @senderContact, @senderAddress1, @senderAddress2, @senderAddress3, @senderAddress4, @senderSuburb, @senderTown, @senderCountry, @senderTel, @senderPostalCode, @recipientName, @recipientContact, @recipientAddress1, @recipientAddress2, @recipientAddress3, @recipientAddress4, @recipientSuburb, @recipientTown, @recipientCountry, @recipientTel, @recipientPostalCode, @companyId, @serviceTypeId, @numberOfParcels, @Weight, @Spl_Instruction)
GO
CREATE TABLE Expected_Waybill (
    Waybill_Id nvarchar(100),
    Waybill_Status_Id int,
    Barcode nvarchar(100),
    Waybill_Date datetime,
    Collection_Id nvarchar(100),
    Delivery_Id nvarchar(100),
    Sender_Name nvarchar(100),
    Sender_Contact nvarchar(100),
    Sender_Address1 nvarchar(100),
    Sender_Address2 nvarchar(100),
    Sender_Address3 nvarchar(100),
    Sender_Address4 nvarchar(100),
    Sender_Suburb nvarchar(100),
    Sender_Town nvarchar(100),
    Sender_Country nvarchar(100),
    Sender_Tel nvarchar(100),
    Sender_Postal_Code nvarchar(100),
    Recipient_Name nvarchar(100),
    Recipient_Contact nvarchar(100),
    Recipient_Address1 nvarchar(100),
    Recipient_Address2 nvarchar(100),
    Recipient_Address3 nvarchar(100),
    Recipient_Address4 nvarchar(100),
    Recipient_Suburb nvarchar(100),
    Recipient_Town nvarchar(100),
    Recipient_Country nvarchar(100),
    Recipient_Tel nvarchar(100),
    Recipient_Postal_Code nvarchar(100),
    Company_Id int,
    Service_Type_Id int,
    Number_Of_Parcels int,
    Weight decimal(18,2),
    Special_Instruction nvarchar(max)
)
GO
CREATE PROCEDURE insertExpectedWaybill @waybillId nvarchar(100) = NULL, @waybillStatusId int, @barcode nvarchar(100) = NULL, @waybillDate datetime, @collectionId nvarchar(100) = NULL, @deliveryId nvarchar(100) = NULL, @senderName nvarchar(100) = NULL, @senderContact nvarchar(100) = NULL, @senderAddress1 nvarchar(100) = NULL, @senderAddress2 nvarchar(100) = NULL, @senderAddress3 nvarchar(100) = NULL, @senderAddress4 nvarchar(100) = NULL, @senderSuburb nvarchar(100) = NULL, @senderTown nvarchar(100) = NULL, @senderCountry nvarchar(100) = NULL, @senderTel nvarchar(100) = NULL, @senderPostalCode nvarchar(100) = NULL, @recipientName nvarchar(100) = NULL, @recipientContact nvarchar(100) = NULL, @recipientAddress1 nvarchar(100) = NULL, @recipientAddress2 nvarchar(100) = NULL, @recipientAddress3 nvarchar(100) = NULL, @recipientAddress4 nvarchar(100) = NULL, @recipientSuburb nvarchar(100) = NULL, @recipientTown nvarchar(100) = NULL, @recipientCountry nvarchar(100) = NULL, @recipientTel nvarchar(100) = NULL, @recipientPostalCode nvarchar(100) = NULL, @companyId int, @serviceTypeId int, @numberOfParcels int, @Weight decimal(18,2) = NULL, @Spl_Instruction nvarchar(max)
AS
INSERT INTO Expected_Waybill (Waybill_Id, Waybill_Status_Id, Barcode, Waybill_Date, Collection_Id, Delivery_Id, Sender_Name, Sender_Contact, Sender_Address1, Sender_Address2, Sender_Address3, Sender_Address4, Sender_Suburb, Sender_Town, Sender_Country, Sender_Tel, Sender_Postal_Code, Recipient_Name, Recipient_Contact, Recipient_Address1, Recipient_Address2, Recipient_Address3, Recipient_Address4, Recipient_Suburb, Recipient_Town, Recipient_Country, Recipient_Tel, Recipient_Postal_Code, Company_Id, Service_Type_Id, Number_Of_Parcels, Weight, Special_Instruction)
VALUES (@waybillId, @waybillStatusId, @barcode, @waybillDate, @collectionId, @deliveryId, @senderName, @senderContact, @senderAddress1, @senderAddress2, @senderAddress3, @senderAddress4, @senderSuburb, @senderTown, @senderCountry, @senderTel, @senderPostalCode, @recipientName, @recipientContact, @recipientAddress1, @recipientAddress2, @recipientAddress3, @recipientAddress4, @recipientSuburb, @recipientTown, @recipientCountry, @recipientTel, @recipientPostalCode, @companyId, @serviceTypeId, @numberOfParcels, @Weight, @Spl_Instruction)
GO
CREATE TABLE Parcel (
    Parcel_Id nvarchar(100),
    Barcode nvarchar(100),
    Description nvarchar(100),
    Parcel_Status_Id int,
    Waybill_Id nvarchar(100),
    Company_Id int,
    No_Of_Parcels int
)
GO
CREATE PROCEDURE insertParcel @parcelId nvarchar(100) = NULL, @barcode nvarchar(100) = NULL, @description nvarchar(100) = NULL, @parcelStatusId int, @waybillId nvarchar(100) = NULL, @companyId int, @noOfParcels int
AS
INSERT INTO Parcel (Parcel_Id, Barcode, Description, Parcel_Status_Id, Waybill_Id, Company_Id, No_Of_Parcels)
VALUES (@parcelId, @barcode, @description, @parcelStatusId, @waybillId, @companyId, @noOfParcels)
GO
CREATE TABLE Expected_Parcel (
    Parcel_Id nvarchar(100),
    Barcode nvarchar(100),
    Description nvarchar(100),
    Parcel_Status_Id int,
    Waybill_Id nvarchar(100),
    Company_Id int,
    No_Of_Parcels int
)
GO
CREATE PROCEDURE insertExpectedParcel @parcelId nvarchar(100) = NULL, @barcode nvarchar(100) = NULL, @description nvarchar(100) = NULL, @parcelStatusId int, @waybillId nvarchar(100) = NULL, @companyId int, @noOfParcels int
AS
INSERT INTO Expected_Parcel (Parcel_Id, Barcode, Description, Parcel_Status_Id, Waybill_Id, Company_Id, No_Of_Parcels)
VALUES (@parcelId, @barcode, @description, @parcelStatusId, @waybillId, @companyId, @noOfParcels)
GO
CREATE TABLE Waybill_Unit_Attribute (
    Waybill_Unit_Attribute_Id nvarchar(100),
    Waybill_Id nvarchar(100),
    Parcel_Id nvarchar(100),
    Waybill_Unit_Type nvarchar(100),
    Waybill_Unit_Attribute_Type nvarchar(100)
)
GO
CREATE PROCEDURE Insert_Waybill_Unit_and_Attribute @Waybill_Unit_Attribute_Id nvarchar(100) = NULL, @waybillId nvarchar(100) = NULL, @parcelId nvarchar(100) = NULL, @waybillUnitType nvarchar(100) = NULL, @waybillUnitAttributeType nvarchar(100) = NULL
AS
INSERT INTO Waybill_Unit_Attribute (Waybill_Unit_Attribute_Id, Waybill_Id, Parcel_Id, Waybill_Unit_Type, Waybill_Unit_Attribute_Type)
VALUES (@Waybill_Unit_Attribute_Id, @waybillId, @parcelId, @waybillUnitType, @waybillUnitAttributeType)
GO
CREATE TABLE Expected_Waybill_Unit_Attribute (
    Waybill_Id nvarchar(100),
    Parcel_Id nvarchar(100),
    Waybill_Unit_Type nvarchar(100),
    Waybill_Unit_Attribute_Type nvarchar(100)
)
GO
CREATE PROCEDURE InsertExpected_Waybill_Unit_and_Attribute @waybillId nvarchar(100) = NULL, @parcelId nvarchar(100) = NULL, @waybillUnitType nvarchar(100) = NULL, @waybillUnitAttributeType nvarchar(100) = NULL
AS
INSERT INTO Expected_Waybill_Unit_Attribute (Waybill_Id, Parcel_Id, Waybill_Unit_Type, Waybill_Unit_Attribute_Type)
VALUES (@waybillId, @parcelId, @waybillUnitType, @waybillUnitAttributeType)
GO
CREATE TABLE Link_Group (
    Group_Id nvarchar(100),
    Task_Status_Id int,
    Parent_Group_Id nvarchar(100),
    LANRITOR_User_Id int,
    Company_Id int,
    Insert_Stamp datetime,
    Update_User_Id int,
    Update_Stamp datetime
)
GO
CREATE PROCEDURE InsertLink_Group @Group_Id nvarchar(100) = NULL, @Task_Status_Id int, @Parent_Group_Id nvarchar(100) = NULL, @LANRITOR_User_Id int, @Company_Id int, @Insert_Stamp datetime = NULL, @Update_User_Id int, @Update_Stamp datetime = NULL
AS
INSERT INTO Link_Group (Group_Id, Task_Status_Id, Parent_Group_Id, LANRITOR_User_Id, Company_Id, Insert_Stamp, Update_User_Id, Update_Stamp)
VALUES (@Group_Id, @Task_Status_Id, @Parent_Group_Id, @LANRITOR_User_Id, @Company_Id, @Insert_Stamp, @Update_User_Id, @Update_Stamp)
GO
CREATE TABLE Link_Item (
    Group_Id nvarchar(100),
    Task_Id nvarchar(100)
)
GO
CREATE PROCEDURE InsertLink_Item @Group_Id nvarchar(100) = NULL, @Task_Id nvarchar(100) = NULL
AS
INSERT INTO Link_Item (Group_Id, Task_Id)
VALUES (@Group_Id, @Task_Id)
GO
CREATE TABLE Manifest_Ref (
    Manifest_Ref nvarchar(100),
    Manifest_Date datetime
)
GO
CREATE PROCEDURE insertManifestRef @manifestRef nvarchar(100) = NULL, @manifestDate datetime
AS
INSERT INTO Manifest_Ref (Manifest_Ref, Manifest_Date)
VALUES (@manifestRef, @manifestDate)
GO

CREATE TABLE Shipment_Address (
    Shipment_Address_Id nvarchar(100) PRIMARY KEY,
    Address_Type_Id int,
    Site_Code nvarchar(100),
    Name nvarchar(100),
    Address1 nvarchar(100),
    Address2 nvarchar(100),
    Address3 nvarchar(100),
    Address4 nvarchar(100),
    Suburb nvarchar(100),
    City nvarchar(100),
    Province nvarchar(100),
    Country nvarchar(100),
    Postal_Code nvarchar(100),
    Longitude nvarchar(100),
    Latitude nvarchar(100),
    Contact_Name nvarchar(100),
    Contact_Tel nvarchar(100),
    Contact_Mob nvarchar(100),
    Email nvarchar(100),
    Alt_Contact_No nvarchar(100),
    Instruction nvarchar(max),
    Status_Id int
)
GO
CREATE PROCEDURE InsertShipmentAddress @ShipmentAddressId nvarchar(100) = NULL, @AddressTypeId int, @SiteCode nvarchar(100) = NULL, @Name nvarchar(100) = NULL, @Address1 nvarchar(100) = NULL, @Address2 nvarchar(100) = NULL, @Address3 nvarchar(100) = NULL, @Address4 nvarchar(100) = NULL, @Suburb nvarchar(100) = NULL, @City nvarchar(100) = NULL, @Province nvarchar(100) = NULL, @Country nvarchar(100) = NULL, @PostalCode nvarchar(100) = NULL, @Longitude nvarchar(100) = NULL, @Latitude nvarchar(100) = NULL, @ContactName nvarchar(100) = NULL, @ContactTel nvarchar(100) = NULL, @ContactMob nvarchar(100) = NULL, @Email nvarchar(100) = NULL, @AltContactNo nvarchar(100) = NULL, @Instruction nvarchar(max) = NULL, @Status int
AS
INSERT INTO Shipment_Address (Shipment_Address_Id, Address_Type_Id, Site_Code, Name, Address1, Address2, Address3, Address4, Suburb, City, Province, Country, Postal_Code, Longitude, Latitude, Contact_Name, Contact_Tel, Contact_Mob, Email, Alt_Contact_No, Instruction, Status_Id)
VALUES (@ShipmentAddressId, @AddressTypeId, @SiteCode, @Name, @Address1, @Address2, @Address3, @Address4, @Suburb, @City, @Province, @Country, @PostalCode, @Longitude, @Latitude, @ContactName, @ContactTel, @ContactMob, @Email, @AltContactNo, @Instruction, @Status);
SELECT @ShipmentAddressId AS Shipment_Address_Id
GO
CREATE TABLE Shipment (
    Shipment_Id nvarchar(100) PRIMARY KEY,
    Shipment_Reference nvarchar(100),
    Shipment_Level int,
    Shipment_Barcode nvarchar(100),
    Shipment_Date datetime,
    Task_Id nvarchar(100),
    Shipment_Type_Id int,
    Parent_Shipment_Id nvarchar(100),
    Shmt_Sender_Addr_Id nvarchar(100),
    Shmt_Receiver_Addr_Id nvarchar(100),
    Unit_Of_Measure nvarchar(100),
    Expected_Quantity decimal(18,2),
    Company_Id int,
    Service_Type_Id int,
    Weight decimal(18,2),
    Shipment_Status_Id int,
    Is_Active bit,
    Is_Master_Bag bit,
    Shipment_Description nvarchar(max),
    Line_Reference nvarchar(100),
    Picked_Quantity decimal(18,2),
    Loaded_Quantity decimal(18,2),
    Ordered_Quantity decimal(18,2),
    Shipper_Reference nvarchar(100)
)
GO
CREATE PROCEDURE InsertShipment @ShipmentId nvarchar(100) = NULL, @ShipmentRef nvarchar(100) = NULL, @ShipmentLevel int, @ShipmentBarcode nvarchar(100) = NULL, @ShipmentDate datetime, @TaskId nvarchar(100) = NULL, @ShipmentTypeId int = NULL, @ParentShipmentId nvarchar(100) = NULL, @ShmtSenderAddrId nvarchar(100) = NULL, @ShmtReceiverAddrId nvarchar(100) = NULL, @UnitOfMeasure nvarchar(100) = NULL, @ExpectedQty decimal(18,2), @CompanyId int, @ServiceTypeId int, @Weight decimal(18,2) = NULL, @ShmtStatusId int, @IsActive bit, @IsMasterBag bit, @ShmtDesc nvarchar(max) = NULL, @LineRef nvarchar(100) = NULL, @PickedQty decimal(18,2), @LoadedQty decimal(18,2), @OrderedQty decimal(18,2), @ShipperRef nvarchar(100) = NULL
AS
INSERT INTO Shipment (Shipment_Id, Shipment_Reference, Shipment_Level, Shipment_Barcode, Shipment_Date, Task_Id, Shipment_Type_Id, Parent_Shipment_Id, Shmt_Sender_Addr_Id, Shmt_Receiver_Addr_Id, Unit_Of_Measure, Expected_Quantity, Company_Id, Service_Type_Id, Weight, Shipment_Status_Id, Is_Active, Is_Master_Bag, Shipment_Description, Line_Reference, Picked_Quantity, Loaded_Quantity, Ordered_Quantity, Shipper_Reference)
VALUES (@ShipmentId, @ShipmentRef, @ShipmentLevel, @ShipmentBarcode, @ShipmentDate, @TaskId, @ShipmentTypeId, @ParentShipmentId, @ShmtSenderAddrId, @ShmtReceiverAddrId, @UnitOfMeasure, @ExpectedQty, @CompanyId, @ServiceTypeId, @Weight, @ShmtStatusId, @IsActive, @IsMasterBag, @ShmtDesc, @LineRef, @PickedQty, @LoadedQty, @OrderedQty, @ShipperRef)
GO

CREATE TABLE LANRITOR_User (
    LANRITOR_User_Id int PRIMARY KEY,
    Application_User_Id nvarchar(100),
    Name nvarchar(100)
)
GO
CREATE TABLE Region (
    Region_Id int PRIMARY KEY,
    Region_Code nvarchar(100),
    Name nvarchar(100)
)
GO
CREATE TABLE Branch (
    Branch_Id int PRIMARY KEY,
    Branch_Code nvarchar(100),
    Region_Id int
)
GO
CREATE TABLE Configuration (
    Parameter_Name nvarchar(100) PRIMARY KEY,
    Parameter_Value nvarchar(max)
)
GO
CREATE TABLE WebServiceCall (
    LastCallDateTime datetime,
    CallType nvarchar(100)
)
GO
CREATE TABLE Shipment_Type (
    Shipment_Type_Id int PRIMARY KEY,
    Shipment_Type_Code nvarchar(100),
    Description nvarchar(100)
)
GO
CREATE PROCEDURE DeleteManifestRef @manifestRef nvarchar(100) = NULL
AS
DELETE FROM Manifest_Ref WHERE Manifest_Ref = @manifestRef
GO
CREATE PROCEDURE DeleteFullCollManifestByUserID @manifestId nvarchar(100) = NULL, @lanritorUserID int = NULL
AS
DELETE FROM Task WHERE Manifest_Id IN (SELECT Manifest_Id FROM Manifest WHERE Manifest_Id = @manifestId AND LANRITOR_User_Id = @lanritorUserID);
DELETE FROM Manifest WHERE Manifest_Id = @manifestId AND LANRITOR_User_Id = @lanritorUserID
GO
CREATE PROCEDURE HoldManifestByManifestID @manifestId nvarchar(100) = NULL
AS
UPDATE Manifest SET Is_Held = 1 WHERE Manifest_Id = @manifestId
GO
CREATE PROCEDURE getManifestbyID @manifestID nvarchar(100) = NULL
AS
SELECT * FROM Manifest WHERE Manifest_Id = @manifestID
GO
CREATE PROCEDURE GetRouteIdByRouteOrBranchCode @RouteCode nvarchar(100) = NULL, @BranchCode nvarchar(100) = NULL
AS
SELECT TOP 1 Route_Id FROM Route
WHERE Route_Code = @RouteCode OR Region_Id IN (SELECT Region_Id FROM Branch WHERE Branch_Code = @BranchCode)
ORDER BY CASE WHEN Route_Code = @RouteCode THEN 0 ELSE 1 END, Route_Id
GO
CREATE PROCEDURE GetShipmentTypeIdByCode @ShipmentTypeCode nvarchar(100) = NULL
AS
SELECT Shipment_Type_Id FROM Shipment_Type WHERE Shipment_Type_Code = @ShipmentTypeCode
GO
CREATE PROCEDURE getParcelByWaybill @WayBillID nvarchar(100) = NULL
AS
SELECT P.Parcel_Id, P.Barcode, P.Description, P.Parcel_Status_Id AS ParcelStatus
FROM Parcel P INNER JOIN Waybill W ON W.Waybill_Id = P.Waybill_Id
WHERE W.Barcode = @WayBillID
ORDER BY P.Barcode
GO
CREATE PROCEDURE GetWaybillByTask @TaskID nvarchar(100) = NULL
AS
SELECT W.Waybill_Id, W.Barcode, W.Number_Of_Parcels, W.Sender_Name, W.Sender_Contact, W.Sender_Address1, W.Sender_Address2,
    W.Sender_Address3, W.Sender_Address4, W.Sender_Suburb, W.Sender_Town, W.Sender_Country, W.Sender_Postal_Code, W.Sender_Tel,
    T.Shipper_Reference, '' AS Consignment_Type_Code, '' AS Shipment_Is_Insured, '' AS Insured_Value, '' AS Consignee_Site_Code,
    W.Recipient_Name, W.Recipient_Contact, W.Recipient_Address1, W.Recipient_Address2, W.Recipient_Address3, W.Recipient_Address4,
    W.Recipient_Suburb, W.Recipient_Town, W.Recipient_Country, W.Recipient_Postal_Code, W.Recipient_Tel AS Recipient_Tel1,
    '' AS Recipient_Tel2, '' AS Recipient_Tel3, '' AS ContentDescription, ST.Service_Type_Code, W.Special_Instruction, W.Weight
FROM Waybill W LEFT JOIN Task T ON T.Task_Id = @TaskID LEFT JOIN Service_Type ST ON ST.Service_Type_Id = W.Service_Type_Id
WHERE W.Collection_Id = @TaskID OR W.Delivery_Id = @TaskID
ORDER BY W.Barcode
GO
CREATE PROCEDURE GetShipmentWaybillByTask @TaskID nvarchar(100) = NULL
AS
SELECT S.Shipment_Id, S.Shipment_Barcode AS Barcode, CAST(S.Expected_Quantity AS int) AS Number_Of_Parcels, SA.Name AS Sender_Name,
    SA.Contact_Name AS Sender_Contact, SA.Address1 AS Sender_Address1, SA.Address2 AS Sender_Address2, SA.Address3 AS Sender_Address3,
    SA.Address4 AS Sender_Address4, SA.Suburb AS Sender_Suburb, SA.City AS Sender_Town, SA.Country AS Sender_Country,
    SA.Postal_Code AS Sender_Postal_Code, SA.Contact_Tel AS Sender_Tel, S.Shipper_Reference, '' AS Consignment_Type_Code,
    '' AS Shipment_Is_Insured, '' AS Insured_Value, RA.Site_Code AS Consignee_Site_Code, RA.Name AS Recipient_Name,
    RA.Contact_Name AS Recipient_Contact, RA.Address1 AS Recipient_Address1, RA.Address2 AS Recipient_Address2,
    RA.Address3 AS Recipient_Address3, RA.Address4 AS Recipient_Address4, RA.Suburb AS Recipient_Suburb, RA.City AS Recipient_Town,
    RA.Country AS Recipient_Country, RA.Postal_Code AS Recipient_Postal_Code, RA.Contact_Tel AS Recipient_Tel1,
    RA.Contact_Mob AS Recipient_Tel2, RA.Alt_Contact_No AS Recipient_Tel3, S.Shipment_Description AS ContentDescription,
    ST.Service_Type_Code, RA.Instruction AS Special_Instruction, S.Weight
FROM Shipment S LEFT JOIN Shipment_Address SA ON SA.Shipment_Address_Id = S.Shmt_Sender_Addr_Id
    LEFT JOIN Shipment_Address RA ON RA.Shipment_Address_Id = S.Shmt_Receiver_Addr_Id
    LEFT JOIN Service_Type ST ON ST.Service_Type_Id = S.Service_Type_Id
WHERE S.Task_Id = @TaskID AND S.Parent_Shipment_Id IS NULL
ORDER BY S.Shipment_Barcode
GO
CREATE PROCEDURE GetShipmentParcelByParentId @ShipmentId nvarchar(100) = NULL
AS
SELECT Shipment_Barcode AS Barcode, Shipment_Description AS Description, Shipment_Status_Id AS ParcelStatus
FROM Shipment WHERE Parent_Shipment_Id = @ShipmentId
ORDER BY Shipment_Barcode
GO
CREATE TABLE Event (
    Event_Id nvarchar(100) PRIMARY KEY,
    Event_Type_Id int,
    Event_Status_Id int,
    Task_Id nvarchar(100),
    Waybill_Id nvarchar(100),
    Parcel_Id nvarchar(100),
    Shipment_Id nvarchar(100),
    Endorsement_Id nvarchar(100),
    Customer_Feedback_Id nvarchar(100),
    Exception_Type_Code nvarchar(100),
    Company_Id int,
    Event_Datetime datetime,
    POD_Datetime datetime,
    Debrief_Datetime datetime
)
GO
CREATE TABLE Endorsement (
    Endorsement_Id nvarchar(100) PRIMARY KEY,
    Endorsement_Type_Id int,
    Task_Id nvarchar(100),
    Parcel_Id nvarchar(100),
    Signature varbinary(max),
    Image_Type nvarchar(100),
    Comments nvarchar(max),
    Endorsement_Reference nvarchar(100),
    Failure_Reason_Code nvarchar(100),
    Failure_Reason nvarchar(100),
    Failure_Description nvarchar(max),
    Latitude nvarchar(100),
    Longitude nvarchar(100)
)
GO
CREATE TABLE Notification_Detail (
    Notification_Id bigint IDENTITY(1,1) PRIMARY KEY,
    Method nvarchar(100),
    Recipient nvarchar(200),
    Subject nvarchar(200),
    Message nvarchar(max),
    Date_Sent datetime,
    Event_CreatedDateTime datetime
)
GO
CREATE TABLE NotificationAttachment (
    Notification_Attachment_Id int IDENTITY(1,1) PRIMARY KEY,
    Notification_Id bigint,
    Event_Id nvarchar(100)
)
GO
CREATE TABLE Notification_Template (
    Notification_Template_Id int PRIMARY KEY,
    Name nvarchar(100),
    Subject nvarchar(200),
    Body nvarchar(max)
)
GO
CREATE TABLE Notification_Group_Member (
    Template_Id int,
    Member_Name nvarchar(100),
    Email_Address nvarchar(200),
    Mobile_Number nvarchar(100)
)
GO
CREATE TABLE Delivery_Debrief (
    Delivery_Debrief_Id int IDENTITY(1,1) PRIMARY KEY,
    Logged_In_User nvarchar(100),
    Event_Source nvarchar(100),
    Delivery_Manifest_Number nvarchar(100),
    Delivery_Note_Number nvarchar(100),
    Delivery_Note_Reason nvarchar(200),
    Is_DN_Debriefed bit,
    Delivery_Note_Line_Number nvarchar(100),
    Delivery_Note_Line_Reason nvarchar(200),
    Is_DNL_Debriefed bit,
    Is_DNL_Endorsed bit,
    Failed_Quantity decimal(18,2),
    Delivered_Quantity decimal(18,2)
)
GO
CREATE PROCEDURE getNotificationTemplateById @Notification_Template_ID int
AS
SELECT * FROM Notification_Template WHERE Notification_Template_Id = @Notification_Template_ID
GO
CREATE PROCEDURE GetAssignedNotificationGroupMembers @Template_Id int
AS
SELECT * FROM Notification_Group_Member WHERE Template_Id = @Template_Id ORDER BY Member_Name
GO
CREATE PROCEDURE InsertNotification_Detail @method nvarchar(100), @recipient nvarchar(200), @subject nvarchar(200), @Message nvarchar(max),
    @date_Sent datetime, @event_CreateddateTime datetime, @notification_Id bigint OUTPUT
AS
INSERT INTO Notification_Detail (Method, Recipient, Subject, Message, Date_Sent, Event_CreatedDateTime)
VALUES (@method, @recipient, @subject, @Message, @date_Sent, @event_CreateddateTime);
SET @notification_Id = SCOPE_IDENTITY()
GO
CREATE PROCEDURE getImageDatabyEventID @EventID nvarchar(100) = NULL
AS
SELECT EN.Endorsement_Id, EN.Image_Type, EN.Signature AS Image_Data
FROM Event E INNER JOIN Endorsement EN ON EN.Endorsement_Id = E.Endorsement_Id
WHERE E.Event_Id = @EventID
GO
CREATE PROCEDURE GetLanritorUsers
AS
SELECT * FROM LANRITOR_User ORDER BY LANRITOR_User_Id
GO
CREATE PROCEDURE getPod @DateofPOD datetime
AS
SELECT E.Event_Id, E.Event_Status_Id, E.Task_Id, W.Barcode AS Waybill, E.Waybill_Id, E.Parcel_Id, E.Event_Datetime, E.POD_Datetime, EN.Signature, EN.Comments
FROM Event E LEFT JOIN Waybill W ON W.Waybill_Id = E.Waybill_Id LEFT JOIN Endorsement EN ON EN.Endorsement_Id = E.Endorsement_Id
WHERE E.Event_Datetime >= @DateofPOD
ORDER BY E.Event_Id
GO
CREATE PROCEDURE getPodPending @DateofPOD datetime
AS
SELECT E.Event_Id, E.Event_Status_Id, E.Task_Id, W.Barcode AS Waybill, E.Waybill_Id, E.Parcel_Id, E.Event_Datetime, EN.Signature, EN.Comments
FROM Event E LEFT JOIN Waybill W ON W.Waybill_Id = E.Waybill_Id LEFT JOIN Endorsement EN ON EN.Endorsement_Id = E.Endorsement_Id
WHERE E.Event_Datetime >= @DateofPOD AND E.Event_Status_Id = 1
ORDER BY E.Event_Id
GO
CREATE PROCEDURE getLinkedIdentityNumbers @DateofPOD datetime
AS
SELECT DISTINCT T.Task_Id, T.Identity_Number
FROM Task T INNER JOIN Event E ON E.Task_Id = T.Task_Id
WHERE T.Identity_Number IS NOT NULL AND E.Event_Datetime >= @DateofPOD
ORDER BY T.Task_Id
GO
CREATE PROCEDURE getEvent @Event_Datetime datetime, @companyId int
AS
SELECT * FROM Event WHERE Event_Datetime >= @Event_Datetime AND Company_Id = @companyId ORDER BY Event_Id
GO
CREATE PROCEDURE updateLinkedIdentityNumbers @TaskID nvarchar(100) = NULL, @IdentityNumber nvarchar(100) = NULL
AS
UPDATE Task SET Identity_Number = @IdentityNumber WHERE Task_Id = @TaskID
GO
CREATE PROCEDURE UpdatePOD @WaybillID nvarchar(100) = NULL
AS
UPDATE Event SET Event_Status_Id = 3, POD_Datetime = GETDATE() WHERE Waybill_Id = @WaybillID
GO
CREATE PROCEDURE UpdatePODStatus @WaybillID nvarchar(100) = NULL, @StatusID int
AS
UPDATE Event SET Event_Status_Id = @StatusID WHERE Waybill_Id = @WaybillID
GO
CREATE PROCEDURE GetShipmentbyShipmentId @ShipmentID nvarchar(100) = NULL
AS
SELECT * FROM Shipment WHERE Shipment_Id = @ShipmentID
GO
CREATE PROCEDURE getEndorsementsforeDocs
AS
SELECT EN.Signature, EN.Endorsement_Id, W.Barcode, E.Event_Datetime, EN.Comments, T.Customer_Code, T.Identity_Number, EN.Latitude,
    EN.Longitude, S.Shipment_Reference, S.Shipment_Type_Id, T.Task_Profile
FROM Event E INNER JOIN Endorsement EN ON EN.Endorsement_Id = E.Endorsement_Id INNER JOIN Task T ON T.Task_Id = E.Task_Id
    LEFT JOIN Waybill W ON W.Waybill_Id = E.Waybill_Id LEFT JOIN Shipment S ON S.Shipment_Id = E.Shipment_Id
WHERE E.Event_Type_Id = 34 AND E.Event_Status_Id = 1
ORDER BY EN.Endorsement_Id
GO
CREATE PROCEDURE UpdateEdocsEventStatus @ShipmentBarCode nvarchar(100) = NULL, @EventStatusId int
AS
UPDATE Event SET Event_Status_Id = @EventStatusId
WHERE Event_Type_Id = 34 AND Task_Id IN (SELECT Task_Id FROM Shipment WHERE Shipment_Barcode = @ShipmentBarCode)
GO
CREATE PROCEDURE Flite.GetDeliveryDebrief
AS
SELECT E.Event_Id, T.Manifest_Id AS Delivery_Manifest_Number, T.TaskReference AS Delivery_Note_Number, E.Parcel_Id,
    E.Exception_Type_Code, E.Event_Datetime
FROM Event E INNER JOIN Task T ON T.Task_Id = E.Task_Id
WHERE E.Event_Status_Id = 1 AND T.Task_Type_Id = 2
ORDER BY E.Event_Id
GO
CREATE PROCEDURE Flite.DebriefDeliveryManifest @LoggedInUser nvarchar(100) = NULL, @EventSource nvarchar(100) = NULL, @DeliveryManifestNumber nvarchar(100) = NULL,
    @DeliveryNoteNumber nvarchar(100) = NULL, @DeliveryNoteReason nvarchar(200) = NULL, @IsDNDebriefed bit, @DeliveryNoteLineNumber nvarchar(100) = NULL,
    @DeliveryNoteLineReason nvarchar(200) = NULL, @IsDNLDebriefed bit, @IsDNLEndorsed bit, @FailedQuantity decimal(18,2), @DeliveredQuantity decimal(18,2)
AS
INSERT INTO Delivery_Debrief (Logged_In_User, Event_Source, Delivery_Manifest_Number, Delivery_Note_Number, Delivery_Note_Reason, Is_DN_Debriefed,
    Delivery_Note_Line_Number, Delivery_Note_Line_Reason, Is_DNL_Debriefed, Is_DNL_Endorsed, Failed_Quantity, Delivered_Quantity)
VALUES (@LoggedInUser, @EventSource, @DeliveryManifestNumber, @DeliveryNoteNumber, @DeliveryNoteReason, @IsDNDebriefed,
    @DeliveryNoteLineNumber, @DeliveryNoteLineReason, @IsDNLDebriefed, @IsDNLEndorsed, @FailedQuantity, @DeliveredQuantity)
GO
-- Names of parcel and shipment statuses (Endorsed, Scanned Depot, Cancelled, Returned, ...).
CREATE TABLE Status (
    Status_Id int PRIMARY KEY,
    Description nvarchar(100)
)
GO
-- Event_Type is the kind of event: SOT (start of task), EOT (end of task) or EDIT (waybill edited).
CREATE TABLE Event_Type (
    Event_Type_Id int PRIMARY KEY,
    Event_Type nvarchar(100),
    Event_Code nvarchar(100),
    Event_Description nvarchar(200)
)
GO
CREATE TABLE Suburb (
    Postal_Code nvarchar(100),
    Suburb_Name nvarchar(100)
)
GO
-- Events of collection tasks whose collection manifest is gone are set aside as debriefed.
CREATE PROCEDURE ValidCollManifest
AS
UPDATE Event SET Event_Status_Id = 2, Debrief_Datetime = GETDATE()
WHERE Event_Status_Id = 1
    AND Task_Id IN (SELECT Task_Id FROM Task WHERE Manifest_Id LIKE 'C%' AND Manifest_Id NOT IN (SELECT Manifest_Id FROM Manifest))
GO
CREATE PROCEDURE getDebriefCollManifest
AS
SELECT T.Manifest_Id, CASE WHEN T.Is_Direct_Delivery = 1 THEN 'YES' ELSE 'NO' END AS DirectDelivery, B.Branch_Code AS OrginCode,
    U.Application_User_Id AS Driver_Code, T.Task_Id, T.Task_Profile, T.TaskReference, E.Event_Type_Id, T.Postal_Code, ST.Service_Type_Code,
    E.Event_Datetime, M.DebriefBranchCode, E.Exception_Type_Code, T.Cash_Amount AS CashAmount, T.Identity_Number AS IDnumber,
    T.Cost_Centre AS CostCentre
FROM Event E INNER JOIN Task T ON T.Task_Id = E.Task_Id INNER JOIN Manifest M ON M.Manifest_Id = T.Manifest_Id
    LEFT JOIN Branch B ON B.Branch_Id = M.Branch_Id LEFT JOIN LANRITOR_User U ON U.LANRITOR_User_Id = M.LANRITOR_User_Id
    LEFT JOIN Service_Type ST ON ST.Service_Type_Id = T.Service_Type_Id
WHERE E.Event_Status_Id = 1 AND T.Manifest_Id LIKE 'C%'
ORDER BY T.Task_Id, E.Event_Id
GO
-- Ad-hoc collections are tasks of type 3; their shipments carry the collection.
CREATE PROCEDURE GetAdhocCollManifest
AS
SELECT DISTINCT T.Task_Id AS TaskId, B.Branch_Code AS BranchCode, R.Route_Code AS RouteCode, M.Manifest_Date AS ManifestDate,
    M.Registration_No AS VehicleCode, U.Application_User_Id AS DriverCode
FROM Task T INNER JOIN Manifest M ON M.Manifest_Id = T.Manifest_Id LEFT JOIN Branch B ON B.Branch_Id = M.Branch_Id
    LEFT JOIN Route R ON R.Route_Id = M.Route_Id LEFT JOIN LANRITOR_User U ON U.LANRITOR_User_Id = M.LANRITOR_User_Id
WHERE T.Task_Type_Id = 3 AND T.Task_Id IN (SELECT Task_Id FROM Event WHERE Event_Status_Id = 1)
ORDER BY T.Task_Id
GO
CREATE PROCEDURE getAdhocColl
AS
SELECT S.Shipment_Barcode AS waybillNumber, T.Account_Name AS accountReference, S.Shipment_Date AS collectionDate, SA.Name AS consignorName,
    SA.Address1 AS collectionStreet, SA.Suburb AS collectionSuburb, SA.Postal_Code AS collectionPostalCode,
    SA.Contact_Name AS collectionContactPerson, SA.Contact_Tel AS collectionContactNumber, RA.Name AS consigneeName,
    RA.Address1 AS deliveryBuilding, RA.Address2 AS deliveryStreet, RA.Suburb AS deliverySuburb, RA.City AS deliveryCity,
    RA.Postal_Code AS deliveryPostalCode, RA.Contact_Name AS deliveryContactPerson, RA.Contact_Tel AS deliveryContactNumber,
    ST.Service_Type_Code AS serviceTypeCode, T.Manifest_Id AS manifestReference, S.Shipment_Id
FROM Shipment S INNER JOIN Task T ON T.Task_Id = S.Task_Id
    LEFT JOIN Shipment_Address SA ON SA.Shipment_Address_Id = S.Shmt_Sender_Addr_Id
    LEFT JOIN Shipment_Address RA ON RA.Shipment_Address_Id = S.Shmt_Receiver_Addr_Id
    LEFT JOIN Service_Type ST ON ST.Service_Type_Id = S.Service_Type_Id
WHERE T.Task_Type_Id = 3 AND S.Parent_Shipment_Id IS NULL AND T.Task_Id IN (SELECT Task_Id FROM Event WHERE Event_Status_Id = 1)
ORDER BY S.Shipment_Barcode
GO
CREATE PROCEDURE getAdhocParcelShipment @ShipmentId nvarchar(100)
AS
SELECT Shipment_Barcode AS ParcelNumber FROM Shipment WHERE Parent_Shipment_Id = @ShipmentId ORDER BY Shipment_Barcode
GO
CREATE PROCEDURE getSuburbByPostalCode @PostalCode nvarchar(100) = NULL
AS
SELECT Suburb_Name FROM Suburb WHERE Postal_Code = @PostalCode
GO
CREATE PROCEDURE getDeliverySheetDebrief
AS
SELECT E.Event_Type_Id, E.Event_Id, SType.Shipment_Type_Code AS Shipment_Type, S.Shipment_Reference, PType.Shipment_Type_Code AS ParentShmtType,
    PS.Shipment_Reference AS ParentShmtRef, SStatus.Description AS Shipment_Status, ISNULL(T.Task_Type_Id, 0) AS Task_Type_Id, T.Task_Profile,
    ISNULL(S.Expected_Quantity, 0) AS Expected_Quantity, ISNULL(S.Loaded_Quantity, 0) AS Actual_Quantity,
    CASE WHEN E.Endorsement_Id IS NULL THEN 0 ELSE ISNULL(S.Expected_Quantity, 0) - ISNULL(S.Loaded_Quantity, 0) END AS Endorsed_Quantity,
    T.Manifest_Id, ISNULL(P.Barcode, '') AS Parcel_Id, E.Exception_Type_Code, PStatus.Description AS ParcelStatus, T.Cash_Amount AS CashAmount,
    '' AS Mpesa, T.Cost_Centre AS CostCentre, T.Identity_Number AS IDNumber, U.Application_User_Id AS Driver_Code, T.Task_Id, T.TaskReference,
    E.Waybill_Id, E.Shipment_Id, E.Event_Datetime
FROM Event E INNER JOIN Task T ON T.Task_Id = E.Task_Id LEFT JOIN Manifest M ON M.Manifest_Id = T.Manifest_Id
    LEFT JOIN LANRITOR_User U ON U.LANRITOR_User_Id = M.LANRITOR_User_Id
    LEFT JOIN Parcel P ON P.Parcel_Id = E.Parcel_Id LEFT JOIN Status PStatus ON PStatus.Status_Id = P.Parcel_Status_Id
    LEFT JOIN Shipment S ON S.Shipment_Id = E.Shipment_Id LEFT JOIN Shipment_Type SType ON SType.Shipment_Type_Id = S.Shipment_Type_Id
    LEFT JOIN Status SStatus ON SStatus.Status_Id = S.Shipment_Status_Id LEFT JOIN Shipment PS ON PS.Shipment_Id = S.Parent_Shipment_Id
    LEFT JOIN Shipment_Type PType ON PType.Shipment_Type_Id = PS.Shipment_Type_Id
WHERE E.Event_Status_Id = 1 AND T.Manifest_Id LIKE 'D%'
ORDER BY T.Task_Id, P.Barcode, E.Event_Id
GO
CREATE PROCEDURE GetExceptionByShipment @ShipmentRef nvarchar(100) = NULL
AS
SELECT E.Exception_Type_Code FROM Event E INNER JOIN Shipment S ON S.Shipment_Id = E.Shipment_Id
WHERE S.Shipment_Reference = @ShipmentRef AND E.Exception_Type_Code IS NOT NULL
GO
CREATE PROCEDURE getExceptionByParcel @ParcelID nvarchar(100) = NULL
AS
SELECT E.Exception_Type_Code FROM Event E INNER JOIN Parcel P ON P.Parcel_Id = E.Parcel_Id
WHERE P.Barcode = @ParcelID AND E.Exception_Type_Code IS NOT NULL
GO
CREATE PROCEDURE UpdateTaskReference @ShipmentBarcode nvarchar(100) = NULL, @TaskReference nvarchar(100) = NULL
AS
UPDATE Shipment SET Task_Id = (SELECT MAX(Task_Id) FROM Task WHERE TaskReference = @TaskReference) WHERE Shipment_Barcode = @ShipmentBarcode
    AND EXISTS (SELECT Task_Id FROM Task WHERE TaskReference = @TaskReference)
GO
CREATE PROCEDURE GetEditWaybillDebrief
AS
SELECT W.Barcode AS WaybillNumber, W.Waybill_Date, ST.Service_Type_Code AS ServiceType, W.Sender_Name AS ConsignorName,
    W.Sender_Address1 AS ConsignorBuilding, W.Sender_Address2 AS ConsignorStreet, W.Sender_Suburb AS ConsignorSuburb,
    W.Sender_Town AS ConsignorCity, W.Sender_Postal_Code AS ConsignorPostalCode, W.Sender_Contact AS ConsignorContactName,
    W.Sender_Tel AS ConsignorContactTel, W.Number_Of_Parcels AS NumberOfItems, '' AS ConsigneeSite, W.Recipient_Name AS ConsigneeName,
    W.Recipient_Address1 AS ConsigneeBuilding, W.Recipient_Address2 AS ConsigneeStreet, W.Recipient_Suburb AS ConsigneeSuburb,
    W.Recipient_Town AS ConsigneeCity, W.Recipient_Postal_Code AS ConsigneePostalCode, W.Recipient_Contact AS ConsigneeContactName,
    W.Recipient_Tel AS ConsigneeContactTel, E.Task_Id, W.Weight
FROM Event E INNER JOIN Event_Type ET ON ET.Event_Type_Id = E.Event_Type_Id INNER JOIN Waybill W ON W.Waybill_Id = E.Waybill_Id
    LEFT JOIN Service_Type ST ON ST.Service_Type_Id = W.Service_Type_Id
WHERE ET.Event_Type = 'EDIT' AND E.Event_Status_Id = 1
ORDER BY W.Barcode
GO
CREATE PROCEDURE GetMobileEventDebrief
AS
SELECT E.Event_Id, ET.Event_Type, ET.Event_Code, ET.Event_Description, E.Event_Datetime AS Event_DateTime, B.Branch_Code, R.Route_Code,
    U.Application_User_Id AS Driver_Code, T.Task_Profile, E.Event_Type_Id, T.Manifest_Id, E.Task_Id, E.Endorsement_Id, E.Customer_Feedback_Id,
    E.Shipment_Id, E.Waybill_Id, E.Parcel_Id, T.Manifest_Id AS Manifest_Ref, M.Manifest_Date, 0 AS Total_Volume, T.Route_Seq AS Line_Number,
    CASE WHEN T.Is_Direct_Delivery = 1 THEN 'YES' ELSE 'NO' END AS Direct_Delivery, T.Manifest_Id AS Delivery_Manifest_Number
FROM Event E INNER JOIN Event_Type ET ON ET.Event_Type_Id = E.Event_Type_Id LEFT JOIN Task T ON T.Task_Id = E.Task_Id
    LEFT JOIN Manifest M ON M.Manifest_Id = T.Manifest_Id LEFT JOIN Branch B ON B.Branch_Id = M.Branch_Id
    LEFT JOIN Route R ON R.Route_Id = M.Route_Id LEFT JOIN LANRITOR_User U ON U.LANRITOR_User_Id = M.LANRITOR_User_Id
WHERE ET.Event_Type = 'EOT' AND E.Event_Status_Id = 1
ORDER BY E.Event_Id
GO
CREATE PROCEDURE GetSOTEventDebrief
AS
SELECT T.Manifest_Id AS ManifestNumber, E.Event_Id, ET.Event_Type, ET.Event_Code, ET.Event_Description, E.Event_Datetime AS Event_DateTime,
    B.Branch_Code
FROM Event E INNER JOIN Event_Type ET ON ET.Event_Type_Id = E.Event_Type_Id LEFT JOIN Task T ON T.Task_Id = E.Task_Id
    LEFT JOIN Manifest M ON M.Manifest_Id = T.Manifest_Id LEFT JOIN Branch B ON B.Branch_Id = M.Branch_Id
WHERE ET.Event_Type = 'SOT' AND E.Event_Status_Id = 1
ORDER BY E.Event_Id
GO
CREATE PROCEDURE UpdateEventByParcelNumber @ParcelNumber nvarchar(100) = NULL
AS
UPDATE Event SET Event_Status_Id = 2, Debrief_Datetime = GETDATE() WHERE Parcel_Id IN (SELECT Parcel_Id FROM Parcel WHERE Barcode = @ParcelNumber)
GO
CREATE PROCEDURE GetEndorsementByTaskId @ParcelId nvarchar(100) = NULL, @TaskId nvarchar(100) = NULL, @EventTypeId int
AS
SELECT Endorsement_Id AS Endorsement_ID, Image_Type, Comments AS Endorsement_Comment, Endorsement_Reference, Failure_Reason_Code,
    Failure_Reason, Failure_Description
FROM Endorsement
WHERE Task_Id = @TaskId AND Endorsement_Type_Id = @EventTypeId AND (ISNULL(@ParcelId, '') = '' OR Parcel_Id = @ParcelId)
ORDER BY Endorsement_Id
GO
CREATE PROCEDURE GetWaybillById @WaybillId nvarchar(100) = NULL
AS
SELECT W.Waybill_Id, W.Barcode AS Waybill_Number, W.Waybill_Date, WS.Description AS Waybill_Status, ST.Service_Type_Code AS Service_Type,
    T.Shipper_Reference, T.Cost_Centre, T.Identity_Number, 0 AS Total_Bags, 1 AS Total_Waybills, W.Number_Of_Parcels AS Total_Parcels,
    W.Weight AS Total_Mass, 0 AS Total_Volume, '' AS Consignor_Site_Code, W.Sender_Name AS Consignor_Name,
    W.Sender_Address1 AS Consignor_Building, W.Sender_Address2 AS Consignor_Street, W.Sender_Suburb AS Consignor_Suburb,
    W.Sender_Town AS Consignor_City, W.Sender_Postal_Code AS Consignor_Post_Code, W.Sender_Contact AS Consignor_Contact,
    W.Sender_Tel AS Consignor_Tel, '' AS Consignor_Cell, '' AS Sending_Instructions, T.Cash_Amount AS Collection_Amount_Required,
    T.Cash_Amount AS Expected_Collection_Amount, T.Actual_Payment_Amount AS Actual_Collection_Amount, '' AS Consignee_Site_Code,
    W.Recipient_Name AS Consignee_Name, W.Recipient_Address1 AS Consignee_Building, W.Recipient_Address2 AS Consignee_Street,
    W.Recipient_Suburb AS Consignee_Suburb, W.Recipient_Town AS Consignee_City, W.Recipient_Postal_Code AS Consignee_Post_Code,
    W.Recipient_Contact AS Consignee_Contact_Name, W.Recipient_Tel AS Consignee_Tel, '' AS Consignee_Cell,
    W.Special_Instruction AS Receiving_Instructions, T.Actual_Payment_Amount AS Actual_Delivery_Amount
FROM Waybill W LEFT JOIN Status WS ON WS.Status_Id = W.Waybill_Status_Id LEFT JOIN Service_Type ST ON ST.Service_Type_Id = W.Service_Type_Id
    LEFT JOIN Task T ON T.Task_Id = W.Delivery_Id
WHERE W.Waybill_Id = @WaybillId
GO
CREATE PROCEDURE GetParcelById @ParcelId nvarchar(100) = NULL
AS
SELECT P.Barcode AS Parcel_Number, 0 AS Parcel_Mass, 0 AS Parcel_Length, 0 AS Parcel_Width, 0 AS Parcel_Height, S.Description AS Parcel_Status
FROM Parcel P LEFT JOIN Status S ON S.Status_Id = P.Parcel_Status_Id
WHERE P.Parcel_Id = @ParcelId
GO
CREATE PROCEDURE GetParcelByWaybillId @WaybillId nvarchar(100) = NULL
AS
SELECT P.Barcode AS Parcel_Number, 0 AS Parcel_Mass, 0 AS Parcel_Length, 0 AS Parcel_Width, 0 AS Parcel_Height, S.Description AS Parcel_Status
FROM Parcel P LEFT JOIN Status S ON S.Status_Id = P.Parcel_Status_Id
WHERE P.Waybill_Id = @WaybillId AND ISNULL(S.Description, '') <> 'Cancelled'
ORDER BY P.Barcode
GO
CREATE PROCEDURE GetCancelledParcelByWaybillId @WaybillId nvarchar(100) = NULL
AS
SELECT P.Barcode AS Parcel_Number, 0 AS Parcel_Mass, 0 AS Parcel_Length, 0 AS Parcel_Width, 0 AS Parcel_Height, S.Description AS Parcel_Status
FROM Parcel P INNER JOIN Status S ON S.Status_Id = P.Parcel_Status_Id
WHERE P.Waybill_Id = @WaybillId AND S.Description = 'Cancelled'
ORDER BY P.Barcode
GO
CREATE PROCEDURE GetShipmentParcelById @ShipmentId nvarchar(100) = NULL
AS
SELECT C.Shipment_Barcode AS Parcel_Number, C.Weight AS Parcel_Mass, 0 AS Parcel_Length, 0 AS Parcel_Width, 0 AS Parcel_Height,
    S.Description AS Parcel_Status
FROM Shipment C LEFT JOIN Status S ON S.Status_Id = C.Shipment_Status_Id
WHERE C.Parent_Shipment_Id = @ShipmentId
ORDER BY C.Shipment_Barcode
GO
CREATE PROCEDURE GetEOTShipmentById @ShipmentId nvarchar(100) = NULL
AS
SELECT S.Shipment_Level, SType.Shipment_Type_Code AS Shipment_Type, S.Shipment_Reference, PType.Shipment_Type_Code AS ParentShmtType,
    PS.Shipment_Reference AS ParentShmtRef
FROM Shipment S LEFT JOIN Shipment_Type SType ON SType.Shipment_Type_Id = S.Shipment_Type_Id
    LEFT JOIN Shipment PS ON PS.Shipment_Id = S.Parent_Shipment_Id LEFT JOIN Shipment_Type PType ON PType.Shipment_Type_Id = PS.Shipment_Type_Id
WHERE S.Shipment_Id = @ShipmentId
GO
CREATE PROCEDURE GetEOTShipmentByTaskId @TaskId nvarchar(100) = NULL
AS
SELECT S.Shipment_Level, SType.Shipment_Type_Code AS Shipment_Type, S.Shipment_Reference, PType.Shipment_Type_Code AS ParentShmtType,
    PS.Shipment_Reference AS ParentShmtRef
FROM Shipment S LEFT JOIN Shipment_Type SType ON SType.Shipment_Type_Id = S.Shipment_Type_Id
    LEFT JOIN Shipment PS ON PS.Shipment_Id = S.Parent_Shipment_Id LEFT JOIN Shipment_Type PType ON PType.Shipment_Type_Id = PS.Shipment_Type_Id
WHERE S.Task_Id = @TaskId
ORDER BY S.Shipment_Reference
GO
CREATE PROCEDURE GetEOTCOLLShipmentByTaskId @TaskId nvarchar(100) = NULL
AS
SELECT S.Shipment_Level, SType.Shipment_Type_Code AS Shipment_Type, S.Shipment_Reference, '' AS ParentShmtType, '' AS ParentShmtRef
FROM Shipment S LEFT JOIN Shipment_Type SType ON SType.Shipment_Type_Id = S.Shipment_Type_Id
WHERE S.Task_Id = @TaskId AND S.Parent_Shipment_Id IS NULL
ORDER BY S.Shipment_Reference
GO
CREATE PROCEDURE GetEOTShipmenTDELRETById @TaskId nvarchar(100) = NULL
AS
SELECT S.Shipment_Level, SType.Shipment_Type_Code AS Shipment_Type, S.Shipment_Reference, PType.Shipment_Type_Code AS ParentShmtType,
    PS.Shipment_Reference AS ParentShmtRef
FROM Shipment S INNER JOIN Status St ON St.Status_Id = S.Shipment_Status_Id LEFT JOIN Shipment_Type SType ON SType.Shipment_Type_Id = S.Shipment_Type_Id
    LEFT JOIN Shipment PS ON PS.Shipment_Id = S.Parent_Shipment_Id LEFT JOIN Shipment_Type PType ON PType.Shipment_Type_Id = PS.Shipment_Type_Id
WHERE S.Task_Id = @TaskId AND St.Description = 'Returned'
ORDER BY S.Shipment_Reference
GO
