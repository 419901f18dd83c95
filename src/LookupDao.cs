/*
 * Maps business objects and call details to SqlParameter arrays and hands each array to Db.Insert
 * with a name string. The six list methods build one array per item and make one Db.Insert call
 * per item, in the order the list enumerates. The three logging methods each build a single array
 * from their arguments. Every method catches all exceptions, so none reach the caller. Only
 * InsertWSCallLog reports an outcome, by returning Db.Insert's value or false. The class holds no
 * fields, so calls share no state and need no particular order.
 */
using System;
using System.Data.SqlClient;
using LANRITOR.BusinessLayer.BusinessObjects;
using System.Collections.Generic;

namespace LANRITOR.DataLayer.DataObjects
{
    /// <summary>
    /// Has no fields or constructor logic, so a fresh instance per call behaves the same as a
    /// shared one.
    /// </summary>
    public class LookupDao
    {
        /// <summary>
        /// Makes one Db.Insert call per Route, all with the name "InsertRoute"; three routes give
        /// three calls, each with its own 12-element array.
        /// </summary>
        public void InsertRoute(IList<Route> lstroute)
        {
            // Any exception here, including one from a null list or a null item, is swallowed.
            // Items before the failing one have already been passed to Db.Insert and items after
            // it are skipped, and the caller gets no sign of which.
            try
            {
                // An empty list makes no calls. A null list throws as enumeration starts and is
                // caught below, so it makes no calls either.
                foreach (Route route in lstroute)
                {
                    // Each property value is passed as-is, with no conversion here; a null string
                    // property becomes a parameter whose Value is null rather than DBNull.Value.
                    SqlParameter[] parameters = new SqlParameter[] { 
                       new SqlParameter("@routeId",route.RouteId), 
                       new SqlParameter("@regionId",route.RegionId),
                       new SqlParameter("@name",route.Name),
                       new SqlParameter("@routeCode",route.RouteCode),
                       new SqlParameter("@lanritorUserId",route.LanritorUserId),
                       new SqlParameter("@driverAssistantRequired",route.DriverAssistantRequired), 
                       new SqlParameter("@planningAuthorisationRequired",route.PlanningAuthorisationRequired),
                       new SqlParameter("@minutesPerTaskAverage",route.MinutesPerTaskAverage),
                       new SqlParameter("@connectionIntervalMinutes",route.ConnectionIntervalMinutes),
                       new SqlParameter("@kmsPerDayAverage",route.KmsPerDayAverage), 
                       new SqlParameter("@baseToTaskStartMinutesAverage",route.BaseToTaskStartMinutesAverage),
                       new SqlParameter("@routeColour",route.RouteColour)
                    };
                    // The array is rebuilt on every pass, so no SqlParameter object is handed to
                    // Db.Insert twice.
                    Db.Insert("InsertRoute", parameters);
                }
            }
            catch { }
        }

        /// <summary>
        /// Same per-item pattern as InsertRoute, written with the fully qualified ServiceType so
        /// this name cannot clash with any other ServiceType in scope.
        /// </summary>
        public  void InsertServiceType(IList<LANRITOR.BusinessLayer.BusinessObjects.ServiceType> lstserviceType)
        {
            try
            {
                foreach (LANRITOR.BusinessLayer.BusinessObjects.ServiceType sType in lstserviceType)
                {
                    // Fifteen values, one per ServiceType property. The two waybill flags have the
                    // same parameter names as those InsertCompany sends, so these flags appear at
                    // both service type and company level.
                    SqlParameter[] parameters = new SqlParameter[] { 
                       new SqlParameter("@serviceTypeId",sType.ServiceTypeId), 
                       new SqlParameter("@taskTypeId",sType.TaskTypeId),
                       new SqlParameter("@name",sType.Name),
                       new SqlParameter("@description",sType.Description),
                       new SqlParameter("@colourId",sType.ColourId),
                       new SqlParameter("@serviceTypeSequence",sType.ServiceTypeSequence), 
                       new SqlParameter("@serviceTypeCode",sType.ServiceTypeCode),
                       new SqlParameter("@possibleNumberOfTasks",sType.PossibleNumberOfTasks),
                       new SqlParameter("@yOffsetPositionInSet",sType.YOffsetPositionInSet),
                       new SqlParameter("@xOffsetPosition",sType.XOffsetPosition), 
                       new SqlParameter("@wrapTasks",sType.WrapTasks),
                       new SqlParameter("@cutOffTimeAdvertised",sType.CutOffTimeAdvertised),
                       new SqlParameter("@companyId",sType.CompanyId), 
                       new SqlParameter("@waybillIsFirstParcelSingle",sType.WaybillIsFirstParcelSingle),
                       new SqlParameter("@waybillIsFirstParcelMultiple",sType.WaybillIsFirstParcelMultiple)
                    };
                    // Each Db.Insert result is ignored, so a false return is indistinguishable
                    // from success for the caller.
                    Db.Insert("InsertServiceType", parameters);
                }
            }
            catch { }
        }

        /// <summary>
        /// A failure on one vehicle stops the loop, so later vehicles in the list are not passed
        /// on.
        /// </summary>
        public  void InsertVehicle(IList<Vehicle> lstvehicle)
        {
            try
            {
                foreach (Vehicle vehicle in lstvehicle)
                {
                    // Eight values. Unlike the other list methods, no id of the item itself is
                    // sent; RegistrationNo and FleetNo come first, and VehicleProfileId, CompanyId
                    // and VehicleTypeId link the vehicle to other records.
                    SqlParameter[] parameters = new SqlParameter[] { 
                        new SqlParameter("@registrationNo",vehicle.RegistrationNo),
                        new SqlParameter("@fleetNo",vehicle.FleetNo),
                        new SqlParameter("@vehicleProfileId",vehicle.VehicleProfileId),
                        new SqlParameter("@companyId",vehicle.CompanyId), 
                        new SqlParameter("@isActive",vehicle.IsActive),
                        new SqlParameter("@vehicleTypeId",vehicle.VehicleTypeId),
                        new SqlParameter("@lastOdometerReading",vehicle.LastOdometerReading), 
                        new SqlParameter("@odometerReadingQuestionId",vehicle.OdometerReadingQuestionId)
                    };
                    Db.Insert("InsertVehicle", parameters);
                }
            }
            catch { }
        }

        /// <summary>
        /// Same per-item pattern; an empty list makes no calls.
        /// </summary>
        public  void InsertVehicleType(IList<VehicleType> lstvehicleType)
        {
            try
            {
                foreach (VehicleType vehicleType in lstvehicleType)
                {
                    // Four values, with CompanyId tying the type to a company as Vehicle and
                    // ServiceType do.
                    SqlParameter[] parameters = new SqlParameter[] { 
                        new SqlParameter("@vehicleTypeId",vehicleType.VehicleTypeId),
                        new SqlParameter("@name",vehicleType.Name),
                        new SqlParameter("@description",vehicleType.Description),
                        new SqlParameter("@companyId",vehicleType.CompanyId)
                    };
                    Db.Insert("InsertVehicleType", parameters);
                }
            }
            catch { }
        }

        /// <summary>
        /// One Db.Insert call per Company; with 49 values each, this array is by far the largest
        /// built in this class.
        /// </summary>
        public  void InsertCompany(IList<Company> lstcompany)
        {
            try
            {
                foreach (Company company in lstcompany)
                {
                    // Forty-nine parameters, one per Company property, listed by hand. A new
                    // Company setting therefore needs its own SqlParameter line here, or it is
                    // never sent. Strings such as MobileTaskListSQL and Disclaimer are passed as
                    // values, not built into any command text here.
                    SqlParameter[] parameters = new SqlParameter[] {
                        new SqlParameter("@companyId",company.CompanyId),
                        new SqlParameter("@name",company.Name),
                        new SqlParameter("@lanritorServer",company.LanritorServer), 
                        new SqlParameter("@webserviceURL",company.WebserviceURL),
                        new SqlParameter("@softwareVersionId",company.SoftwareVersionId),
                        new SqlParameter("@brandImageLocation",company.BrandImageLocation),
                        new SqlParameter("@companyCode",company.CompanyCode),
                        new SqlParameter("@waybillIsFirstParcelSingle",company.WaybillIsFirstParcelSingle),
                        new SqlParameter("@waybillIsFirstParcelMultiple",company.WaybillIsFirstParcelMultiple),
                        new SqlParameter("@endorsementRequiresPassword",company.EndorsementRequiresPassword), 
                        new SqlParameter("@mobileTaskListSQL",company.MobileTaskListSQL),
                        new SqlParameter("@barcodeValidationWaybill",company.BarcodeValidationWaybill),
                        new SqlParameter("@barcodeValidationParcel",company.BarcodeValidationParcel), 
                        new SqlParameter("@paymentDiscrepancyRequiresEndorsement",company.PaymentDiscrepancyRequiresEndorsement),
                        new SqlParameter("@postalCodeValidationRequired",company.PostalCodeValidationRequired),
                        new SqlParameter("@postalCodeSearchLimit",company.PostalCodeSearchLimit),
                        new SqlParameter("@barcodeGenerationAllowed",company.BarcodeGenerationAllowed), 
                        new SqlParameter("@defaultParcelsPerWaybill",company.DefaultParcelsPerWaybill),
                        new SqlParameter("@incorrectScanRequiresEndorsement",company.IncorrectScanRequiresEndorsement),
                        new SqlParameter("@showSpecialInstructions",company.ShowSpecialInstructions), 
                        new SqlParameter("@acceptNotificationsOnReceival",company.AcceptNotificationsOnReceival),
                        new SqlParameter("@reallocateTaskBeforeConfirm",company.ReallocateTaskBeforeConfirm),
                        new SqlParameter("@reallocateTaskAfterScanIn",company.ReallocateTaskAfterScanIn),
                        new SqlParameter("@showDisclaimer",company.ShowDisclaimer), 
                        new SqlParameter("@disclaimer",company.Disclaimer),
                        new SqlParameter("@trimBarcodeFront",company.TrimBarcodeFront), 
                        new SqlParameter("@trimBarcodeEnd",company.TrimBarcodeEnd),
                        new SqlParameter("@enableOneTouchDialler",company.EnableOneTouchDialler),
                        new SqlParameter("@completeChecklistOnLogin",company.CompleteChecklistOnLogin), 
                        new SqlParameter("@useAccountMasterForAdhocCollectins",company.UseAccountMasterForAdhocCollectins),
                        new SqlParameter("@managePreloadsOnMobileServer",company.ManagePreloadsOnMobileServer),
                        new SqlParameter("@preloadWaybillsAndParcels",company.PreloadWaybillsAndParcels), 
                        new SqlParameter("@displayPreloadMessage",company.DisplayPreloadMessage),
                        new SqlParameter("@displayLoadMessage",company.DisplayLoadMessage),
                        new SqlParameter("@displayNameForCollectionAcceptance",company.DisplayNameForCollectionAcceptance), 
                        new SqlParameter("@displayNameForDeliveryAcceptance",company.DisplayNameForDeliveryAcceptance),
                        new SqlParameter("@allowRangeScan",company.AllowRangeScan),
                        new SqlParameter("@termsAndConditions",company.TermsAndConditions),
                        new SqlParameter("@displaySurveyAndServiceRequest",company.DisplaySurveyAndServiceRequest),
                        new SqlParameter("@returnToMainMenuOnCompletion",company.ReturnToMainMenuOnCompletion),
                        new SqlParameter("@assistantAllocationByDriver",company.AssistantAllocationByDriver),
                        new SqlParameter("@resetAssistantAllocationTime",company.ResetAssistantAllocationTime),
                        new SqlParameter("@autoAllocateCollToAssistant",company.AutoAllocateCollToAssistant),
                        new SqlParameter("@autoAllocateDelToAssistant",company.AutoAllocateDelToAssistant),
                        new SqlParameter("@notifyAssistantNewDel",company.NotifyAssistantNewDel),
                        new SqlParameter("@notifyAssistantNewColl",company.NotifyAssistantNewColl),
                        new SqlParameter("@downloadBranchAssistantsOnly",company.DownloadBranchAssistantsOnly),
                        new SqlParameter("@removeCollTaskAfterAlloc",company.RemoveCollTaskAfterAlloc),
                        new SqlParameter("@removeDelTaskAfterAlloc",company.RemoveDelTaskAfterAlloc)
                   };
                    // A throw from Db.Insert for one company is swallowed by the outer catch and
                    // ends the loop there.
                    Db.Insert("InsertCompany", parameters);
                }
            }
            catch { }
        }

        /// <summary>
        /// Driver objects are sent under the profile name "insertDriverProfile", so only the
        /// profile fields are used, not every Driver property.
        /// </summary>
        public void InsertDriverProfile(IList<Driver> lstDriver)
        {
            try
            {
                foreach (Driver driver in lstDriver)
                {
                    // The "@name" parameter takes DriverName, so parameter and property names
                    // differ here; renaming either side needs both kept in step.
                    SqlParameter[] parameters = new SqlParameter[] { 
                        new SqlParameter("@driverProfileId", driver.DriverProfileId), 
                        new SqlParameter("@name", driver.DriverName), 
                        new SqlParameter("@description", driver.Description)
                    };
                    // A failing driver leaves earlier drivers already passed on and later ones
                    // skipped.
                    Db.Insert("insertDriverProfile", parameters);
                }

            }
            catch { }
        }

        /// <summary>
        /// This Method is used to do fire that is for log event i.e for 
        /// Info, Message,Warn,Error and Fatal.
        /// </summary>
        public void InsertLogEvents(string logEvent, string waybill, string parcel, string logDescription, string referenceNumber, string comments
               , string LogEventType, string LogEventName, string StackTrace)
        {
            // Exceptions are swallowed, so a failure to record an event never interrupts the code
            // that reported it.
            try
            {
                 // ReferenceNumber is the only argument normalised: null or empty both become
                 // string.Empty, so that value is never null. Other strings go through unchanged,
                 // including nulls. The timestamp is read from DateTime.Now at call time, in the
                 // process's local clock, not supplied by the caller. ExceptionId is always an
                 // empty string.
                 SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter( "@LogEvent",logEvent),
                new SqlParameter( "@Waybill",waybill),
                new SqlParameter( "@Parcel",parcel),
                new SqlParameter("@LogDescription",logDescription),
                new SqlParameter( "@ReferenceNumber",string.IsNullOrEmpty(referenceNumber) ? string.Empty : referenceNumber),
                new SqlParameter("@Comments",comments),
                new SqlParameter("@LogEventType",LogEventType),
                new SqlParameter( "@LogEventName",LogEventName),
                new SqlParameter("@StackTrace",StackTrace),
                new SqlParameter("@LogEventDatetime",System.DateTime.Now),
                new SqlParameter("@ExceptionId",string.Empty)
            };
                // The Db.Insert result is discarded; the method is void, so callers cannot learn
                // whether the entry was recorded.
                Db.Insert("InsertLogEvents", parameters);                
            }
            catch
            {

            }
        }

        /// <summary>
        /// This Method is used to do fire that is for WCF Calls for logging purposes.
        /// </summary>
        /// <returns>This method returns true if it fires successfully else returns false</returns>
        public bool InsertWSCallLog(string WSMethodName, string ParameterNames, string ParmeterValues, string OutputData, string OutputError, System.DateTime CalDateTime)
        {
            // Unlike the other methods, this one reports an outcome to its caller.
            try
            {
                 // CalDateTime comes from the caller rather than the clock, so the logged time is
                 // whatever the caller captured, such as the moment the call began.
                 SqlParameter[] parameters = new SqlParameter[]{
                       new SqlParameter("@WSMethodName",WSMethodName),
                      new SqlParameter("@ParameterNames",ParameterNames),
                  new SqlParameter("@ParmeterValues",ParmeterValues),
                  new SqlParameter("@OutputData",OutputData),
                  new SqlParameter("@OutputError",OutputError),
                  new SqlParameter("@CalDateTime",CalDateTime)
                  };

               // Db.Insert's own return value is handed back unchanged.
               return Db.Insert("InsertWSCallLog", parameters);
            }
            catch
            {
                // A thrown exception also yields false, so a false result covers both a false from
                // Db.Insert and any exception while building or passing the parameters.
                return false;
            }
        }

        /// <summary>
        /// startTime and endTime arrive as strings and are sent as strings, so SqlParameter infers
        /// a string type for them. Any conversion to a date happens beyond this method, and a badly
        /// formatted time cannot fail here.
        /// </summary>
        public void InsertServiceNotification(string srvName, string srvDesc, string srvMethod, string paramDetail, string startTime, string endTime, int manifestCount)
        {
            try
            {
                 // manifestCount is the only non-string value, sent as an int; a count of zero is
                 // passed as 0, not skipped.
                 SqlParameter[] parameters = new SqlParameter[]{
                       new SqlParameter("@ServiceName",srvName),
                      new SqlParameter("@ServiceDesc",srvDesc),
                  new SqlParameter("@ServiceMethod",srvMethod),
                  new SqlParameter("@ParamDet",paramDetail),
                  new SqlParameter("@startDateTime",startTime),
                  new SqlParameter("@EndDateTime",endTime),
                  new SqlParameter("@ManifestCount",manifestCount)
                  };
                // The result is ignored and exceptions are swallowed, so this call gives the
                // caller no outcome to check.
                Db.Insert("InsertServiceNotification", parameters);                
            }
            catch { }
        }
    }
}
