/*
 * Reads and updates proof-of-delivery data, waybills, linked identity numbers and events, mostly
 * through stored procedures called via the shared Db helper. Reads take a date, plus a company id
 * for events, and hand back the helper's DataSet. Updates report true when the helper call
 * completes without throwing. The two updatePODEventById overloads instead build inline SQL
 * against the Event table and let exceptions propagate.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace LANRITOR.DataLayer.DataObjects
{
    /// <summary>
    /// Every method here swallows exceptions without logging them itself. Reads return null on
    /// failure and updates return false, so callers must check for those values.
    /// </summary>
    public class PODDao
    {
        public DataSet getPod(DateTime dtPod)
        {
            DataSet resultsDataSet = new DataSet();
            try
            {
                SqlParameter[] SqlParams =
                { 
                    new SqlParameter("@DateofPOD",dtPod)
                };

                // The DataSet created above is replaced by the helper's result, so on success the
                // caller gets exactly what Db.GetDataSet returns.
                resultsDataSet = Db.GetDataSet("getPod", SqlParams);
                return resultsDataSet;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public DataSet getPodPending(DateTime dtPod)
        {
            DataSet resultsDataSet = new DataSet();
            try
            {
                SqlParameter[] SqlParams =
                { 
                    new SqlParameter("@DateofPOD",dtPod)
                };

                // Same pattern as getPod, sending the same @DateofPOD parameter to the
                // getPodPending procedure.
                resultsDataSet = Db.GetDataSet("getPodPending", SqlParams);
                return resultsDataSet;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public DataSet getLinkedIdentityNumbers(DateTime dtPod)
        {
            DataSet resultsDataSet = new DataSet();
            try
            {
                SqlParameter[] SqlParams =
                { 
                    new SqlParameter("@DateofPOD",dtPod)
                };

                resultsDataSet = Db.GetDataSet("getLinkedIdentityNumbers", SqlParams);
                return resultsDataSet;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public DataSet getEvents(DateTime dtEvent, int companyID)
        {
            DataSet resultsDataSet = new DataSet();
            try
            {
                SqlParameter[] SqlParams =
                { 
                    new SqlParameter("@Event_Datetime",dtEvent),
                    new SqlParameter("@companyId",companyID)
                };

                // Both the date and the company id go to the getEvent procedure; how the date is
                // matched is decided there.
                resultsDataSet = Db.GetDataSet("getEvent", SqlParams);
                return resultsDataSet;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public bool updateLinkedIdentityNumbers(string TaskID, string IdentityNumber)
        {
            try
            {
                SqlParameter[] SqlParams =
                { 
                    new SqlParameter("@TaskID",TaskID),
                    new SqlParameter("@IdentityNumber",IdentityNumber)
                
                };
                // true only means no exception was thrown; whatever Db.Update returns is
                // discarded.
                Db.Update("updateLinkedIdentityNumbers", SqlParams);
                return true;

            }
            catch (Exception e)
            {
                return false;
            }
        }

        public bool updatePOD(string WaybillID)
        {
            try
            {
                SqlParameter[] SqlParams =
                { 
                    new SqlParameter("@WaybillID",WaybillID)
                
                };
                // The waybill id is the only value passed to UpdatePOD, with the same
                // true-on-no-exception contract.
                Db.Update("UpdatePOD", SqlParams);
                return true;

            }
            catch (Exception e)
            {
                return false;
            }
        }

        public bool updatePODStatus(string WaybillID, int StatusID)
        {
            try
            {
                SqlParameter[] SqlParams =
                { 
                    new SqlParameter("@WaybillID",WaybillID),
                    new SqlParameter("@StatusID",StatusID)
                
                };
                // StatusID is passed through unchecked; which values are valid is up to
                // UpdatePODStatus.
                Db.Update("UpdatePODStatus", SqlParams);
                return true;

            }
            catch (Exception e)
            {
                return false;
            }
        }

        public DataSet GetShipmentByShipmentId(string shipmentId, string endorsementId)
        {
            
            try
            {
                SqlParameter[] SqlParams =
                { 
                    new SqlParameter("@ShipmentID",shipmentId)
                };
                // The helper's DataSet is returned directly, with null on any exception.
                return Db.GetDataSet("GetShipmentbyShipmentId", SqlParams);
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public void updatePODEventById(string eventID)
        {
            // Sets status 3 and stamps POD_Datetime with the database server's clock via
            // GetDATE(). Single quotes in the id are doubled so it stays inside the string
            // literal. A null id becomes an empty string, which matches only an event whose id is
            // empty.
            string sql = "update Event set Event_Status_Id=3,POD_Datetime=GetDATE() where Event_Id = '" + (eventID ?? "").Replace("'", "''") + "'";
            Db.Update(sql);
        }

        public void updatePODEventById(string eventID,int eventStatusId)
        {
            // Same as the other overload but with the caller's status; being an int, it is
            // concatenated as digits, so 5 gives "Event_Status_Id=5".
            string sql = "update Event set Event_Status_Id="+eventStatusId+",POD_Datetime=GetDATE() where Event_Id = '" + (eventID ?? "").Replace("'", "''") + "'";
            Db.Update(sql);
        }
    }
}
