/*
 * Runs DebriefManifestDao's debrief readers and status updaters against rows each test seeds
 * through ManifestDao, ShipmentDao and direct inserts. Every test uses its own number range (9171,
 * 9181, …) for ids, since all tests share one database. Results are flattened into '|'-joined
 * strings, so a change in field order, formatting or row order fails the comparison. The readers
 * pick up every pending event, and the constructor clears status 1 from all events before each
 * test, so only events the running test inserts through Event are pending.
 * ManifestDaoTests.Import(n) supplies a manifest whose values (REF9171A, WB9171, PB9171A and so
 * on) the assertions expect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANRITOR.BusinessLayer.BusinessObjects;
using LANRITOR.DataLayer.DataObjects;
using Xunit;

namespace Lanritor.Tests
{
    [Collection("Database")]
    public class DebriefManifestDaoTests
    {
        /// <summary>
        /// New DAO instances for each test; the DAOs are given no state of their own here.
        /// </summary>
        private readonly DebriefManifestDao dao = new DebriefManifestDao();
        private readonly ManifestDao manifests = new ManifestDao();
        /// <summary>
        /// One fixed time is used for every manifest, shipment and event date, so results do not
        /// depend on when the tests run.
        /// </summary>
        private static readonly DateTime When = new DateTime(2026, 7, 1, 9, 0, 0);

        /// <summary>
        /// xUnit creates a new instance for each test, so this reset runs before every test, not
        /// once per class.
        /// </summary>
        public DebriefManifestDaoTests()
        {
            // Pending reads see every pending event; each test starts from none.
            DatabaseFixture.Query("UPDATE Event SET Event_Status_Id = 0 WHERE Event_Status_Id = 1");
        }

        /// <summary>
        /// Inserts a pending event (status 1) at When; extra column and value pairs are appended,
        /// e.g. "Parcel_Id", "P9191A". A null value is written as DBNull, so a column can be left
        /// empty.
        /// </summary>
        private static void Event(string id, int type, string taskId, params object[] more)
        {
            DatabaseFixture.Insert("Event", new object[] { "Event_Id", id, "Event_Type_Id", type, "Event_Status_Id", 1, "Task_Id", taskId, "Event_Datetime", When }.Concat(more).ToArray());
        }

        private static string Status(string eventId)
        {
            // Gives the first matching event as "status|time" or "status|no time", e.g. "2|time"
            // once the event is marked with a debrief time.
            return DatabaseFixture.Rows("SELECT Event_Status_Id, CASE WHEN Debrief_Datetime IS NULL THEN 'no time' ELSE 'time' END FROM Event WHERE Event_Id = @id", "@id", eventId)[0];
        }

        [Fact]
        public void CollectionManifestsAreDebriefed()
        {
            ManifestDaoTests.Import(9171);
            manifests.InsertWaybill(new List<Waybill> { new Waybill { WaybillId = "W9171X", Barcode = "WB9171X", CollectionId = "T9171_0", SenderName = "Second sender" } });
            manifests.InsertParcel(new List<Parcel> { new Parcel { ParcelId = "P9171X1", Barcode = "PX1", WaybillId = "W9171X" }, new Parcel { ParcelId = "P9171X2", Barcode = "PX2", WaybillId = "W9171X" } });
            Event("E9171", 21, "T9171_0");
            Event("E9172", 11, "T9171_1");
            manifests.InsertTask(new Task { TaskId = "T9179_0", ManifestId = "C9179" });
            Event("E9179", 21, "T9179_0");
            // C9172 in task order: a direct delivery, an event 11, an ordinary task, a task with no waybills, a shipment-profile task.
            manifests.InsertManifest(new Manifest { ManifestId = "C9172", ManifestDate = When });
            manifests.InsertTask(new Task { TaskId = "T9172_0", ManifestId = "C9172", TaskReference = "R0", IsDirectDelivery = true, Cash_Amount = 12, Identity_Number = "ID1", Cost_Centre = "CC1" });
            foreach (int t in new[] { 1, 2, 3, 4 }) manifests.InsertTask(new Task { TaskId = "T9172_" + t, ManifestId = "C9172", TaskReference = "R" + t, TaskProfile = t == 4 ? "WAYBILL" : null });
            manifests.InsertWaybill(new[] { 0, 1, 2 }.Select(t => new Waybill { WaybillId = "W9172" + t, Barcode = "WB9172" + t, CollectionId = "T9172_" + t, NumberOfParcels = 1 }).ToList());
            manifests.InsertParcel(new[] { 0, 1, 2 }.Select(t => new Parcel { ParcelId = "P9172" + t, Barcode = "PB9172" + t, WaybillId = "W9172" + t }).ToList());
            new ShipmentDao().InsertShipment(new Shipment { ShipmentId = "S9172", ShipmentBarcode = "SB9172", TaskId = "T9172_4", ExpectedQuantity = 2, ShipmentDate = When });
            new ShipmentDao().InsertShipment(new Shipment { ShipmentId = "S9172A", ShipmentBarcode = "SB9172A", TaskId = "T9172_4", ParentShipmentId = "S9172", ShipmentDate = When });
            foreach (int t in new[] { 0, 1, 2, 3, 4 }) Event("E9173" + t, t == 1 ? 11 : 21, "T9172_" + t);

            // C9179 gets a task but no manifest row in this test. Validation marks its event
            // status 2 with a debrief time and leaves E9171, whose manifest exists, pending.
            dao.ValidCollManifest();
            Assert.Equal("2|time", Status("E9179"));
            Assert.Equal("1|no time", Status("E9171"));

            // ManifestNumber is the manifest id without its leading letter, so C9171 reports as
            // "9171".
            CollectionDetail[] details = dao.getDebriefCollManifest().Where(d => d.ManifestNumber == "9171").ToArray();
            // There is one detail per task and waybill: REF9171A has WB9171 and WB9171X and so
            // gets two rows. ParcelNumber joins parcel barcodes with "; ". NumberOfItems follows
            // the waybill's NumberOfParcels, so WB9171X shows 0 despite having two parcels. The
            // type-21 event gives "Y" and "ONX", the type-11 event gives "N" and an empty waybill
            // number.
            Assert.Equal(new[] { "1|REF9171A|Y|ONX|WB9171|PB9171A; PB9171B|2", "1|REF9171A|Y|ONX|WB9171X|PX1; PX2|0", "2|REF9171B|N||WB9171|PB9171A; PB9171B|2" },
                details.Select(d => string.Join("|", d.LineNumber, d.TaskReference, d.ConsignmentType, d.WaybillNumber, d.HawbNumber, d.ParcelNumber, d.NumberOfItems)));
            Assert.Equal("", details[0].ExcpCode);
            // The row from the type-11 event carries the exception code "DL"; the row from the
            // type-21 event carries an empty string, not null.
            Assert.Equal("DL", details[2].ExcpCode);
            // Each detail also holds its waybills with sender details and their parcel objects;
            // here two parcels.
            Assert.Equal("Sender 9171|011 555 0001|2", details[0].Waybills[0].SenderName + "|" + details[0].Waybills[0].SenderTel + "|" + details[0].Waybills[0].Parcels.Count);
            // The direct delivery row gives cash as 12.00 and a DirectManifest of "D" followed by
            // the manifest id. The type-11 row gets DL and empty amounts, and other tasks show
            // 0.00. A task with no waybill still gives one row, with 0 items. For the WAYBILL
            // profile, the parent shipment barcode fills HawbNumber, its child barcode fills
            // ParcelNumber and ExpectedQuantity gives 2 items.
            Assert.Equal(new[] { "R0||12.00|ID1|CC1|DC9172|WB91720|PB91720|1", "R1|DL|||||WB91721|PB91721|1", "R2||0.00||||WB91722|PB91722|1", "R3||0.00||||||0", "R4||0.00||||SB9172|SB9172A|2" },
                dao.getDebriefCollManifest().Where(d => d.ManifestNumber == "9172").Select(d => string.Join("|", d.TaskReference, d.ExcpCode, d.CashAmount, d.ID, d.CostCentre, d.DirectManifest, d.HawbNumber, d.ParcelNumber, d.NumberOfItems)));
        }

        [Fact]
        public void AdhocCollectionsAreRead()
        {
            DatabaseFixture.Insert("Branch", "Branch_Id", 181, "Branch_Code", "B181");
            DatabaseFixture.Insert("Route", "Route_Id", 181, "Route_Code", "R181");
            // The suburb is found by postal code and trimmed, so the collection side shows "Berea"
            // rather than the address's own "Musgrave". Postal code 4075 has no Suburb row, so the
            // delivery side keeps "Umbilo".
            DatabaseFixture.Insert("Suburb", "Postal_Code", "4001", "Suburb_Name", " Berea ");
            manifests.InsertManifest(new Manifest { ManifestId = "C9181", ManifestDate = When, BranchId = 181, RouteId = 181, RegistrationNo = "ND 1" });
            manifests.InsertTask(new Task { TaskId = "T9181_0", ManifestId = "C9181", TaskTypeId = 3, AccountName = "ACC1" });
            Event("E9181", 21, "T9181_0");
            ShipmentDao shipments = new ShipmentDao();
            shipments.InsertShipmentAddress(new ShipmentAddress { ShipmentAddressId = "SA9181", Name = "Consignor", Address1 = "", Suburb = "Musgrave", PostalCode = "4001" });
            shipments.InsertShipmentAddress(new ShipmentAddress { ShipmentAddressId = "SA9182", Name = "Consignee", Address1 = "Block A", Address2 = "Main Rd", Suburb = "Umbilo", PostalCode = "4075" });
            shipments.InsertShipment(new Shipment { ShipmentId = "S9181", ShipmentBarcode = "SB9181", TaskId = "T9181_0", ShipmentSenderAddressId = "SA9181", ShipmentReceiverAddressId = "SA9182", ShipmentDate = When });
            shipments.InsertShipment(new Shipment { ShipmentId = "S9181A", ShipmentBarcode = "SB9181-1", TaskId = "T9181_0", ParentShipmentId = "S9181", ShipmentDate = When });
            shipments.InsertShipment(new Shipment { ShipmentId = "S9181B", ShipmentBarcode = "SB9181-2", TaskId = "T9181_0", ParentShipmentId = "S9181", ShipmentDate = When });

            string taskId;
            // The out parameter returns the task id of the ad hoc collection found. The vehicle
            // code comes from the manifest's RegistrationNo.
            AdhocCollManifest manifest = dao.GetAdhocCollManifest(out taskId).Single();
            Assert.Equal("T9181_0", taskId);
            Assert.Equal("B181|R181|ND 1", manifest.Manifest.BranchCode + "|" + manifest.Manifest.RouteCode + "|" + manifest.Vehicle.VehicleCode);

            AdhocCollection collection = dao.getAdhocCollection().Single();
            // The sender address's empty Address1 comes out as "N/A" for the street. The
            // receiver's Address1 and Address2 fill building and street, and the manifest id is
            // used as reference.
            Assert.Equal("SB9181|ACC1|Consignor|N/A|Berea|Consignee|Block A|Main Rd|Umbilo|C9181", string.Join("|", collection.Barcode, collection.AccountReference, collection.ConsignorName,
                collection.CollectionStreet, collection.CollectionSuburb, collection.ConsigneeName, collection.DeliveryBuilding, collection.DeliveryStreet, collection.DeliverySuburb, collection.ManifestReference));
            // Child shipments of S9181 become the parcels: the parent barcode goes in
            // WaybillBarcode and each child barcode in ParcelNumber, in insert order.
            Assert.Equal(new[] { "SB9181|SB9181-1", "SB9181|SB9181-2" }, collection.Parcels.Select(p => p.WaybillBarcode + "|" + p.ParcelNumber));
        }

        [Fact]
        public void DeliverySheetIsDebriefed()
        {
            DatabaseFixture.Insert("Status", "Status_Id", 191, "Description", "Endorsed");
            DatabaseFixture.Insert("Status", "Status_Id", 192, "Description", "Delivered");
            DatabaseFixture.Insert("Shipment_Type", "Shipment_Type_Id", 191, "Shipment_Type_Code", "PALLET");
            manifests.InsertManifest(new Manifest { ManifestId = "D9191", ManifestDate = When });
            manifests.InsertTask(new Task { TaskId = "T9191_0", ManifestId = "D9191", TaskTypeId = 2 });
            manifests.InsertParcel(new List<Parcel> { new Parcel { ParcelId = "P9191A", Barcode = "PB9191A", ParcelStatusId = 191 }, new Parcel { ParcelId = "P9191B", Barcode = "PB9191B", ParcelStatusId = 192 }, new Parcel { ParcelId = "P9191C", Barcode = "PB9191C", ParcelStatusId = 192 } });
            new ShipmentDao().InsertShipment(new Shipment { ShipmentId = "S9191", ShipmentReference = "SR9191", ShipmentTypeId = 191, ShipmentStatusId = 191, TaskId = "T9191_0", ShipmentDate = When });
            Event("E91911", 33, "T9191_0", "Parcel_Id", "P9191A");
            Event("E91912", 33, "T9191_0", "Parcel_Id", "P9191A", "Exception_Type_Code", "DMG");
            Event("E91913", 33, "T9191_0", "Parcel_Id", "P9191B");
            Event("E91914", 11, "T9191_0", "Parcel_Id", "P9191C", "Exception_Type_Code", "NOC");
            Event("E91915", 33, "T9191_0", "Shipment_Id", "S9191", "Exception_Type_Code", "REF");

            int taskType;
            string taskProfile;
            IList<DeliverySheetDebrief> sheet = dao.getDeliverySheetDebrief(out taskType, out taskProfile);
            // The shipment event comes first, with no parcel and with the shipment type code and
            // reference. Then there is one row per parcel: P9191A has two events, and its row
            // keeps id E91911 but takes DMG from E91912. In this data "YES" marks the rows that
            // carry an exception code. The manifest number drops the leading letter, as in
            // collections.
            Assert.Equal(new[] { "9191||E91915|YES|REF|PALLET|SR9191", "9191|PB9191A|E91911|YES|DMG||", "9191|PB9191B|E91913|NO|||", "9191|PB9191C|E91914|YES|NOC||" },
                sheet.Select(d => string.Join("|", d.ManifestId, d.ParcelNumber, d.EventId, d.ConsignmentType, d.ExcpCode, d.ShipmentType, d.ShipmentReference)));
            // taskType is the TaskTypeId of the debriefed task, 2 here.
            Assert.Equal(2, taskType);
            // The returned reason is the exception code of the event on the shipment with that
            // reference; an unknown reference gives "" rather than null.
            Assert.Equal("REF", dao.GetReturnedReasonByShipment("SR9191"));
            Assert.Equal("", dao.GetReturnedReasonByShipment("SR9199"));
        }

        [Fact]
        public void DebriefedEventsAndTasksAreMarked()
        {
            ManifestDaoTests.Import(9201);
            ManifestDaoTests.Import(9202);
            foreach (string e in new[] { "E9201|11|T9201_0", "E9202|33|T9201_1", "E9203|21|T9201_1", "E9204|11|T9201_1", "E9205|21|T9202_0", "E9206|21|T9202_0", "E9207|21|T9202_0", "E9208|21|T9202_1" })
            {
                string[] f = e.Split('|');
                Event(f[0], int.Parse(f[1]), f[2], "Parcel_Id", f[0] == "E9208" ? "P9202B" : null);
            }
            // For task REF9201B with 2 passed, the type-33 and type-11 events are marked status 2
            // with a time, while the type-21 event E9203 stays pending.
            dao.updateEvents("REF9201B", 2);
            Assert.Equal(new[] { "1|no time", "2|time", "1|no time", "2|time" }, new[] { "E9201", "E9202", "E9203", "E9204" }.Select(Status));
            // Without the second argument, the type-11 event on REF9201A's task is marked, and
            // E9203 on the other task is still untouched.
            dao.updateEvents("REF9201A");
            Assert.Equal("2|time", Status("E9201"));
            Assert.Equal("1|no time", Status("E9203"));
            dao.updateEventById("E9205");
            // updateEventById marks status 2 by default, or the given status such as 5, always
            // with a time. UpdateUnsuccessEventById sets status 2 but leaves Debrief_Datetime
            // empty.
            dao.updateEventById("E9206", 5);
            dao.UpdateUnsuccessEventById("E9207");
            Assert.Equal(new[] { "2|time", "5|time", "2|no time", "1|no time" }, new[] { "E9205", "E9206", "E9207", "E9208" }.Select(Status));
            // The parcel barcode PB9202B leads to parcel P9202B, so E9208, which has that
            // Parcel_Id, is marked.
            dao.UpdateEventByParcelNumber("PB9202B");
            Assert.Equal("2|time", Status("E9208"));
            // E9208 is reset to pending without a time so the next call can be seen to mark it
            // again.
            DatabaseFixture.Query("UPDATE Event SET Event_Status_Id = 1, Debrief_Datetime = NULL WHERE Event_Id = 'E9208'");
            // Given PB9202A, updateDelEvents marks E9208, although that event's own Parcel_Id is
            // P9202B, and leaves E9203 on manifest C9201 pending.
            dao.updateDelEvents("PB9202A");
            Assert.Equal(new[] { "1|no time", "2|time" }, new[] { "E9203", "E9208" }.Select(Status));

            // Only the named task gets IsDebrief 2; its sibling stays NULL, which Rows shows as an
            // empty value.
            dao.UpdateTaskDebrief("T9202_0", "REF9202A");
            Assert.Equal(new[] { "T9202_0|2", "T9202_1|" }, DatabaseFixture.Rows("SELECT Task_Id, IsDebrief FROM Task WHERE Manifest_Id = 'C9202' ORDER BY Task_Id"));
            new ShipmentDao().InsertShipment(new Shipment { ShipmentId = "S9201", ShipmentBarcode = "SB9201", TaskId = "T9201_0", ShipmentDate = When });
            // The shipment with barcode SB9201 moves to the task whose reference is REF9202B
            // (T9202_1). An unknown reference leaves the shipment on its current task.
            dao.updateTaskReference("SB9201", "REF9202B");
            Assert.Equal(new[] { "T9202_1" }, DatabaseFixture.Rows("SELECT Task_Id FROM Shipment WHERE Shipment_Id = 'S9201'"));
            dao.updateTaskReference("SB9201", "REF9299");
            Assert.Equal(new[] { "T9202_1" }, DatabaseFixture.Rows("SELECT Task_Id FROM Shipment WHERE Shipment_Id = 'S9201'"));
        }

        [Fact]
        public void EditedWaybillsAreGathered()
        {
            ManifestDaoTests.Import(9211);
            manifests.InsertWaybill(new List<Waybill> { new Waybill { WaybillId = "W9211X", Barcode = "WB9211X", SenderName = "Other", NumberOfParcels = 1, Weight = 3 } });
            DatabaseFixture.Insert("Event_Type", "Event_Type_Id", 50, "Event_Type", "EDIT", "Event_Code", "WB-EDIT");
            // Two edit events (type 50, code WB-EDIT) name their waybills through Waybill_Id;
            // W9211X has no collection task of its own.
            Event("E9211", 50, "T9211_0", "Waybill_Id", "W9211");
            Event("E9212", 50, "T9211_1", "Waybill_Id", "W9211X");

            var request = dao.GetEditWaybillDebriefRequest().request.esWaybills;
            // Each request holds one waybill per event, with consignor and item count. Items are
            // numbered 1, 2 in the same order, with quantity equal to the waybill's item count.
            Assert.Equal(new[] { "WB9211|Sender 9211|2", "WB9211X|Other|1" }, request.Waybills.Select(w => w.waybillNumber + "|" + w.consignorName + "|" + w.numberOfItems));
            Assert.Equal(new[] { "WB9211|1|2", "WB9211X|2|1" }, request.Items.Select(i => i.waybillNumber + "|" + i.lineNumber + "|" + i.quantity));
        }

        [Fact]
        public void EndOfTaskMobileEventsAreGathered()
        {
            string branchCode;
            // With no pending events the method gives null rather than an empty request.
            Assert.Null(dao.GetEOTDebriefMobileEvent(out branchCode));

            DatabaseFixture.Insert("Branch", "Branch_Id", 221, "Branch_Code", "B221");
            ManifestDaoTests.Import(9221);
            manifests.InsertManifest(new Manifest { ManifestId = "D9221", ManifestDate = When, BranchId = 221 });
            manifests.InsertTask(new Task { TaskId = "T9221_5", ManifestId = "D9221", TaskTypeId = 2 });
            DatabaseFixture.Insert("Event_Type", "Event_Type_Id", 60, "Event_Type", "EOT", "Event_Code", "DEL");
            DatabaseFixture.Insert("Endorsement", "Endorsement_Id", "EN9221", "Endorsement_Type_Id", 11, "Task_Id", "T9221_5", "Comments", "signed", "Failure_Description", "none\r\n");
            new ShipmentDao().InsertShipment(new Shipment { ShipmentId = "S9221", ShipmentReference = "SR9221", TaskId = "T9221_5", ShipmentDate = When });
            Event("E9221", 60, "T9221_5", "Waybill_Id", "W9221", "Shipment_Id", "S9221", "Endorsement_Id", "EN9221");

            // branchCode comes from the branch of the event's manifest, B221 for D9221.
            EventDetail detail = dao.GetEOTDebriefMobileEvent(out branchCode).request.eventDataSet.Events.EventDetail.Single();
            Assert.Equal("B221", branchCode);
            // The event code comes from Event_Type and the endorsement from Endorsement_Id. The
            // trailing "\r\n" of Failure_Description is removed, so "none\r\n" comes back as
            // "none".
            Assert.Equal("E9221|DEL|EN9221|signed|none", string.Join("|", detail.Event_ID, detail.Event_Code, detail.Endorsement.Endorsement_ID, detail.Endorsement.Endorsement_Comment, detail.Endorsement.Failure_Description));
            Assert.Equal("WB9221|Sender 9221|PB9221A,PB9221B", detail.Waybill.Single().Waybill_Number + "|" + detail.Waybill[0].Consignor_Name + "|" + string.Join(",", detail.Waybill[0].Parcel.Select(p => p.Parcel_Number)));
            // Both the collection and the delivery amount come out as 150.50, formatted with two
            // decimals.
            Assert.Equal("150.50|150.50", detail.Waybill[0].Actual_Collection_Amount + "|" + detail.Waybill[0].Actual_Delivery_Amount);
            Assert.Equal("SR9221", detail.Shipment.Single().Shipment_Reference);
        }

        [Fact]
        public void StartOfTaskEventsAreGathered()
        {
            string branchCode;
            // With no pending events the method gives null.
            Assert.Null(dao.GetSOTDebriefEvent(out branchCode));
            DatabaseFixture.Insert("Branch", "Branch_Id", 231, "Branch_Code", "B231");
            DatabaseFixture.Insert("Branch", "Branch_Id", 232, "Branch_Code", "B232");
            manifests.InsertManifest(new Manifest { ManifestId = "D9231", ManifestDate = When, BranchId = 231 });
            manifests.InsertManifest(new Manifest { ManifestId = "D9232", ManifestDate = When, BranchId = 232 });
            manifests.InsertTask(new Task { TaskId = "T9231_0", ManifestId = "D9231" });
            manifests.InsertTask(new Task { TaskId = "T9232_0", ManifestId = "D9232" });
            DatabaseFixture.Insert("Event_Type", "Event_Type_Id", 70, "Event_Type", "SOT", "Event_Code", "SOT-START");
            Event("E9231", 70, "T9231_0");
            Event("E9232", 70, "T9232_0");

            List<SOTEvent> events = dao.GetSOTDebriefEvent(out branchCode);
            // There is one entry per event, with the manifest id kept whole here (D9231), the
            // event code from Event_Type and the manifest's branch code.
            Assert.Equal(new[] { "D9231|E9231|SOT-START|B231", "D9232|E9232|SOT-START|B232" }, events.Select(e => string.Join("|", e.ManifestNumber, e.EventId, e.EventCode, e.BranchCode)));
            // The out branchCode is the branch of the last event listed, B232, not the first.
            Assert.Equal("B232", branchCode);
        }

        [Fact]
        public void WaitingTimesAreReadFromConfiguration()
        {
            DatabaseFixture.Insert("Configuration", "Parameter_Name", "DelDebriefWaitTime", "Parameter_Value", "15");
            DatabaseFixture.Insert("Configuration", "Parameter_Name", "PODWaitTime", "Parameter_Value", "20");
            DatabaseFixture.Insert("Configuration", "Parameter_Name", "COLLDebriefWaitTime", "Parameter_Value", "25");
            // Each waiting time is the integer value of its Configuration parameter.
            Assert.Equal(new[] { 15, 20, 25 }, new[] { dao.GetDelDebriefWaitingTime(), dao.GetPODWaitingTime(), dao.GetCollDebriefWaitingTime() });
            DatabaseFixture.Query("UPDATE Configuration SET Parameter_Value = ' ' WHERE Parameter_Name = 'PODWaitTime'");
            DatabaseFixture.Query("DELETE FROM Configuration WHERE Parameter_Name IN ('DelDebriefWaitTime', 'COLLDebriefWaitTime')");
            // A blank value and a missing row both give 0 rather than an exception.
            Assert.Equal(new[] { 0, 0, 0 }, new[] { dao.GetDelDebriefWaitingTime(), dao.GetPODWaitingTime(), dao.GetCollDebriefWaitingTime() });
        }
    }
}
