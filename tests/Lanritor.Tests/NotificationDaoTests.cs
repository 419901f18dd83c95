/*
 * Exercises NotificationDao against a test database. Each test writes rows directly through
 * DatabaseFixture or through other calls, reads them back through the DAO, then checks table
 * contents with raw SQL. The first test follows recorded errors into queued SMS rows and then
 * marks those rows sent. The second reads pending notifications with their attachments, templates,
 * group members and users, then marks one notification sent.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using LANRITOR.DataLayer.DataObjects;
using Xunit;

namespace Lanritor.Tests
{
    /// <summary>
    /// xUnit runs classes in the same named collection one after another, so these tests never
    /// write to the shared tables at the same time.
    /// </summary>
    [Collection("Database")]
    public class NotificationDaoTests
    {
        private readonly NotificationDao dao = new NotificationDao();

        [Fact]
        public void WebServiceFailuresAreQueuedAsSms()
        {
            // Only the first two calls pass "Web Service Failure" as the sixth argument; the third
            // passes "Other" and is expected to stay out of both getEvents and the SMS queue.
            Db.LogError("WS", "", "", "GetManifest timed out", "", "Web Service Failure", "Error", "GetManifest", "");
            Db.LogError("WS", "", "", "PostPOD refused", "", "Web Service Failure", "Error", "PostPOD", "");
            Db.LogError("WS", "", "", "not a failure", "", "Other", "Error", "Other", "");

            // Descriptions are sorted before comparing, so the test does not depend on the order
            // in which getEvents returns rows.
            Assert.Equal(new[] { "GetManifest timed out", "PostPOD refused" }, dao.getEvents().Rows.Cast<DataRow>().Select(r => r["LogDescription"].ToString()).OrderBy(d => d));
            // Two messages times two recipients gives four unsent sms rows; each message is the
            // description prefixed with "LANRITOR:" and each subject is the sixth argument.
            Assert.Equal(new[] { "sms|0821234567|Web Service Failure|LANRITOR:GetManifest timed out", "sms|0821234567|Web Service Failure|LANRITOR:PostPOD refused",
                "sms|0837654321|Web Service Failure|LANRITOR:GetManifest timed out", "sms|0837654321|Web Service Failure|LANRITOR:PostPOD refused" },
                DatabaseFixture.Rows("SELECT Method, Recipient, Subject, Message FROM Notification_Detail WHERE Date_Sent IS NULL AND Method = 'sms' ORDER BY Recipient, Message"));

            // Pausing 1100 ms puts the updates at least one whole second after the errors were
            // recorded.
            Thread.Sleep(1100);
            // Every unsent row is marked, not only the sms ones, so the last assertion can expect
            // none left; after this, getEvents is expected to return nothing.
            foreach (string id in DatabaseFixture.Rows("SELECT Notification_Id FROM Notification_Detail WHERE Date_Sent IS NULL"))
                dao.updateNotifications(long.Parse(id));
            Assert.Empty(dao.getEvents().Rows);
            Assert.Empty(DatabaseFixture.Rows("SELECT Notification_Id FROM Notification_Detail WHERE Date_Sent IS NULL"));
        }

        [Fact]
        public void PendingNotificationsAreReadAndMarkedSent()
        {
            DatabaseFixture.Insert("Notification_Detail", "Method", "email", "Recipient", "ops@example.com", "Message", "POD ready");
            DatabaseFixture.Insert("Notification_Detail", "Method", "email", "Recipient", "desk@example.com", "Message", "POD late");
            long first = long.Parse(DatabaseFixture.Rows("SELECT Notification_Id FROM Notification_Detail WHERE Message = 'POD ready'")[0]);
            long second = long.Parse(DatabaseFixture.Rows("SELECT Notification_Id FROM Notification_Detail WHERE Message = 'POD late'")[0]);
            DatabaseFixture.Insert("Endorsement", "Endorsement_Id", "EN401", "Image_Type", "png", "Signature", new byte[] { 1, 2, 3 });
            DatabaseFixture.Insert("Event", "Event_Id", "E401", "Event_Type_Id", 11, "Event_Status_Id", 1, "Endorsement_Id", "EN401");
            // The first notification gets two attachment rows; E402 has no Event row, which the
            // later getAttachmentData check relies on.
            DatabaseFixture.Insert("NotificationAttachment", "Notification_Id", first, "Event_Id", "E401");
            DatabaseFixture.Insert("NotificationAttachment", "Notification_Id", first, "Event_Id", "E402");
            DatabaseFixture.Insert("Notification_Template", "Notification_Template_Id", 41, "Name", "POD", "Subject", "Proof of delivery");
            DatabaseFixture.Insert("Notification_Group_Member", "Template_Id", 41, "Member_Name", "Ann", "Email_Address", "ann@example.com");
            DatabaseFixture.Insert("Notification_Group_Member", "Template_Id", 41, "Member_Name", "Bob", "Email_Address", "bob@example.com");
            // Cid belongs to template 42, so it must not appear among the members of template 41.
            DatabaseFixture.Insert("Notification_Group_Member", "Template_Id", 42, "Member_Name", "Cid");
            DatabaseFixture.Insert("LANRITOR_User", "LANRITOR_User_Id", 401, "Application_User_Id", "app401");

            // Filtering on the "POD " prefix ignores unsent rows left by other tests.
            DataRow[] pending = dao.getNotifications().Rows.Cast<DataRow>().Where(r => r["Message"].ToString().StartsWith("POD ")).ToArray();
            // getNotifications yields one row per attachment, so "POD ready" appears twice, while
            // "POD late" with no attachment still appears once with an empty Event_Id.
            Assert.Equal(new[] { "POD late|", "POD ready|E401", "POD ready|E402" }, pending.Select(r => r["Message"] + "|" + r["Event_Id"]).OrderBy(s => s));
            Assert.Equal("Proof of delivery", dao.getNotificationTemplateByID(41).Rows[0]["Subject"]);
            Assert.Equal(new[] { "Ann", "Bob" }, dao.GetAssignedNotificationGroupMembers(41).Rows.Cast<DataRow>().Select(r => r["Member_Name"]));
            // E401's endorsement signature comes back as Image_Data; E402 yields no row because no
            // event or endorsement exists for it.
            Assert.Equal(new byte[] { 1, 2, 3 }, dao.getAttachmentData("E401").Rows[0]["Image_Data"]);
            Assert.Empty(dao.getAttachmentData("E402").Rows);
            Assert.Contains("app401", dao.GetLANRITORUsers().Rows.Cast<DataRow>().Select(r => r["Application_User_Id"]));

            // Marking the first notification sent drops both of its attachment rows from the
            // pending list and leaves the second untouched.
            dao.updateNotifications(first);
            Assert.Equal(new[] { "POD late" }, dao.getNotifications().Rows.Cast<DataRow>().Select(r => r["Message"].ToString()).Where(m => m.StartsWith("POD ")));
            // Date_Sent is expected to be the current time, checked with a one-minute tolerance.
            Assert.True(DateTime.Now - Convert.ToDateTime(DatabaseFixture.Rows("SELECT Date_Sent FROM Notification_Detail WHERE Notification_Id = @id", "@id", first)[0]) < TimeSpan.FromMinutes(1));
            // The second notification's Date_Sent stays null, which is read back here as an empty
            // string.
            Assert.Equal(new[] { "" }, DatabaseFixture.Rows("SELECT Date_Sent FROM Notification_Detail WHERE Notification_Id = @id", "@id", second));
        }
    }
}
