/*
 * Queues and tracks outgoing notifications held in Notification_Detail. getEvents turns new
 * web-service-failure log entries into unsent SMS rows. getNotifications reads every row whose
 * Date_Sent is still null, along with any attachments, and updateNotifications stamps Date_Sent
 * once a row is handled. Because getEvents only takes log entries newer than the latest Date_Sent,
 * that stamping also moves the window for the next scan. The template, group-member, attachment
 * and user lookups are thin wrappers over stored procedures.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Globalization;

namespace LANRITOR.DataLayer.DataObjects
{
    public class NotificationDao
    {
        public DataTable getNotifications()
        {
            DataTable mTable = null;
            // The left join keeps notifications that have no attachment; one with several
            // attachments comes back as one row per attachment.
            string sql = "SELECT * FROM Notification_Detail ND LEFT JOIN NotificationAttachment NA ON ND.Notification_Id=NA.Notification_Id where Date_Sent IS NULL";

                mTable = Db.GetDataTable(sql);
            return mTable;
        }

        public DataTable getNotificationTemplateByID(int notificationId)
        {
            DataTable mTable = new DataTable();
            string sqlqry = "getNotificationTemplateById";
            SqlParameter[] sqlParams =
            {
                new SqlParameter("@Notification_Template_ID", notificationId)};
            mTable = Db.GetDataTable(sqlqry, sqlParams);
            return mTable;

        }
        public DataTable GetAssignedNotificationGroupMembers(int templateID)
        {
            DataTable mTable = new DataTable();
            string sqlqry = "GetAssignedNotificationGroupMembers";
            SqlParameter[] sqlParams =
            {
                new SqlParameter("@Template_Id", templateID)};
            mTable = Db.GetDataTable(sqlqry, sqlParams);
            return mTable;

        }


        public DataTable getEvents()
        {
            DataTable mTable = null;
            string method = "";
            string recipient = "";
            string subject = "";
            // Computed once, so every row inserted in this call shares the same creation
            // timestamp, formatted with the DateFieldFormatWithFull setting.
            string eventCreatedDateTime = string.Format(CultureInfo.InvariantCulture, ConfigurationManager.AppSettings.Get("DateFieldFormatWithFull"), DateTime.Now);

            string[] RecipientList;
            string messageText = "";
            string timeStamp = "";
            // When no notification has a Date_Sent yet, isnull falls back to a fixed early date so
            // every matching log entry is picked up.
            string sql = "select LogDescription from LogEvents where Comments = 'Web Service Failure' and EventDateTime > (select isnull(max(Date_Sent),'01/01/01')  from Notification_Detail)";
                mTable = Db.GetDataTable(sql);
                foreach (DataRow dr in mTable.Rows)
                {
                    messageText = dr["LogDescription"].ToString();
                    method = "sms";
                    subject = "Web Service Failure";
                    recipient = System.Configuration.ConfigurationManager.AppSettings["smsSenderAddress"];
                    string lanritorClient = System.Configuration.ConfigurationManager.AppSettings["Client"];
                    // messageText is reloaded from the row on each pass, so the client prefix is
                    // added once per message rather than accumulating.
                    messageText = lanritorClient + ":" + messageText;
                    // One detail row is inserted per recipient per log entry: with
                    // smsSenderAddress "a;b" and three log rows, six rows are inserted, all with a
                    // null Date_Sent so getNotifications returns them.
                    RecipientList = recipient.Split(';');
                    for (int s = 0; s < RecipientList.Length; s++)
                    {
                        recipient = RecipientList[s];

                        SqlParameter[] sqlParams =
            {
                new SqlParameter("@method",method),
                new SqlParameter("@recipient",recipient),
                new SqlParameter("@subject",subject),
                new SqlParameter("@Message",messageText),
                new SqlParameter("@date_Sent",DBNull.Value),
                new SqlParameter("@event_CreateddateTime",eventCreatedDateTime),
                new SqlParameter("@notification_Id",SqlDbType.BigInt)};
                        // Index 6 is @notification_Id, marked as output for the procedure to fill;
                        // its value is not read afterwards.
                        sqlParams[6].Direction = ParameterDirection.Output;
                        Db.Insert("InsertNotification_Detail", sqlParams);
                    }
                }
                return mTable;
        }

        public DataTable getAttachmentData(string eventID)
        {
            SqlParameter[] sqlParams =
            { 
              new SqlParameter("@EventID",eventID)};
            return Db.GetDataTable("getImageDatabyEventID", sqlParams);
        }

        public void updateNotifications(long notificationId)
        {
            // The date is written as a quoted literal in the DateFieldFormatWithFull layout, so
            // that format must be one the database can parse.
            string sql = "UPDATE Notification_Detail set Date_Sent = '" + string.Format(CultureInfo.InvariantCulture, ConfigurationManager.AppSettings.Get("DateFieldFormatWithFull"), DateTime.Now) + "' where Notification_Id=" + notificationId;
            Db.Update(sql);
        }

        public DataTable GetLANRITORUsers()
        {
            return Db.GetDataTable("GetLanritorUsers");
        }
    }
}
