/*
 * Reads and writes manifest, task, waybill, parcel, shipment and link-group records through a
 * shared Db helper, returning plain strings, booleans or DataSets to callers. Many lookups and
 * existence checks build SQL text, passing text through EscapeSqlValue and integer strings through
 * ToSqlInteger, while the inserts and the DataSet readers call named stored procedures with
 * SqlParameter arrays. Most methods catch their own exceptions and return a sentinel ("", "0",
 * "NO", "19", null, false, an exception message or a stack trace), and the void insert methods
 * swallow them entirely; of the public methods only IsValidTask, IsValidWaybill and
 * IsValidLinkGroup let exceptions through. No state is kept between calls; the methods depend on
 * each other only through the service-type fallback from code to description to name, and through
 * the IsValidWaybill and IsValidLinkGroup checks that InsertWaybill and InsertLinkGroup run to
 * skip rows already present.
 */
using System;
using System.Collections.Generic;
using LANRITOR.BusinessLayer.BusinessObjects;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

namespace LANRITOR.DataLayer.DataObjects
{
    /// <summary>
    /// Has no fields, so any instance behaves the same and callers may create one per use or share
    /// one.
    /// </summary>
    public class ManifestDao
    {
        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal: it's becomes
        /// it''s. A null input comes back null, and both string concatenation and string.Format
        /// turn null into nothing, so the query then compares against ''.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Parses the text as a 64-bit integer in the invariant culture and writes it back, so only
        /// an optional minus sign and digits reach the SQL text. NumberStyles.Integer accepts
        /// surrounding whitespace and a leading sign: " +42 " becomes "42", and "-7" stays "-7".
        /// "4.2" or "abc" throw FormatException, null throws ArgumentNullException, and values
        /// outside the long range throw OverflowException; the callers rely on these throws to
        /// abandon the statement before it is sent.
        /// </summary>
        private static string ToSqlInteger(string value)
        {
            return long.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Maps an application user id to the LANRITOR user id found by the scalar query. A null
        /// scalar and any failure both give "", so an empty result stands for both "not found" and
        /// "error".
        /// </summary>
        public string getLANRITORUserIDByApplicationID(string applicationUserID)
        {

            try
            {
                // string.Format puts the escaped id between the quotes; a null id becomes an empty
                // literal, Application_User_Id = ''.
                string query = string.Format("select [LANRITOR_User_Id] from LANRITOR_User where Application_User_Id = '{0}'", EscapeSqlValue(applicationUserID));

                object returnValue = Db.GetScalar(query);

                if (returnValue != null)
                {
                    return returnValue.ToString();
                }
                else
                {
                    return "";
                }

            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Last step of the service-type lookup: matches on Name exactly and takes the first row
        /// found. A match returns its id as text; when nothing matches or the query fails, the
        /// result is "0".
        /// </summary>
        public string getServiceTypeByName(string serviceType)
        {
            string strqury;
            object objid;
            try
            {

                strqury = "select TOP 1 Service_Type_Id from Service_Type where "
                    + "Name = '" + EscapeSqlValue(serviceType) + "'";
                objid = Db.GetScalar(strqury);
                if (objid != null)
                {
                    return objid.ToString();
                }
                else
                {
                    if (objid.ToString().Trim() != "")
                    {
                        return objid.ToString();
                    }
                    else { return "0"; }
                }
            }
            catch (Exception)
            {
                return "0";
            }
        }

        /// <summary>
        /// Second step of the service-type lookup: matches on Description and, when the scalar is
        /// null, hands the same text to getServiceTypeByName. A found value that is blank after
        /// trimming gives "0", and so does a failure at this step.
        /// </summary>
        public string getServiceTypeByDesc(string serviceType)
        {
            string strqury;
            object objid;
            try
            {

                strqury = "select TOP 1 Service_Type_Id from Service_Type where "
                    + "Description = '" + EscapeSqlValue(serviceType) + "'";
                objid = Db.GetScalar(strqury);
                // Only a null scalar moves on to the name lookup; a found value of DBNull, whose
                // string form is empty, stops the chain with "0".
                if (objid == null) { return getServiceTypeByName(serviceType); }
                else
                {
                    if (objid.ToString().Trim() != "")
                    {
                        return objid.ToString();
                    }
                    else { return "0"; }
                }
            }
            catch (Exception)
            {
                return "0";
            }
        }

        /// <summary>
        /// Entry point of the three-step lookup: code, then description, then name. Example: for
        /// "EXP" with no Service_Type_Code match but a row whose Description is "EXP", that row's
        /// id is returned; with neither, the Name match decides, and "0" then means that no step
        /// found a usable id.
        /// </summary>
        public string getServiceTypeByCode(string serviceType)
        {
            string strqury;
            object objid;
            try
            {

                strqury = "select TOP 1 Service_Type_Id from Service_Type where "
                    + "Service_Type_Code = '" + EscapeSqlValue(serviceType) + "'";
                objid = Db.GetScalar(strqury);
                if (objid == null) { return getServiceTypeByDesc(serviceType); }
                else
                {
                    if (objid.ToString().Trim() != "")
                    {
                        return objid.ToString();
                    }
                    else { return "0"; }
                }
            }
            catch (Exception)
            {
                return "0";
            }
        }

        /// <summary>
        /// Returns the highest Route_Seq among the manifest's tasks, so a new task can be placed
        /// after it. Example: tasks with Route_Seq 1, 2 and 5 give 5, and a manifest with no tasks
        /// gives 0. A result that Convert.ToInt32 cannot read, and any query failure, also give 0.
        /// </summary>
        public int getLastRouteSequence(string manifestID)
        {
            string strqury;
            object strid;
            try
            {

                // isnull(max(...),0) is applied in SQL because max over no rows is NULL; the
                // aggregate still returns its one row, so the scalar carries 0 rather than
                // nothing.
                strqury = "select isnull(max(Route_Seq),0) Route_Seq from task where Manifest_Id  = '"
                    + EscapeSqlValue(manifestID) + "'";
                strid = Db.GetScalar(strqury);
                if (strid.ToString().Trim() != "")
                {
                    return Convert.ToInt32(strid.ToString());
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// True when at least one task on the manifest has the given TaskReference. The count
        /// arrives as an object and is compared by its string form, so "0" is the only value that
        /// means absent; a failed query also returns false.
        /// </summary>
        public bool checkTaskAvailability(string manifestID, string taskReference)
        {
            try
            {
                object objret;
                string strqury  = "select count(*) from task where Manifest_Id  = '"
                    + EscapeSqlValue(manifestID) + "' and TaskReference = '" + EscapeSqlValue(taskReference) + "'";
                objret = Db.GetScalar(strqury);
                if (objret.ToString().Trim() == "0")
                {
                    return false;
                }
                else
                {
                    return true ;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// True when an Expected_Waybill row has this Waybill_Id; a count of 0 and a failed query
        /// both return false.
        /// </summary>
        public bool checkExpectedWaybillAvailability(string waybillId, string collectionId)
        {
            try
            {
                object objret;
                string strqury = "select count(*) from Expected_Waybill where Waybill_Id  = '"
                    + EscapeSqlValue(waybillId) + "'";
                objret = Db.GetScalar(strqury);
                if (objret.ToString().Trim() == "0")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Counts Parcel rows with this Parcel_Id; any count other than 0 gives true, and a failed
        /// query gives false.
        /// </summary>
        public bool checkParcelAvailability(string parcelId, string waybillId)
        {
            try
            {
                object objret;
                string strqury = "select count(*) from Parcel where Parcel_Id  = '"
                    + EscapeSqlValue(parcelId) + "'";
                objret = Db.GetScalar(strqury);
                if (objret.ToString().Trim() == "0")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Same test as checkParcelAvailability but against Expected_Parcel, so a parcel id can be
        /// present in one table and absent from the other.
        /// </summary>
        public bool checkExpectedParcelAvailability(string parcelId, string waybillId)
        {
            try
            {
                object objret;
                string strqury = "select count(*) from Expected_Parcel where Parcel_Id  = '"
                    + EscapeSqlValue(parcelId) + "'";
                objret = Db.GetScalar(strqury);
                if (objret.ToString().Trim() == "0")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the newest LastCallDateTime logged for a call type, as the scalar's string form;
        /// insertLastwebserviceCall writes the rows this reads. On failure the exception message is
        /// returned in place of a value, so a caller parsing the result as a date must be ready for
        /// arbitrary text.
        /// </summary>
        public string getLastwebserviceCall(string CallType)
        {
            string strqury;
            object strid;
            try
            {

                strqury = "select isnull(max(LastCallDateTime),'') LastCallDateTime from ["
                    + "WebServiceCall" + "] where [CallType] = '" + EscapeSqlValue(CallType) + "'";
                strid = Db.GetScalar(strqury);

                return strid.ToString();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public DataSet getParcelByWaybill(string WayBillID)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@WayBillID", WayBillID)
				};
                dtSet = Db.GetDataSet("getParcelByWaybill", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the first company row for the id, or null. companyID is an int, so it is
        /// appended as digits with no quotes or escaping step.
        /// </summary>
        public DataRow getCompanyParametersbyCompanyID(int companyID)
        {
            try
            {

                string strqury = "select * from  company " + " where Company_Id = " + companyID;
                DataSet ds = Db.GetDataSet(strqury);
                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        // If the table has no rows, Rows[0] throws IndexOutOfRangeException and
                        // the catch returns null, so null stands for both "no such company" and a
                        // failure.
                        return ds.Tables[0].Rows[0];

                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }

            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Reads a Configuration value by parameter name, ignoring case by uppercasing both the
        /// stored name and the argument. A missing parameter, a null argument (ToUpper throws) and
        /// a failed query all return "NO".
        /// </summary>
        public string GetConfiguration(string parameterName)
        {
            try
            {

                string strqury = "select Parameter_Value from  Configuration where UPPER(Parameter_Name) = '" + EscapeSqlValue(parameterName.ToUpper()) + "'";
                object returnValue = Db.GetScalar(strqury);
                if (returnValue != null)
                {
                    return returnValue.ToString();
                }
                else
                {
                    return "NO";
                }

            }
            catch (Exception)
            {
                return "NO";
            }
        }

        //<summary>
        // This method will check if there is a manifest
        //<summary>
        //<param name="manifestID"></param>
        //<returns></returns>
        public bool getManifestByID(string manifestID)
        {
            DataTable dtTable = new DataTable();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@manifestID", manifestID)
				};

                // Any row returned by getManifestbyID counts as found; a failure counts as not
                // found.
                dtTable = Db.GetDataTable("getManifestbyID", arrParameter);
                if (dtTable.Rows.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Logs a call time for a call type, the counterpart of getLastwebserviceCall, which reads
        /// the maximum LastCallDateTime back. Returns Db.Insert's result as text, or the
        /// exception's stack trace on failure, so callers always receive a string.
        /// </summary>
        public string insertLastwebserviceCall(string callType, DateTime dateTo)
        {
            string strqury;
            object strid;
            try
            {

                // The invariant culture keeps "/" as the date separator and the Gregorian
                // calendar; HH gives a 24-hour clock, so 2:05 PM is written as "14:05:00".
                strqury = "insert into ["
                    + "WebServiceCall" + "] ([LastCallDateTime], [CallType]) VALUES ('" +
                    dateTo.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture)
                    + "','" + EscapeSqlValue(callType) + "')";
                strid = Db.Insert(strqury, false);

                return strid.ToString();
            }
            catch (Exception ex)
            {
                return ex.StackTrace;
            }
        }

        /// <summary>
        /// Passes through the text from Db.testConeection; a thrown exception is returned as its
        /// stack trace instead.
        /// </summary>
        public string testConnection()
        {
            try
            {
                return Db.testConeection();
            }
            catch (Exception ex)
            {
                return ex.StackTrace;
            }
        }

        /// <summary>
        /// Deletes the manifest row with this id and returns Db.Update's result as text, or the
        /// stack trace on failure. A null id becomes the literal '', so only a manifest whose id is
        /// empty could match.
        /// </summary>
        public string deleteManifest(string manifestID)
        {
            try
            {
                string strqury = "DELETE FROM MANIFEST WHERE Manifest_id = '" + EscapeSqlValue(manifestID) + "'";
                object strresult = Db.Update(strqury);
                return strresult.ToString();
            }
            catch (Exception ex)
            {
                return ex.StackTrace;
            }
        }

        /// <summary>
        /// Assigns the manifest to a user by setting LANRITOR_USER_ID, returning Db.Update's result
        /// as text.
        /// </summary>
        public string UpdateManifest(string manifestID, string lanritorUserID)
        {
            try
            {
                // lanritorUserID must be an integer string. Otherwise the update is not sent, and
                // the stack trace is returned.
                string strqury = "UPDATE MANIFEST SET LANRITOR_USER_ID=" + ToSqlInteger(lanritorUserID) + "  WHERE Manifest_id = '" + EscapeSqlValue(manifestID) + "'";
                object strresult = Db.Update(strqury);
                return strresult.ToString();
            }
            catch (Exception ex)
            {
                return ex.StackTrace;
            }
        }

        /// <summary>
        /// Also sets Route_Id; both ids pass through ToSqlInteger, so if either is not an integer
        /// string no update is sent. Example: lanritorUserID "12" with routeId "abc" returns a
        /// stack trace and leaves the manifest unchanged.
        /// </summary>
        public string UpdateManifest(string manifestID, string lanritorUserID, string routeId)
        {
            try
            {
                string strqury = "UPDATE MANIFEST SET LANRITOR_USER_ID=" + ToSqlInteger(lanritorUserID) + ",Route_Id=" + ToSqlInteger(routeId) + "  WHERE Manifest_id = '" + EscapeSqlValue(manifestID) + "'";
                object strresult = Db.Update(strqury);
                return strresult.ToString();
            }
            catch (Exception ex)
            {
                return ex.StackTrace;
            }
        }

        /// <summary>
        /// Adds a manifest reference through insertManifestRef. Returns true whenever the call does
        /// not throw; unlike DeleteManifestRef, the value that Db.Insert returns is not passed on.
        /// </summary>
        public bool InsertManifestRef(string manifestref, DateTime manifestDate)
        {
            try
            {
                SqlParameter[] sqlParams;

                sqlParams = new SqlParameter[]{
			        new SqlParameter("@manifestRef", manifestref),
			        new SqlParameter("@manifestDate", manifestDate)
				};
                Db.Insert("insertManifestRef", sqlParams);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Passes the DeleteManifestRef procedure name to Db.Insert and returns that bool directly;
        /// a thrown exception gives false.
        /// </summary>
        public bool DeleteManifestRef(string manifestRef)
        {
            try
            {
                SqlParameter[] sqlParams;

                sqlParams = new SqlParameter[]{
			        new SqlParameter("@manifestRef", manifestRef)
				};
                return Db.Insert("DeleteManifestRef", sqlParams);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends the manifest id and the user id to DeleteFullCollManifestByUserID through
        /// Db.Insert; the user id goes as a string parameter, not converted here. A thrown
        /// exception gives false.
        /// </summary>
        public bool deleteFullCollManifestByUserID(string manifestID, string lanritorUserID)
        {
            try
            {
                SqlParameter[] sqlParams;

                sqlParams = new SqlParameter[]{
			        new SqlParameter("@manifestId", manifestID),
			        new SqlParameter("@lanritorUserID", lanritorUserID)
				};
                return Db.Insert("DeleteFullCollManifestByUserID", sqlParams);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Calls the HoldManifestByManifestID procedure; the method and procedure names differ, so
        /// search for the procedure name when tracing this call into the database.
        /// </summary>
        public bool HoldFullCollManifestByManifestID(string manifestID)
        {
            try
            {
                SqlParameter[] sqlParams;

                sqlParams = new SqlParameter[]{
			        new SqlParameter("@manifestId", manifestID)
				};
                return Db.Insert("HoldManifestByManifestID", sqlParams);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes one manifest row through insertManifest, mapping ten Manifest properties to
        /// parameters. No existence check runs first, and the result is true unless the call
        /// throws.
        /// </summary>
        public bool InsertManifest(Manifest manifest)
        {
            try
            {
                SqlParameter[] sqlParams;

                sqlParams = new SqlParameter[]{
			        new SqlParameter("@manifestId", manifest.ManifestId), 
                    new SqlParameter("@name", manifest.Name), 
                    new SqlParameter("@companyId", manifest.CompanyId), 
                    new SqlParameter("@manifestDate", manifest.ManifestDate), 
                    new SqlParameter("@noOfTasks", manifest.NoOfTasks),
                    new SqlParameter("@DebriefBranchCode", manifest.DebriefBranchCode),
                    new SqlParameter("@LanritorUserId", manifest.LanritorUserId), 
                    new SqlParameter("@RouteId", manifest.RouteId), 
                    new SqlParameter("@RegistrationNo", manifest.RegistrationNo),
                    new SqlParameter("@BranchId", manifest.BranchId)
				};
                Db.Insert("insertManifest", sqlParams);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Inserts one task through insertTask with its properties mapped to parameters. Exceptions
        /// are swallowed and nothing is returned, so a caller that needs to know the row was
        /// written must check afterwards, for example with IsValidTask or checkTaskAvailability.
        /// </summary>
        public void InsertTask(Task task)
        {
            try
            {
                SqlParameter[] arrParameter;

                // RegionId and RouteId of 0 are sent as DBNull, so 0 means "none" for these two
                // columns; the other properties are passed as they are.
                arrParameter = new SqlParameter[]{
			        new SqlParameter("@taskId", task.TaskId), 
                    new SqlParameter("@lanritorUserId", task.LANRITORUserId), 
                    new SqlParameter("@taskTypeId", task.TaskTypeId), 
                    new SqlParameter("@serviceTypeId", task.ServiceTypeId), 
                    new SqlParameter("@taskStatusId", task.TaskStatusId), 
                    new SqlParameter("@manifestId", task.ManifestId), 
                    new SqlParameter("@regionId", task.RegionId == 0 ? DBNull.Value : (object)task.RegionId), 
                    new SqlParameter("@routeId", task.RouteId == 0 ? DBNull.Value : (object)task.RouteId), 
                    new SqlParameter("@routeSeq", task.RouteSeq), 
                    new SqlParameter("@nameRequired", task.NameRequired),
                    new SqlParameter("@name", task.Name),
                    new SqlParameter("@contact", task.Contact),
                    new SqlParameter("@address1", task.Address1), 
                    new SqlParameter("@address2", task.Address2), 
                    new SqlParameter("@address3", task.Address3), 
                    new SqlParameter("@address4", task.Address4), 
                    new SqlParameter("@suburb", task.Suburb), 
                    new SqlParameter("@town", task.Town),
                    new SqlParameter("@country", task.Country), 
                    new SqlParameter("@postalCode", task.PostalCode), 
                    new SqlParameter("@tel", task.Tel), 
                    new SqlParameter("@textColour", task.TextColour), 
                    new SqlParameter("@cutOffTimeBefore", task.CutOffTimeBefore),
                    new SqlParameter("@specialInstructions", task.SpecialInstructions), 
                    new SqlParameter("@requiredPaymentAmount", task.RequiredPaymentAmount), 
                    new SqlParameter("@actualPaymentAmount", task.ActualPaymentAmount), 
                    new SqlParameter("@paymentStatusId", task.PaymentStatusId), 
                    new SqlParameter("@paymentRef", task.PaymentRef),
                    new SqlParameter("@isDirectDelivery", task.IsDirectDelivery), 
                    new SqlParameter("@signature", task.Signature), 
                    new SqlParameter("@signatureImageLocation", task.SignatureImageLocation), 
                    new SqlParameter("@signatureDownloadDate", task.SignatureDownloadDate), 
                    new SqlParameter("@electronicLocationRequired", task.ElectronicLocationRequired),
                    new SqlParameter("@locationBarcode", task.LocationBarcode), 
                    new SqlParameter("@thirdPartyCompanyId", task.ThirdPartyCompanyId), 
                    new SqlParameter("@requiredAuthId", task.RequiredAuthId), 
                    new SqlParameter("@parentTaskId", task.ParentTaskId), 
                    new SqlParameter("@parentLinkedTaskId", task.ParentLinkedTaskId),
                    new SqlParameter("@companyId", task.CompanyId), 
                    new SqlParameter("@cageId", task.CageId), 
                    new SqlParameter("@rescheduleDate", task.RescheduleDate), 
                    new SqlParameter("@nonScheduleSenderName", task.NonScheduleSenderName), 
                    new SqlParameter("@nonScheduleSenderContact", task.NonScheduleSenderContact),
                    new SqlParameter("@nonScheduleSenderAddress", task.NonScheduleSenderAddress), 
                    new SqlParameter("@nonScheduleSenderPostalCode", task.NonScheduleSenderPostalCode), 
                    new SqlParameter("@nonScheduleSenderSuburb", task.NonScheduleSenderSuburb), 
                    new SqlParameter("@nonScheduleSenderTel", task.NonScheduleSenderTel), 
                    new SqlParameter("@batchTimestamp", task.BatchTimestamp),
                    new SqlParameter("@customerTypeId", task.CustomerTypeId), 
                    new SqlParameter("@cutOffTimeAfter", task.CutOffTimeAfter), 
                    new SqlParameter("@signatureImageFullPath", task.SignatureImageFullPath), 
                    new SqlParameter("@recipientName", task.RecipientName), 
                    new SqlParameter("@recipientContact", task.RecipientContact),
                    new SqlParameter("@recipientAddress1", task.RecipientAddress1), 
                    new SqlParameter("@recipientAddress2", task.RecipientAddress2), 
                    new SqlParameter("@recipientAddress3", task.RecipientAddress3), 
                    new SqlParameter("@recipientAddress4", task.RecipientAddress4), 
                    new SqlParameter("@recipientSuburb", task.RecipientSuburb),
                    new SqlParameter("@recipientTown", task.RecipientTown), 
                    new SqlParameter("@recipientCountry", task.RecipientCountry), 
                    new SqlParameter("@recipientPostalCode", task.RecipientPostalCode), 
                    new SqlParameter("@recipientTel", task.RecipientTel), 
                    new SqlParameter("@insertStamp", task.InsertStamp),
                    new SqlParameter("@updateUserId", task.UpdateUserId),
                    new SqlParameter("@updateStamp", task.UpdateStamp),
                    new SqlParameter("@securityAvailable", task.SecurityAvailable),
                    new SqlParameter("@electronicCollection", task.ElectronicCollection),
                    new SqlParameter("@taskProfile", task.TaskProfile),
                    new SqlParameter("@customerOrder", task.CustomerOrder),
                    new SqlParameter("@customerCode", task.CustomerCode),
                    new SqlParameter("@processProfileID", task.ProcessProfileID),
                    new SqlParameter("@taskReference", task.TaskReference),
                    new SqlParameter("@Identity_Number", task.Identity_Number),
                    new SqlParameter("@Consignee_Comments", task.Consignee_Comments),
                    new SqlParameter("@Shipper_Reference", task.Shipper_Reference),
                    new SqlParameter("@Cash_Amount", task.Cash_Amount),
                    new SqlParameter("@Cost_Centre", task.Cost_Centre),
                    new SqlParameter("@Account_Name", task.AccountName),
                   new SqlParameter("@Longitude", task.RecipientLongitude),
                   new SqlParameter("@Latitude", task.RecipientLatitude)
				};
                Db.Insert("insertTask", arrParameter);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Inserts each waybill in the list that IsValidWaybill does not already find in Waybill,
        /// in list order. One try wraps the whole loop, so the first failure ends it: earlier
        /// waybills stay written, later ones are skipped, and nothing is reported.
        /// </summary>
        public void InsertWaybill(IList<Waybill> lstWaybill)
        {
            try
            {
                SqlParameter[] arrParameter;

                foreach (Waybill waybill in lstWaybill)
                {
                    // A null WaybillDate goes as DBNull; otherwise Convert.ToDateTime reads it and
                    // it is sent as a "yyyy/MM/dd HH:mm:ss" string in the invariant culture, so
                    // the value reaches the procedure as text. A null Special_Instruction becomes
                    // string.Empty because a SqlParameter whose value is C# null, unlike DBNull,
                    // is sent as if the argument were omitted.
                    arrParameter = new SqlParameter[]{
			        new SqlParameter("@waybillId", waybill.WaybillId), 
                    new SqlParameter("@waybillStatusId", waybill.WaybillStatusId), 
                    new SqlParameter("@barcode", waybill.Barcode), 
                    new SqlParameter("@waybillDate",(waybill.WaybillDate == null ? DBNull.Value: (object)Convert.ToDateTime(waybill.WaybillDate).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture))), 
                    new SqlParameter("@collectionId", waybill.CollectionId), 
                    new SqlParameter("@deliveryId", waybill.DeliveryId), 
                    new SqlParameter("@senderName", waybill.SenderName), 
                    new SqlParameter("@senderContact", waybill.SenderContact), 
                    new SqlParameter("@senderAddress1", waybill.SenderAddress1), 
                    new SqlParameter("@senderAddress2", waybill.SenderAddress2), 
                    new SqlParameter("@senderAddress3", waybill.SenderAddress3), 
                    new SqlParameter("@senderAddress4", waybill.SenderAddress4), 
                    new SqlParameter("@senderSuburb", waybill.SenderSuburb), 
                    new SqlParameter("@senderTown", waybill.SenderTown), 
                    new SqlParameter("@senderCountry", waybill.SenderCountry), 
                    new SqlParameter("@senderTel", waybill.SenderTel), 
                    new SqlParameter("@senderPostalCode", waybill.SenderPostalCode), 
                    new SqlParameter("@recipientName", waybill.RecipientName), 
                    new SqlParameter("@recipientContact", waybill.RecipientContact), 
                    new SqlParameter("@recipientAddress1", waybill.RecipientAddress1), 
                    new SqlParameter("@recipientAddress2", waybill.RecipientAddress2), 
                    new SqlParameter("@recipientAddress3", waybill.RecipientAddress3), 
                    new SqlParameter("@recipientAddress4", waybill.RecipientAddress4), 
                    new SqlParameter("@recipientSuburb", waybill.RecipientSuburb), 
                    new SqlParameter("@recipientTown", waybill.RecipientTown), 
                    new SqlParameter("@recipientCountry", waybill.RecipientCountry), 
                    new SqlParameter("@recipientTel", waybill.RecipientTel), 
                    new SqlParameter("@recipientPostalCode", waybill.RecipientPostalCode), 
                    new SqlParameter("@companyId", waybill.CompanyId), 
                    new SqlParameter("@serviceTypeId", waybill.ServiceTypeId), 
                    new SqlParameter("@numberOfParcels", waybill.NumberOfParcels),
                    new SqlParameter("@Weight", waybill.Weight),
                    new SqlParameter("@Spl_Instruction", waybill.Special_Instruction == null ? string.Empty : waybill.Special_Instruction)
				};

                    // The parameter array is built before this test, so it is built for skipped
                    // waybills too; an existing id leaves its row untouched rather than updated.
                    if (!IsValidWaybill(waybill.WaybillId))
                        Db.Insert("insertWaybill", arrParameter);
                }
            }
            catch
            {
            }
        }

        public void InsertParcel(IList<Parcel> lstParcel)
        {
            try
            {
                SqlParameter[] arrParameter;

                foreach (Parcel parcel in lstParcel)
                {
                    arrParameter = new SqlParameter[]{
			        new SqlParameter("@parcelId", parcel.ParcelId), 
                    new SqlParameter("@barcode", parcel.Barcode), 
                    new SqlParameter("@description", parcel.Description), 
                    new SqlParameter("@parcelStatusId", parcel.ParcelStatusId), 
                    new SqlParameter("@waybillId", parcel.WaybillId), 
                    new SqlParameter("@companyId", parcel.CompanyId), 
                    new SqlParameter("@noOfParcels", 1)
				};

                    Db.Insert("insertParcel", arrParameter);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Writes each attribute item through Insert_Waybill_Unit_and_Attribute; every row in one
        /// call shares the waybillUnitAttributeId passed in, while the waybill, parcel and type
        /// values come from each item. The first failure ends the loop without notice.
        /// </summary>
        public void InsertWaybillUnitAttribute(IList<WaybillAttribute> lstWaybillAttribute, string waybillUnitAttributeId)
        {
            try
            {
                SqlParameter[] arrParameter;

                foreach (WaybillAttribute waybillAttribute in lstWaybillAttribute)
                {
                    arrParameter = new SqlParameter[]{
			        new SqlParameter("@waybillId", waybillAttribute.WaybillId), 
                    new SqlParameter("@parcelId", waybillAttribute.ParcelId), 
                    new SqlParameter("@waybillUnitType", waybillAttribute.WaybillUnitType), 
                    new SqlParameter("@waybillUnitAttributeType", waybillAttribute.WaybillUnitAttributeType),
                    new SqlParameter("@Waybill_Unit_Attribute_Id", waybillUnitAttributeId)
				};
                    Db.Insert("Insert_Waybill_Unit_and_Attribute", arrParameter);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Inserts one expected waybill with the same parameter mapping as InsertWaybill but
        /// without the IsValidWaybill skip, so repeated calls for one id all reach
        /// insertExpectedWaybill; checkExpectedWaybillAvailability is the matching existence test.
        /// </summary>
        public void InsertExpectedWaybill(Waybill waybill)
        {
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@waybillId", waybill.WaybillId), 
                    new SqlParameter("@waybillStatusId", waybill.WaybillStatusId), 
                    new SqlParameter("@barcode", waybill.Barcode), 
                    new SqlParameter("@waybillDate",(waybill.WaybillDate == null ? DBNull.Value: (object)Convert.ToDateTime(waybill.WaybillDate).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture))), 
                    new SqlParameter("@collectionId", waybill.CollectionId), 
                    new SqlParameter("@deliveryId", waybill.DeliveryId), 
                    new SqlParameter("@senderName", waybill.SenderName), 
                    new SqlParameter("@senderContact", waybill.SenderContact), 
                    new SqlParameter("@senderAddress1", waybill.SenderAddress1), 
                    new SqlParameter("@senderAddress2", waybill.SenderAddress2), 
                    new SqlParameter("@senderAddress3", waybill.SenderAddress3), 
                    new SqlParameter("@senderAddress4", waybill.SenderAddress4), 
                    new SqlParameter("@senderSuburb", waybill.SenderSuburb), 
                    new SqlParameter("@senderTown", waybill.SenderTown), 
                    new SqlParameter("@senderCountry", waybill.SenderCountry), 
                    new SqlParameter("@senderTel", waybill.SenderTel), 
                    new SqlParameter("@senderPostalCode", waybill.SenderPostalCode), 
                    new SqlParameter("@recipientName", waybill.RecipientName), 
                    new SqlParameter("@recipientContact", waybill.RecipientContact), 
                    new SqlParameter("@recipientAddress1", waybill.RecipientAddress1), 
                    new SqlParameter("@recipientAddress2", waybill.RecipientAddress2), 
                    new SqlParameter("@recipientAddress3", waybill.RecipientAddress3), 
                    new SqlParameter("@recipientAddress4", waybill.RecipientAddress4), 
                    new SqlParameter("@recipientSuburb", waybill.RecipientSuburb), 
                    new SqlParameter("@recipientTown", waybill.RecipientTown), 
                    new SqlParameter("@recipientCountry", waybill.RecipientCountry), 
                    new SqlParameter("@recipientTel", waybill.RecipientTel), 
                    new SqlParameter("@recipientPostalCode", waybill.RecipientPostalCode), 
                    new SqlParameter("@companyId", waybill.CompanyId), 
                    new SqlParameter("@serviceTypeId", waybill.ServiceTypeId), 
                    new SqlParameter("@numberOfParcels", waybill.NumberOfParcels),
                    new SqlParameter("@Weight", waybill.Weight),
                    new SqlParameter("@Spl_Instruction", waybill.Special_Instruction == null ? string.Empty : waybill.Special_Instruction)
				};

                Db.Insert("insertExpectedWaybill", arrParameter);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Expected counterpart of InsertParcel: same parameters and fixed count of 1, written
        /// through insertExpectedParcel, with the loop stopping silently at the first failure.
        /// </summary>
        public void InsertExpectedParcel(IList<Parcel> lstParcel)
        {
            try
            {
                SqlParameter[] arrParameter;

                foreach (Parcel parcel in lstParcel)
                {
                    arrParameter = new SqlParameter[]{
			        new SqlParameter("@parcelId", parcel.ParcelId), 
                    new SqlParameter("@barcode", parcel.Barcode), 
                    new SqlParameter("@description", parcel.Description), 
                    new SqlParameter("@parcelStatusId", parcel.ParcelStatusId), 
                    new SqlParameter("@waybillId", parcel.WaybillId), 
                    new SqlParameter("@companyId", parcel.CompanyId), 
                    new SqlParameter("@noOfParcels", 1)
				};

                    Db.Insert("insertExpectedParcel", arrParameter);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Expected counterpart of InsertWaybillUnitAttribute, writing each item's waybill, parcel
        /// and type values through InsertExpected_Waybill_Unit_and_Attribute; the first failure
        /// ends the loop.
        /// </summary>
        public void InsertExpectedWaybillUnitAttribute(IList<WaybillAttribute> lstWaybillAttribute, string waybillUnitAttributeId)
        {
            try
            {
                SqlParameter[] arrParameter;

                foreach (WaybillAttribute waybillAttribute in lstWaybillAttribute)
                {
                    arrParameter = new SqlParameter[]{
			        new SqlParameter("@waybillId", waybillAttribute.WaybillId), 
                    new SqlParameter("@parcelId", waybillAttribute.ParcelId), 
                    new SqlParameter("@waybillUnitType", waybillAttribute.WaybillUnitType), 
                    new SqlParameter("@waybillUnitAttributeType", waybillAttribute.WaybillUnitAttributeType)
				};
                    Db.Insert("InsertExpected_Waybill_Unit_and_Attribute", arrParameter);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs GetWaybillByTask for one task and returns the DataSet from Db, or null if the call
        /// throws, so callers must test for null before reading Tables.
        /// </summary>
        public DataSet GetWaybillByTask(string taskID)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@TaskID", taskID)
				};
                dtSet = Db.GetDataSet("GetWaybillByTask", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Same pattern as GetWaybillByTask, calling GetShipmentWaybillByTask; each returns
        /// whatever tables its procedure produces.
        /// </summary>
        public DataSet GetShipmentWaybillByTask(string taskID)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@TaskID", taskID)
				};
                dtSet = Db.GetDataSet("GetShipmentWaybillByTask", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Returns Region_id for an exact Region_Code match as text, or null when the scalar is
        /// null or the query fails. A found row with a NULL Region_id arrives as DBNull, whose
        /// string form is empty.
        /// </summary>
        public string GetRegionIdByRegionCode(string regionCode)
        {
            try
            {

                string strqury = "select Region_id from Region where Region_Code = '" + EscapeSqlValue(regionCode) + "'";
                object returnValue = Db.GetScalar(strqury);
                if (returnValue != null)
                {
                    return returnValue.ToString();
                }
                else
                {
                    return null;
                }

            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves a route id from route code and branch code through
        /// GetRouteIdByRouteOrBranchCode. An empty result (DBNull's string form is empty too), a
        /// null scalar and any failure all become "0", so "0" is this overload's only "not found"
        /// value.
        /// </summary>
        public String GetRouteIdByRouteCode(string routeCode, string branchCode)
        {
            try
            {
                SqlParameter[] arrParameter = new SqlParameter[]{
			        new SqlParameter("@RouteCode", routeCode),
                     new SqlParameter("@BranchCode", branchCode)
				};
                object returnValue = Db.GetScalar("GetRouteIdByRouteOrBranchCode", arrParameter);
                if (returnValue != null)
                {
                    return returnValue.ToString() == string.Empty ? "0" : returnValue.ToString();
                }
                else
                {
                    return "0";
                }

            }
            catch (Exception)
            {
                return "0";
            }
        }


        /// <summary>
        /// Single-argument overload using a plain query on an exact Route_Code match. Unlike the
        /// two-argument overload, a null scalar or a failure returns "19" rather than "0", and a
        /// found NULL Route_id gives an empty string.
        /// </summary>
        public String GetRouteIdByRouteCode(string routeCode)
        {
            try
            {
                
                string strqury = "select Route_id from Route where Route_Code = '" + EscapeSqlValue(routeCode) + "'";
                object returnValue = Db.GetScalar(strqury);
                if (returnValue != null)
                {
                    return returnValue.ToString();
                }
                else
                {
                    return "19";
                }

            }
            catch (Exception)
            {
                return "19";
            }
        }

        /// <summary>
        /// Returns the DataSet from GetManifestById for one manifest, or null on failure;
        /// getManifestByID instead calls getManifestbyID and reduces the result to a bool.
        /// </summary>
        internal DataSet GetManifestById(string manifestId)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@ManifestId", manifestId)
				};
                dtSet = Db.GetDataSet("GetManifestById", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal DataSet GetWaybillByTaskId(string taskId)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@TaskId", taskId)
				};
                dtSet = Db.GetDataSet("GetWaybillByTaskId", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads one waybill through GetWaybillById; null is returned when the call throws.
        /// </summary>
        internal DataSet GetWaybillById(string waybillId)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@WaybillId", waybillId)
				};
                dtSet = Db.GetDataSet("GetWaybillById", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads one parcel through GetParcelById, returning null when the call throws.
        /// </summary>
        internal DataSet GetParcelById(string parcelId)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@ParcelId", parcelId)
				};
                dtSet = Db.GetDataSet("GetParcelById", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal DataSet GetParcelByWaybillId(string waybillId)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@WaybillId", waybillId)
				};
                dtSet = Db.GetDataSet("GetParcelByWaybillId", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Calls GetCancelledParcelByWaybillId for the waybill; which parcels are returned is
        /// decided inside that procedure.
        /// </summary>
        internal DataSet GetCancelledParcelByWaybillId(string waybillId)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@WaybillId", waybillId)
				};
                dtSet = Db.GetDataSet("GetCancelledParcelByWaybillId", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads POD data for a waybill; the procedure name, GetPODByWaybillId, ends in Id while
        /// the method name does not, which matters when searching.
        /// </summary>
        internal DataSet GetPODByWaybill(string waybillId)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@WaybillId", waybillId)
				};
                dtSet = Db.GetDataSet("GetPODByWaybillId", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal DataSet GetPODByParcel(string parcelId)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@ParcelId", parcelId)
				};
                dtSet = Db.GetDataSet("GetPODByParcelId", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads one task through GetTaskById, returning null on failure.
        /// </summary>
        internal DataSet GetTaskById(string taskId)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@TaskId", taskId)
				};
                dtSet = Db.GetDataSet("GetTaskById", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Sends the parcel id, the task id and the integer event type together to
        /// GetEndorsementByTaskId; despite the method name, all three reach the procedure.
        /// </summary>
        internal DataSet GetEndorsementByTaskId(string parcelId, string taskId, int eventTypeId)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@ParcelId", parcelId),
			        new SqlParameter("@TaskId", taskId),
			        new SqlParameter("@EventTypeId", eventTypeId)
				};
                dtSet = Db.GetDataSet("GetEndorsementByTaskId", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// True when the manifest's LANRITOR_User_Id is set. A NULL column arrives as DBNull, whose
        /// string form is empty, so it gives false; if Db.GetScalar returns null, ToString throws
        /// and the catch also gives false.
        /// </summary>
        public bool ValidateLanritorUser(string manifestId)
        {
            try
            {

                string strqury = "select LANRITOR_User_Id from Manifest where Manifest_id = '" + EscapeSqlValue(manifestId) + "'";
                object returnValue = Db.GetScalar(strqury);
                if (!string.IsNullOrEmpty(returnValue.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True when a Task row with this Task_Id exists, judged by a non-null scalar. There is no
        /// try block, so a query failure reaches the caller instead of becoming false.
        /// </summary>
        public bool IsValidTask(string taskId)
        {
            object returnValue = Db.GetScalar("select Task_Id from Task where Task_Id = '" + EscapeSqlValue(taskId) + "'");
                    if (returnValue != null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
        }

        /// <summary>
        /// Same existence test on Waybill, used by InsertWaybill to skip ids already present; its
        /// exceptions propagate, and inside InsertWaybill they end the whole loop.
        /// </summary>
        public bool IsValidWaybill(string waybillId)
        {
            object returnValue = Db.GetScalar("select Waybill_Id from Waybill where Waybill_Id = '" + EscapeSqlValue(waybillId) + "'");
                    if (returnValue != null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
        }

        /// <summary>
        /// Resolves a shipment type code through GetShipmentTypeIdByCode. A blank result gives "0",
        /// but a failure, including a null scalar whose ToString throws, gives string.Empty, so
        /// callers must treat both values as "not found".
        /// </summary>
        public string GetShipmentTypeIdByCode(string shmtType)
        {
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@ShipmentTypeCode", shmtType)
				};
                object strid = Db.GetScalar("GetShipmentTypeIdByCode", arrParameter);
                if (!string.IsNullOrEmpty(strid.ToString().Trim()))
                {
                    return strid.ToString();
                }
                else { return "0"; }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Finds a shipment by reference and task, comparing references case-insensitively by
        /// uppercasing both the column and the argument. A blank result, a null argument, a null
        /// scalar and a failure all give string.Empty.
        /// </summary>
        public string GetShipmentIdByRef(string shmtRef, string taskId)
        {
            try
            {
                object strid = Db.GetScalar("select Shipment_Id from Shipment where UPPER(Shipment_Reference) = '" + EscapeSqlValue(shmtRef.ToUpper()) + "' AND Task_Id='" + EscapeSqlValue(taskId.ToUpper()) + @"'");
                if (!string.IsNullOrEmpty(strid.ToString().Trim()))
                {
                    return strid.ToString();
                }
                else { return string.Empty; }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The method name says ShipmentWaybill, but the procedure called is GetShipmentById; it
        /// returns the DataSet, or null on failure, like the other readers.
        /// </summary>
        internal DataSet GetShipmentWaybillById(string shipmentId)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@ShipmentId", shipmentId)
				};
                dtSet = Db.GetDataSet("GetShipmentById", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the parcels tied to a shipment through GetShipmentParcelById.
        /// </summary>
        internal DataSet GetShipmentParcelById(string shipmentId)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@ShipmentId", shipmentId)
				};
                dtSet = Db.GetDataSet("GetShipmentParcelById", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Inserts a link group unless IsValidLinkGroup already finds a row whose Parent_Group_id
        /// equals this group's Parent_Group_Id. The check uses the parent id, not Group_Id, so a
        /// second group with the same parent is not added this way. Failures, including those from
        /// the check, are swallowed.
        /// </summary>
        public void InsertLinkGroup(Link_Group LinkGroup)
        {
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@Group_Id", LinkGroup.Group_Id), 
                    new SqlParameter("@Task_Status_Id", LinkGroup.Task_Status_Id), 
                    new SqlParameter("@Parent_Group_Id", LinkGroup.Parent_Group_Id), 
                    new SqlParameter("@LANRITOR_User_Id", LinkGroup.LANRITOR_User_Id), 
                    new SqlParameter("@Company_Id", LinkGroup.Company_Id), 
                    new SqlParameter("@Insert_Stamp", LinkGroup.Insert_Stamp),
                    new SqlParameter("@Update_User_Id", LinkGroup.Update_User_Id), 
                    new SqlParameter("@Update_Stamp", LinkGroup.Update_Stamp)
				};

                if (!IsValidLinkGroup(LinkGroup.Parent_Group_Id))
                    Db.Insert("InsertLink_Group", arrParameter);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Adds each group-and-task pair through InsertLink_Item with no duplicate check; the first
        /// failure ends the loop with no report.
        /// </summary>
        public void InsertLinkItem(IList<Link_Item> lstLinkItem)
        {
            try
            {
                SqlParameter[] arrParameter;

                foreach (Link_Item linkItem in lstLinkItem)
                {
                    arrParameter = new SqlParameter[]{new SqlParameter("@Group_Id",linkItem.Group_Id),
                    new SqlParameter("@Task_Id", linkItem.Task_Id)
				};

                    Db.Insert("InsertLink_Item", arrParameter);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// True when some Link_Group row has this Parent_Group_id; like the other IsValid checks,
        /// it lets query exceptions reach the caller.
        /// </summary>
        public bool IsValidLinkGroup(string parentGroupId)
        {
            object returnValue = Db.GetScalar("select Parent_Group_id from Link_Group where Parent_Group_id = '" + EscapeSqlValue(parentGroupId) + "'");
            if (returnValue != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the shipments under a parent shipment id through GetShipmentByParentId.
        /// </summary>
        internal DataSet GetShipmentByParentId(string shipmentId)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@ShipmentId", shipmentId)
				};
                dtSet = Db.GetDataSet("GetShipmentByParentId", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Parcel counterpart of GetShipmentByParentId, calling GetShipmentParcelByParentId.
        /// </summary>
        internal DataSet GetShipmentParcelByParentId(string shipmentId)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@ShipmentId", shipmentId)
				};
                dtSet = Db.GetDataSet("GetShipmentParcelByParentId", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Calls GetEOTShipmentByTaskId for the task; like the other DataSet readers, it returns
        /// null when an exception is caught.
        /// </summary>
        internal DataSet GetEOTShipmentByTaskId(string taskId)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@TaskId", taskId)
				};
                dtSet = Db.GetDataSet("GetEOTShipmentByTaskId", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same shape as GetEOTShipmentByTaskId but calls GetEOTCOLLShipmentByTaskId, so the caller
        /// chooses the procedure by choosing the method.
        /// </summary>
        internal DataSet GetEOTCOLLShipmentByTaskId(string taskId)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@TaskId", taskId)
				};
                dtSet = Db.GetDataSet("GetEOTCOLLShipmentByTaskId", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads by shipment id through GetEOTShipmentById.
        /// </summary>
        internal DataSet GetEOTShipmentById(string shipmentId)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@ShipmentId", shipmentId)
				};
                dtSet = Db.GetDataSet("GetEOTShipmentById", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal DataSet GetEOTShipmenTDELRETById(string taskId)
        {
            DataSet dtSet = new DataSet();
            try
            {
                SqlParameter[] arrParameter;

                arrParameter = new SqlParameter[]{
			        new SqlParameter("@TaskId", taskId)
				};
                dtSet = Db.GetDataSet("GetEOTShipmenTDELRETById", arrParameter);
                return dtSet;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
