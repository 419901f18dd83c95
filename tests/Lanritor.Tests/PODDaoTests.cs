/*
 * Exercises PODDao reads and updates over proof-of-delivery events. A shared setup builds two
 * imported manifests plus events that each differ by one field, such as status, company, date or a
 * missing waybill, so each query's filter shows in which event IDs it returns. The second test
 * checks that each update touches only its target waybill, task or event and leaves the other rows
 * as they were.
 */
using System;
using System.Data;
using System.Linq;
using LANRITOR.DataLayer.DataObjects;
using Xunit;

namespace Lanritor.Tests
{
    [Collection("Database")]
    public class PODDaoTests
    {
        private readonly PODDao dao = new PODDao();
        /// <summary>
        /// Fixed reference date: setup events are placed at hours on this day and one a day before,
        /// so the date filters can be checked exactly.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2031, 1, 1);

        private static void Events()
        {
            // The read test expects Import(n) to yield task Tn_1 and waybill Wn, whose barcode
            // comes back as WBn.
            ManifestDaoTests.Import(9601);
            ManifestDaoTests.Import(9602);
            DatabaseFixture.Insert("Endorsement", "Endorsement_Id", "EN601", "Signature", new byte[] { 9, 8 }, "Comments", "signed");
            DatabaseFixture.Insert("Event", "Event_Id", "E601", "Event_Type_Id", 11, "Event_Status_Id", 1, "Task_Id", "T9601_1", "Waybill_Id", "W9601", "Endorsement_Id", "EN601", "Company_Id", 61, "Event_Datetime", Day.AddHours(9));
            // E602 differs from E601 in status 2 and company 62, so it is in getPod but not in
            // getPodPending.
            DatabaseFixture.Insert("Event", "Event_Id", "E602", "Event_Type_Id", 11, "Event_Status_Id", 2, "Task_Id", "T9601_1", "Waybill_Id", "W9601", "Company_Id", 62, "Event_Datetime", Day.AddHours(10));
            DatabaseFixture.Insert("Event", "Event_Id", "E603", "Event_Type_Id", 11, "Event_Status_Id", 1, "Task_Id", "T9602_1", "Waybill_Id", "W9602", "Company_Id", 61, "Event_Datetime", Day.AddHours(11));
            // E604 is dated the day before Day and is expected to be left out of every
            // date-filtered read.
            DatabaseFixture.Insert("Event", "Event_Id", "E604", "Event_Type_Id", 11, "Event_Status_Id", 1, "Task_Id", "T9602_1", "Waybill_Id", "W9602", "Company_Id", 61, "Event_Datetime", Day.AddDays(-1));
            new ManifestDao().InsertTask(new LANRITOR.BusinessLayer.BusinessObjects.Task { TaskId = "T9601_2", Identity_Number = "ID-1" });
            // E605 has no waybill, and its task carries identity number ID-1, which feeds
            // getLinkedIdentityNumbers.
            DatabaseFixture.Insert("Event", "Event_Id", "E605", "Event_Type_Id", 11, "Event_Status_Id", 1, "Task_Id", "T9601_2", "Company_Id", 63, "Event_Datetime", Day.AddHours(12));
        }

        /// <summary>
        /// Flattens the chosen column of the first table to strings, so results can be compared as
        /// arrays in row order.
        /// </summary>
        private static string[] Ids(DataSet ds, string column = "Event_Id")
        {
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray();
        }

        [Fact]
        public void ProofOfDeliveryDataIsRead()
        {
            Events();
            DataSet pod = dao.getPod(Day);
            // Expected in Event_Id order; E604 drops out because of its date.
            Assert.Equal(new[] { "E601", "E602", "E603", "E605" }, Ids(pod));
            Assert.Equal("WB9601", pod.Tables[0].Rows[0]["Waybill"]);
            Assert.Equal(new byte[] { 9, 8 }, pod.Tables[0].Rows[0]["Signature"]);
            // E602 drops out here because status 2 is not pending.
            Assert.Equal(new[] { "E601", "E603", "E605" }, Ids(dao.getPodPending(Day)));
            Assert.Equal(new[] { "T9601_2|ID-1" }, dao.getLinkedIdentityNumbers(Day).Tables[0].Rows.Cast<DataRow>().Select(r => r["Task_Id"] + "|" + r["Identity_Number"]));
            // Company 61 gives E601 and E603; E604 shares the company but not the date, and E605
            // belongs to company 63.
            Assert.Equal(new[] { "E601", "E603" }, Ids(dao.getEvents(Day, 61)));
            Assert.Equal(new[] { "E602" }, Ids(dao.getEvents(Day, 62)));

            new ShipmentDao().InsertShipment(new LANRITOR.BusinessLayer.BusinessObjects.Shipment { ShipmentId = "S601", ShipmentReference = "SR601", ShipmentDate = Day });
            // Looks up the shipment by ID, with endorsement EN601 also passed, and expects its
            // reference back.
            Assert.Equal(new[] { "SR601" }, Ids(dao.GetShipmentByShipmentId("S601", "EN601"), "Shipment_Reference"));

            // The first pending row is E601, so its waybill W9601 is updated; both of its events,
            // including E602 with status 2, end at status 3.
            Assert.True(dao.updatePOD(dao.getPodPending(Day).Tables[0].Rows[0]["Waybill_Id"].ToString()));
            Assert.Equal(new[] { "E601|3", "E602|3" }, DatabaseFixture.Rows("SELECT Event_Id, Event_Status_Id FROM Event WHERE Waybill_Id = 'W9601' ORDER BY Event_Id"));
        }

        [Fact]
        public void ProofOfDeliveryStateIsUpdated()
        {
            ManifestDaoTests.Import(9701);
            ManifestDaoTests.Import(9702);
            foreach (string e in new[] { "E701", "E702", "E703", "E704" })
                DatabaseFixture.Insert("Event", "Event_Id", e, "Event_Type_Id", 11, "Event_Status_Id", 1, "Waybill_Id", e == "E703" ? "W9702" : "W9701", "Task_Id", "T9701_1");

            // Only the named task gets the identity number; T9701_0 of the same manifest stays
            // empty.
            Assert.True(dao.updateLinkedIdentityNumbers("T9701_1", "ID-701"));
            Assert.Equal(new[] { "T9701_0|", "T9701_1|ID-701" }, DatabaseFixture.Rows("SELECT Task_Id, Identity_Number FROM Task WHERE Manifest_Id = 'C9701' ORDER BY Task_Id"));

            // Status 5 is written only to E703, the one event on W9702.
            Assert.True(dao.updatePODStatus("W9702", 5));
            Assert.Equal(new[] { "E701|1", "E702|1", "E703|5", "E704|1" }, DatabaseFixture.Rows("SELECT Event_Id, Event_Status_Id FROM Event WHERE Event_Id LIKE 'E70%' ORDER BY Event_Id"));
            // updatePOD sets status 3 and a POD time on all W9701 events but leaves E703 on the
            // other waybill alone.
            Assert.True(dao.updatePOD("W9701"));
            Assert.Equal(new[] { "E701|3|True", "E702|3|True", "E703|5|False", "E704|3|True" }, DatabaseFixture.Rows("SELECT Event_Id, Event_Status_Id, CASE WHEN POD_Datetime IS NULL THEN 'False' ELSE 'True' END FROM Event WHERE Event_Id LIKE 'E70%' ORDER BY Event_Id"));

            DatabaseFixture.Insert("Event", "Event_Id", "E711", "Event_Status_Id", 1);
            DatabaseFixture.Insert("Event", "Event_Id", "E712", "Event_Status_Id", 1);
            DatabaseFixture.Insert("Event", "Event_Id", "E713", "Event_Status_Id", 1);
            // Without a status argument the event gets 3; with one, that value is used; E713 is
            // not touched.
            dao.updatePODEventById("E711");
            dao.updatePODEventById("E712", 6);
            Assert.Equal(new[] { "E711|3", "E712|6", "E713|1" }, DatabaseFixture.Rows("SELECT Event_Id, Event_Status_Id FROM Event WHERE Event_Id LIKE 'E71%' ORDER BY Event_Id"));
            // POD_Datetime is expected to be the current time within a minute, while the untouched
            // event keeps a null, read back as an empty string.
            Assert.True(DateTime.Now - Convert.ToDateTime(DatabaseFixture.Rows("SELECT POD_Datetime FROM Event WHERE Event_Id = 'E712'")[0]) < TimeSpan.FromMinutes(1));
            Assert.Equal(new[] { "" }, DatabaseFixture.Rows("SELECT POD_Datetime FROM Event WHERE Event_Id = 'E713'"));
        }
    }
}
