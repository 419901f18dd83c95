/*
 * Reads delivery debrief data and records debrief outcomes through stored procedures in the Flite
 * schema, using the shared Db helper. The read catches and logs any failure and returns null. The
 * write passes back the helper's own success flag.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace LANRITOR.DataLayer.DataObjects
{
    public class FWLDebriefDao
    {
        public DataSet GetDeliveryDebriefEvent()
        {
            DataSet resultsDataSet = new DataSet();
            try
            {
                resultsDataSet = Db.GetDataSet("Flite.GetDeliveryDebrief", null);
                return resultsDataSet;
            }
            catch (Exception e)
            {
                // On failure, the exception message and stack trace are logged under this method's
                // name and null is returned, so callers must test for null rather than catch.
                Db.LogError("GetDeliveryDebriefEvent", "", "", e.Message + "-" + e.StackTrace, "", "", "Exception", "", "");
                return null;
            }
        }

        public bool DebriefDeliveryManifest(string userCode, string eventSource, string deliveryManifestNo, string delNoteNo, string delNoteReason, bool isDNDebriefed, string delNoteLineNo, string delNoteLineReason, bool isDNLDebriefed, bool isDNLEndorsed, decimal failedQty, decimal deliveredQty)
        {
            bool isDebriefCompleted = false;

            // A null or empty manifest number skips the database call and the method returns
            // false; other empty arguments are still sent as given.
            if (!string.IsNullOrEmpty(deliveryManifestNo))
            {
                SqlParameter[] sqlParams =
                { 
                    new SqlParameter("@LoggedInUser", userCode),
                    new SqlParameter("@EventSource", eventSource),
                    new SqlParameter("@DeliveryManifestNumber", deliveryManifestNo),
                    new SqlParameter("@DeliveryNoteNumber", delNoteNo),
                    new SqlParameter("@DeliveryNoteReason", delNoteReason),
                    new SqlParameter("@IsDNDebriefed", isDNDebriefed),
                    new SqlParameter("@DeliveryNoteLineNumber", delNoteLineNo),
                    new SqlParameter("@DeliveryNoteLineReason", delNoteLineReason),
                    new SqlParameter("@IsDNLDebriefed", isDNLDebriefed),
                    new SqlParameter("@IsDNLEndorsed", isDNLEndorsed),
                    new SqlParameter("@FailedQuantity", failedQty),
                    new SqlParameter("@DeliveredQuantity", deliveredQty)
                };
                
                // Exceptions from the update are not caught here and reach the caller; the
                // returned flag is whatever Db.Update reports.
                isDebriefCompleted = Db.Update("[Flite].[DebriefDeliveryManifest]", sqlParams);
            }

            return isDebriefCompleted;
        }
        
    }
}
