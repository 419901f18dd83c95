/*
 * Exercises eDocsDao. One test reads endorsements together with the details of a waybill-linked or
 * a shipment-linked event. The other updates event statuses found through a waybill barcode, a
 * shipment barcode or a shipment reference. Both build data through ManifestDaoTests.Import,
 * ManifestDao and ShipmentDao, and insert endorsement and event rows directly.
 */
using System;
using System.Linq;
using LANRITOR.BusinessLayer.BusinessObjects;
using LANRITOR.DataLayer.DataObjects;
using Xunit;

namespace Lanritor.Tests
{
    [Collection("Database")]
    public class eDocsDaoTests
    {
        private readonly eDocsDao dao = new eDocsDao();

        [Fact]
        public void EndorsementsAreReadWithTheirSignatures()
        {
            ManifestDaoTests.Import(9801);
            // A separate task carrying customer code, identity number and profile, so the
            // shipment-linked endorsement can expose them.
            new ManifestDao().InsertTask(new Task { TaskId = "T9801_9", CustomerCode = "CUST9", Identity_Number = "ID9", TaskProfile = "BAG" });
            new ShipmentDao().InsertShipment(new Shipment { ShipmentId = "S9801", ShipmentReference = "SR9801", ShipmentTypeId = 4, TaskId = "T9801_9", ShipmentDate = new DateTime(2026, 6, 1) });
            DatabaseFixture.Insert("Endorsement", "Endorsement_Id", "EN9801", "Signature", new byte[] { 1, 2, 3 }, "Comments", "left at door", "Latitude", "-29.8", "Longitude", "31.0");
            // A 9000-byte signature checks that a large blob comes back whole.
            DatabaseFixture.Insert("Endorsement", "Endorsement_Id", "EN9802", "Signature", new byte[9000], "Comments", "signed");
            DatabaseFixture.Insert("Event", "Event_Id", "E9801", "Event_Type_Id", 34, "Event_Status_Id", 1, "Task_Id", "T9801_1", "Waybill_Id", "W9801", "Endorsement_Id", "EN9801", "Event_Datetime", new DateTime(2026, 6, 1, 9, 0, 0));
            DatabaseFixture.Insert("Event", "Event_Id", "E9802", "Event_Type_Id", 34, "Event_Status_Id", 1, "Task_Id", "T9801_9", "Shipment_Id", "S9801", "Endorsement_Id", "EN9802", "Event_Datetime", new DateTime(2026, 6, 1, 10, 0, 0));

            // Filtering by the EN980 prefix ignores endorsements from other tests; the asserts
            // expect EN9801 first.
            edocsEndorsement[] read = dao.geteDocsEndrosements().Where(e => e.Id.StartsWith("EN980")).ToArray();
            Assert.Equal(2, read.Length);
            Assert.Equal(new byte[] { 1, 2, 3 }, read[0].SignatureBlob);
            // The waybill-linked endorsement carries the barcode WB9801 and no shipment reference.
            Assert.Equal("WB9801|left at door|-29.8|31.0|", read[0].Barcode + "|" + read[0].Comments + "|" + read[0].Latitude + "|" + read[0].Longitude + "|" + read[0].ShipmentRef);
            Assert.Equal(new DateTime(2026, 6, 1, 9, 0, 0), Convert.ToDateTime(read[0].EventDate));
            Assert.Equal(9000, read[1].SignatureBlob.Length);
            // The shipment-linked endorsement takes customer code, identity number and profile
            // from task T9801_9, and reference and type from S9801.
            Assert.Equal("CUST9|ID9|SR9801|4|BAG", read[1].CustomerCode + "|" + read[1].IdentityNumber + "|" + read[1].ShipmentRef + "|" + read[1].ShipmentTypeId + "|" + read[1].TaskProfile);
        }

        [Fact]
        public void EndorsementEventsGetTheirStatus()
        {
            ManifestDaoTests.Import(9901);
            ManifestDaoTests.Import(9902);
            new ShipmentDao().InsertShipment(new Shipment { ShipmentId = "S9901", ShipmentReference = "SR9901", ShipmentBarcode = "SB9901", TaskId = "T9901_1", ShipmentDate = new DateTime(2026, 6, 1) });
            DatabaseFixture.Insert("Endorsement", "Endorsement_Id", "EN9901");
            // Each entry is event ID, event type and task; E9902 is type 11, not 34, and is never
            // changed below.
            string[] events = { "E9901|34|T9901_1", "E9902|11|T9901_1", "E9903|34|T9902_1" };
            foreach (string e in events)
            {
                string[] f = e.Split('|');
                DatabaseFixture.Insert("Event", "Event_Id", f[0], "Event_Type_Id", int.Parse(f[1]), "Event_Status_Id", 1, "Task_Id", f[2], "Endorsement_Id", "EN9901");
            }
            string status = "SELECT Event_Id, Event_Status_Id FROM Event WHERE Event_Id LIKE 'E990%' ORDER BY Event_Id";

            // E9901 has no waybill but is on task T9901_1, and it alone changes, to 4 when no
            // status is passed.
            dao.updateEdocsEvents("WB9901");
            Assert.Equal(new[] { "E9901|4", "E9902|1", "E9903|1" }, DatabaseFixture.Rows(status));
            // Passing 7 writes that status to E9903, on the other manifest's task.
            dao.updateEdocsEvents("WB9902", 7);
            Assert.Equal(new[] { "E9901|4", "E9902|1", "E9903|7" }, DatabaseFixture.Rows(status));
            // Shipment barcode SB9901 is on the shipment for T9901_1, so E9901 moves to 5 and the
            // call returns true; an unknown barcode returns false.
            Assert.True(dao.updateEdocsEventStatus("SB9901", 5));
            Assert.Equal(new[] { "E9901|5", "E9902|1", "E9903|7" }, DatabaseFixture.Rows(status));
            Assert.False(dao.updateEdocsEventStatus("SB9999", 5));
            // Looking up by shipment reference SR9901 sets the same event back to 4.
            dao.updateEdocsEventsByShipment("SR9901");
            Assert.Equal(new[] { "E9901|4", "E9902|1", "E9903|7" }, DatabaseFixture.Rows(status));
        }
    }
}
