/*
 * Reads endorsement records for the document feature and updates the status of related events.
 * geteDocsEndrosements runs one stored procedure and maps each result row to an edocsEndorsement.
 * The update methods either build literal SQL, with quotes doubled, and run it through
 * Db.Update(string), or call a stored procedure through the parameterised Db.Update. Most methods
 * swallow their errors, so callers only learn of a failure where a bool or null is returned.
 */
using System;
using System.Collections.Generic;
using LANRITOR.BusinessLayer.BusinessObjects;
using System.Data;
using System.Data.SqlClient;

namespace LANRITOR.DataLayer.DataObjects
{
    public class eDocsDao
    {
        /// <summary>
        /// Returns an empty list when Db.GetDataSet fails, because GetDataSet logs the error and
        /// returns null. Returns null when mapping a row throws, for example when a NULL Signature
        /// cannot be cast to byte[], or when the procedure returns no table.
        /// </summary>
        public IList<edocsEndorsement> geteDocsEndrosements()
        { 
    
            IList<edocsEndorsement> edocsEndo = new List<edocsEndorsement>();
            DataSet ds = new DataSet();

            byte[] signatureBlob;
            String picture = "";
            String id = "";
            String barcode = "";
            String carrierID = "";
            String carrierName = "";
            String driverName = "";
            String bagCondition = "";
            String eventDate = "";
            String comments = "";
            String customerCode = "";
            String identityNumber = "";
            // These three keep their initial "" unless the column check below passes.
            String shipmentRef = "";
            String shipmentTypeId = "";
            String taskProfile = "";
            String latitude = "";
            String longitude = "";
            edocsEndorsement tempEdocsEndo;

            try
            {
                // A null parameter array runs the procedure with no parameters, because GetDataSet
                // only adds parameters when the array is non-null.
                ds = Db.GetDataSet("getEndorsementsforeDocs", null);
                if (ds != null)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++) 
                    {
                        signatureBlob = (byte[])ds.Tables[0].Rows[i]["Signature"];
                        // DBNull.ToString gives "", so NULL columns become empty strings rather
                        // than null.
                        id = ds.Tables[0].Rows[i]["Endorsement_Id"].ToString();
                        barcode = ds.Tables[0].Rows[i]["Barcode"].ToString();
                        // The carrier, driver and bag fields are reset on every row and never read
                        // from the result, so every object gets empty strings for them.
                        carrierID = "";
                        carrierName = "";
                        driverName = "";
                        bagCondition = "";
                        eventDate = ds.Tables[0].Rows[i]["Event_Datetime"].ToString();
                        comments = ds.Tables[0].Rows[i]["Comments"].ToString();
                        customerCode = ds.Tables[0].Rows[i]["Customer_Code"].ToString();
                        identityNumber = ds.Tables[0].Rows[i]["Identity_Number"].ToString();
                        latitude = ds.Tables[0].Rows[i]["Latitude"].ToString();
                        longitude = ds.Tables[0].Rows[i]["Longitude"].ToString();
                        // The column count is the same for every row, so either all objects carry
                        // the shipment fields or none do.
                        if ( ds.Tables[0].Columns.Count > 6 ) 
                        { 
                            shipmentRef = ds.Tables[0].Rows[i]["Shipment_Reference"].ToString();
                            shipmentTypeId = ds.Tables[0].Rows[i]["Shipment_Type_Id"].ToString();
                            taskProfile = ds.Tables[0].Rows[i]["Task_Profile"].ToString();
                        } 

                        // All arguments after the signature are strings, so swapping two of them
                        // still compiles; the order must match the constructor's parameter order.
                        tempEdocsEndo = new edocsEndorsement(signatureBlob, id, barcode, carrierID, carrierName,
                        driverName, bagCondition, eventDate, comments, customerCode, identityNumber, 
                        shipmentRef, shipmentTypeId, taskProfile, latitude, longitude);
                        edocsEndo.Add(tempEdocsEndo);
                    }
                }

                return edocsEndo;
            }
            catch (Exception ex)
            {
                // Logged without a stack trace, and the partly built list is dropped in favour of
                // null.
                Db.LogError("geteDocsEndrosements", "", "", ex.Message, "", "", "Data", "getEndorsementsforeDocs", "");
                return null;
            }
        }

        public void voidDecompressImage() 
        {
        }

        public void updateEdocsEvents(string waybillID)
        {
            try
            {
                // Sets status 4 on events of type 34 whose Task_Id is the Delivery_Id of a waybill
                // with this barcode; a null barcode matches an empty one.
                string sql = "" +
                    "update Event set Event_Status_Id=4 " +
                    " where Event_Type_Id=34 and Task_Id in ( SELECT Delivery_Id FROM Waybill " +
                    " WHERE Barcode ='" + (waybillID ?? string.Empty).Replace("'", "''") + "')";
                // Db.Update(string) throws on failure, and the empty catch discards the error, so
                // callers cannot tell whether any row changed.
                Db.Update(sql);
            }
            catch
            { 
            }
        }

        public void updateEdocsEvents(string waybillID, short statusId)
        {
            try
            {
                // statusId is a short, so its text is only digits and perhaps a minus sign and
                // needs no quoting; 7 gives "Event_Status_Id=7 ".
                string sql = "" +
                    "update Event set Event_Status_Id=" + statusId + " " +
                    " where Event_Type_Id=34 and Task_Id in ( SELECT Delivery_Id FROM Waybill " +
                    " WHERE Barcode ='" + (waybillID ?? string.Empty).Replace("'", "''") + "')";
                Db.Update(sql);
            }
            catch
            {
            }
        }


        public void updateEdocsEventsByShipment(string shipmentRef)
        {
            try
            {
                // The inner join on Endorsement limits the update to events that carry an
                // endorsement.
                string sql = " UPDATE Event SET Event.Event_Status_Id=4 FROM Endorsement AS EN INNER JOIN";
                sql += " Event ON EN.Endorsement_Id = Event.Endorsement_Id INNER JOIN";
                sql += " Task AS T ON Event.Task_Id = T.Task_Id LEFT OUTER JOIN";
                sql += " Shipment AS S ON S.Task_ID = T.Task_Id";
                // Filtering on S.Shipment_Reference drops events whose task has no shipment,
                // because their reference is NULL and fails the comparison.
                sql = sql + " WHERE (Event.Event_Type_Id = 34)  AND (S.Shipment_Reference = '" + (shipmentRef ?? string.Empty).Replace("'", "''") + "')";
                Db.Update(sql);
            }
            catch
            {
            }
        }

        public bool updateEdocsEventStatus(string shmtBarcode, int eventStatusId)
        {
            try
            {
                SqlParameter[] sqlParameters = {
                                           new SqlParameter("@ShipmentBarCode", shmtBarcode), 
                                           new SqlParameter("@EventStatusId", eventStatusId)
                                            };
                // True only when the procedure reports more than zero affected rows; no match, or
                // a failure that Db logs, gives false.
                return Db.Update("UpdateEdocsEventStatus", sqlParameters);
            }
            catch (Exception)
            {
                // Only errors from building the parameters reach this catch.
                return false;
            }
        }
    }
}
