/*
 * Tests ManifestDao against the database. A static Import helper loads a small manifest with two
 * tasks, one waybill and two parcels. Each test then inserts further rows, calls the DAO's lookup,
 * check, update and delete methods, and compares their results with what DatabaseFixture reads
 * back. FWLDebriefDaoTests also calls Import to seed its data. Every test uses its own number,
 * such as 9001 or 9401, so its ids stay apart from those of other tests writing to the same
 * tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LANRITOR.BusinessLayer.BusinessObjects;
using LANRITOR.DataLayer.DataObjects;
using Xunit;

namespace Lanritor.Tests
{
    [Collection("Database")]
    public class ManifestDaoTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own dao; Import
        /// builds a separate one because it is static.
        /// </summary>
        private readonly ManifestDao dao = new ManifestDao();

        /// <summary>Imports manifest C{n}: tasks T{n}_0 and T{n}_1, waybill W{n} with parcels P{n}A and P{n}B on the first.</summary>
        public static void Import(int n, int userId = 7)
        {
            ManifestDao dao = new ManifestDao();
            // All ids derive from n, so Import(9501) gives manifest C9501, tasks T9501_0 and
            // T9501_1, and waybill W9501. Calling it twice with the same n would reuse those ids.
            string m = "C" + n, t0 = "T" + n + "_0", t1 = "T" + n + "_1", w = "W" + n;
            // userId becomes the manifest's LANRITOR user, which deleteFullCollManifestByUserID
            // later checks against. Route 3 is what UpdateManifest leaves in place when no route
            // is given.
            dao.InsertManifest(new Manifest { ManifestId = m, Name = "Manifest " + n, CompanyId = 1, ManifestDate = new DateTime(2026, 5, 1), NoOfTasks = 2, LanritorUserId = userId, RouteId = 3 });
            dao.InsertTask(new Task { TaskId = t0, ManifestId = m, TaskReference = "REF" + n + "A", RouteSeq = 4, TaskTypeId = 1, Shipper_Reference = "SHIP" + n });
            // T{n}_1 fills the optional task fields that ManifestIsImported reads back, such as
            // region, payment and parent task. Its RouteSeq of 9 is the highest, and
            // getLastRouteSequence is expected to return it.
            dao.InsertTask(new Task { TaskId = t1, ManifestId = m, TaskReference = "REF" + n + "B", RouteSeq = 9, TaskTypeId = 2, RegionId = 5, ActualPaymentAmount = 150.5m, PaymentRef = "PAY" + n, ParentTaskId = t0, NonScheduleSenderName = "Walk-in", CustomerOrder = "ORD" + n, ProcessProfileID = 4 });
            // T{n}_0 is set as the waybill's collection and T{n}_1 as its delivery; service type
            // 111 matches an id that LookupDaoTests stores.
            Waybill waybill = new Waybill { WaybillId = w, Barcode = "WB" + n, CollectionId = t0, DeliveryId = t1, WaybillDate = new DateTime(2026, 5, 1, 8, 30, 0), SenderName = "Sender " + n, SenderTel = "011 555 0001", RecipientName = "Recipient " + n, RecipientTel = "021 555 0002", NumberOfParcels = 2, ServiceTypeId = 111 };
            // The same waybill goes in twice, yet the tests expect a single W{n} row when reading
            // it back, so a repeated id within one call must not produce a second row.
            dao.InsertWaybill(new List<Waybill> { waybill, waybill });
            dao.InsertParcel(new List<Parcel> { new Parcel { ParcelId = "P" + n + "A", Barcode = "PB" + n + "A", WaybillId = w, Description = "box" }, new Parcel { ParcelId = "P" + n + "B", Barcode = "PB" + n + "B", WaybillId = w, Description = "bag" } });
        }

        [Fact]
        public void ManifestIsImported()
        {
            Import(9001);
            Waybill expected = new Waybill { WaybillId = "EW9001", Barcode = "EWB9001", SenderTel = "011", RecipientTel = "021" };
            dao.InsertExpectedWaybill(expected);
            dao.InsertExpectedParcel(new List<Parcel> { new Parcel { ParcelId = "EP9001A", WaybillId = "EW9001" }, new Parcel { ParcelId = "EP9001B", WaybillId = "EW9001" } });
            List<WaybillAttribute> attributes = new List<WaybillAttribute> { new WaybillAttribute { WaybillId = "W9001", ParcelId = "P9001A", WaybillUnitType = "BOX", WaybillUnitAttributeType = "FRAGILE" }, new WaybillAttribute { WaybillId = "W9001", ParcelId = "P9001B", WaybillUnitType = "BAG", WaybillUnitAttributeType = "WET" } };
            // The same attribute list is written to both the waybill and the expected tables under
            // the one attribute id UA9001.
            dao.InsertWaybillUnitAttribute(attributes, "UA9001");
            dao.InsertExpectedWaybillUnitAttribute(attributes, "UA9001");
            dao.InsertLinkGroup(new Link_Group { Group_Id = "G9001", Parent_Group_Id = "PG9001", Task_Status_Id = 1 });
            // G9002 sets no Task_Status_Id and is expected not to be found under PG9001 by the
            // check below.
            dao.InsertLinkGroup(new Link_Group { Group_Id = "G9002", Parent_Group_Id = "PG9001" });
            dao.InsertLinkItem(new List<Link_Item> { new Link_Item { Group_Id = "G9001", Task_Id = "T9001_0" }, new Link_Item { Group_Id = "G9001", Task_Id = "T9001_1" } });

            Assert.Equal(new[] { "Manifest 9001|2" }, DatabaseFixture.Rows("SELECT Name, No_Of_Tasks FROM Manifest WHERE Manifest_Id = 'C9001'"));
            // T9001_0 sets no RegionId and reads back with an empty Region_Id, while T9001_1 keeps
            // its 5.
            Assert.Equal(new[] { "T9001_0|REF9001A|", "T9001_1|REF9001B|5" }, DatabaseFixture.Rows("SELECT Task_Id, TaskReference, Region_Id FROM Task WHERE Manifest_Id = 'C9001' ORDER BY Task_Id"));
            Assert.Equal(new[] { "150.50|PAY9001|T9001_0|Walk-in|ORD9001|4" }, DatabaseFixture.Rows("SELECT Actual_Payment_Amount, Payment_Ref, Parent_Task_Id, Non_Schedule_Sender_Name, Customer_Order, Process_Profile_ID FROM Task WHERE Task_Id = 'T9001_1'"));
            Assert.Equal(new[] { "WB9001|011 555 0001|021 555 0002|2026/05/01 08:30:00" }, DatabaseFixture.Rows("SELECT Barcode, Sender_Tel, Recipient_Tel, Waybill_Date FROM Waybill WHERE Waybill_Id = 'W9001'"));
            Assert.Equal(new[] { "PB9001A|box", "PB9001B|bag" }, DatabaseFixture.Rows("SELECT Barcode, Description FROM Parcel WHERE Waybill_Id = 'W9001' ORDER BY Barcode"));
            Assert.Equal(new[] { "UA9001|P9001A|FRAGILE", "UA9001|P9001B|WET" }, DatabaseFixture.Rows("SELECT Waybill_Unit_Attribute_Id, Parcel_Id, Waybill_Unit_Attribute_Type FROM Waybill_Unit_Attribute WHERE Waybill_Id = 'W9001' ORDER BY Parcel_Id"));
            Assert.Equal(new[] { "EWB9001|011" }, DatabaseFixture.Rows("SELECT Barcode, Sender_Tel FROM Expected_Waybill WHERE Waybill_Id = 'EW9001'"));
            Assert.Equal(2, DatabaseFixture.Rows("SELECT Parcel_Id FROM Expected_Parcel WHERE Waybill_Id = 'EW9001'").Length);
            Assert.Equal(2, DatabaseFixture.Rows("SELECT Parcel_Id FROM Expected_Waybill_Unit_Attribute WHERE Waybill_Id = 'W9001'").Length);
            Assert.Equal(new[] { "G9001" }, DatabaseFixture.Rows("SELECT Group_Id FROM Link_Group WHERE Parent_Group_Id = 'PG9001'"));
            Assert.Equal(new[] { "T9001_0", "T9001_1" }, DatabaseFixture.Rows("SELECT Task_Id FROM Link_Item WHERE Group_Id = 'G9001' ORDER BY Task_Id"));

            Assert.True(dao.InsertManifestRef("MR9001", new DateTime(2026, 5, 1)));
            Assert.Single(DatabaseFixture.Rows("SELECT Manifest_Ref FROM Manifest_Ref WHERE Manifest_Ref = 'MR9001'"));
            Assert.True(dao.DeleteManifestRef("MR9001"));
            Assert.Empty(DatabaseFixture.Rows("SELECT Manifest_Ref FROM Manifest_Ref WHERE Manifest_Ref = 'MR9001'"));
            // A second delete of the same reference finds nothing and returns false.
            Assert.False(dao.DeleteManifestRef("MR9001"));

            dao.insertLastwebserviceCall("Import9001", new DateTime(2026, 5, 1, 6, 0, 0));
            dao.insertLastwebserviceCall("Import9001", new DateTime(2026, 5, 2, 7, 0, 0));
            // After two calls with the same name, getLastwebserviceCall is expected to return the
            // time from the second call.
            Assert.Equal(new DateTime(2026, 5, 2, 7, 0, 0), Convert.ToDateTime(dao.getLastwebserviceCall("Import9001")));
        }

        [Fact]
        public void IdsAndSettingsAreLookedUp()
        {
            new LookupDao().InsertServiceType(new List<ServiceType> { new ServiceType { ServiceTypeId = 201, ServiceTypeCode = "ONX", Description = "Overnight Express", Name = "Overnight" }, new ServiceType { ServiceTypeId = 202, ServiceTypeCode = "ECO", Description = "Economy", Name = "Eco" } });
            // The value is matched against the code, the description or the name. ECO's
            // description Economy gives 202, ONX's name Overnight gives 201, and an unknown value
            // gives "0".
            Assert.Equal("201", dao.getServiceTypeByCode("ONX"));
            Assert.Equal("202", dao.getServiceTypeByCode("Economy"));
            Assert.Equal("201", dao.getServiceTypeByCode("Overnight"));
            Assert.Equal("0", dao.getServiceTypeByCode("Teleport"));

            new LookupDao().InsertRoute(new List<Route> { new Route { RouteId = 301, RegionId = 31, RouteCode = "R301" }, new Route { RouteId = 302, RegionId = 32, RouteCode = "R302" } });
            DatabaseFixture.Query("INSERT INTO Region (Region_Id, Region_Code) VALUES (31, @code)", "@code", "WC");
            DatabaseFixture.Query("INSERT INTO Branch (Branch_Id, Branch_Code, Region_Id) VALUES (41, @code, 32)", "@code", "CPT");
            // Without a branch, a known code gives its route id and an unknown one gives "19".
            Assert.Equal("301", dao.GetRouteIdByRouteCode("R301"));
            Assert.Equal("19", dao.GetRouteIdByRouteCode("R999"));
            // Branch CPT lies in region 32. A known code still gives its own route, R301 in region
            // 31, while an unknown code falls back to R302, the route of the branch's region; an
            // unknown branch gives "0".
            Assert.Equal("301", dao.GetRouteIdByRouteCode("R301", "CPT"));
            Assert.Equal("302", dao.GetRouteIdByRouteCode("R999", "CPT"));
            Assert.Equal("0", dao.GetRouteIdByRouteCode("R999", "JHB"));
            Assert.Equal("31", dao.GetRegionIdByRegionCode("WC"));
            // A missing region code gives null, not the empty string that the user and shipment
            // type lookups below return.
            Assert.Null(dao.GetRegionIdByRegionCode("EC"));

            DatabaseFixture.Query("INSERT INTO LANRITOR_User (LANRITOR_User_Id, Application_User_Id) VALUES (77, @app)", "@app", "O'Neil");
            // The application id contains a quote character and is still expected to match.
            Assert.Equal("77", dao.getLANRITORUserIDByApplicationID("O'Neil"));
            Assert.Equal("", dao.getLANRITORUserIDByApplicationID("nobody"));

            DatabaseFixture.Query("INSERT INTO Shipment_Type (Shipment_Type_Id, Shipment_Type_Code) VALUES (5, @code)", "@code", "BAG");
            Assert.Equal("5", dao.GetShipmentTypeIdByCode("BAG"));
            Assert.Equal("", dao.GetShipmentTypeIdByCode("BOX"));

            // T201_0 is not a task from Import, and the shipment insert still returns true.
            Assert.Equal(true, new ShipmentDao().InsertShipment(new Shipment { ShipmentId = "S201", ShipmentReference = "Ref-Mixed", TaskId = "T201_0", ShipmentDate = new DateTime(2026, 5, 1) }));
            // Both the reference and the task id are matched without regard to case; the same
            // reference under another task gives "".
            Assert.Equal("S201", dao.GetShipmentIdByRef("ref-MIXED", "t201_0"));
            Assert.Equal("", dao.GetShipmentIdByRef("ref-mixed", "T202_0"));

            new LookupDao().InsertCompany(new List<Company> { new Company { CompanyId = 231, Name = "Zed", DefaultParcelsPerWaybill = 3 }, new Company { CompanyId = 232, Name = "Yak" } });
            // The result is indexed by column name, and integer columns come back as long; an
            // unknown company id gives null.
            Assert.Equal("Zed", dao.getCompanyParametersbyCompanyID(231)["Name"]);
            Assert.Equal(3L, dao.getCompanyParametersbyCompanyID(231)["Default_Parcels_Per_Waybill"]);
            Assert.Null(dao.getCompanyParametersbyCompanyID(239));

            DatabaseFixture.Query("INSERT INTO Configuration (Parameter_Name, Parameter_Value) VALUES (@name, 'YES')", "@name", "AutoLinkTasks");
            // The parameter name matches case-insensitively, and a name not in Configuration gives
            // "NO".
            Assert.Equal("YES", dao.GetConfiguration("autolinktasks"));
            Assert.Equal("NO", dao.GetConfiguration("AutoSplitTasks"));

            Import(9201);
            dao.InsertManifest(new Manifest { ManifestId = "C9202", ManifestDate = new DateTime(2026, 5, 1) });
            // C9201's tasks have RouteSeq 4 and 9, so the highest, 9, is returned; C9202 has no
            // tasks and gives 0.
            Assert.Equal(9, dao.getLastRouteSequence("C9201"));
            Assert.Equal(0, dao.getLastRouteSequence("C9202"));
        }

        [Fact]
        public void WhatExistsIsChecked()
        {
            Import(9301);
            dao.InsertExpectedWaybill(new Waybill { WaybillId = "EW9301" });
            dao.InsertExpectedParcel(new List<Parcel> { new Parcel { ParcelId = "EP9301" } });
            dao.InsertLinkGroup(new Link_Group { Group_Id = "G9301", Parent_Group_Id = "PG9301" });
            // C9302 is given LANRITOR user 3 so that ValidateLanritorUser finds it; C9399 exists
            // in no table.
            dao.InsertManifest(new Manifest { ManifestId = "C9302", ManifestDate = new DateTime(2026, 5, 1), LanritorUserId = 3 });

            // checkTaskAvailability looks up the task reference within the manifest; REF9301B
            // belongs to T9301_1.
            Assert.True(dao.checkTaskAvailability("C9301", "REF9301B"));
            Assert.False(dao.checkTaskAvailability("C9301", "REF9999"));
            Assert.True(dao.checkExpectedWaybillAvailability("EW9301", ""));
            // Waybills and parcels from Import exist only in the plain tables, and the expected
            // ones only in the expected tables, so each check finds its own kind and not the
            // other.
            Assert.False(dao.checkExpectedWaybillAvailability("W9301", ""));
            Assert.True(dao.checkParcelAvailability("P9301A", ""));
            Assert.False(dao.checkParcelAvailability("EP9301", ""));
            Assert.True(dao.checkExpectedParcelAvailability("EP9301", ""));
            Assert.False(dao.checkExpectedParcelAvailability("P9301A", ""));
            Assert.True(dao.getManifestByID("C9301"));
            Assert.False(dao.getManifestByID("C9399"));
            Assert.True(dao.ValidateLanritorUser("C9302"));
            Assert.False(dao.ValidateLanritorUser("C9399"));
            Assert.True(dao.IsValidTask("T9301_1"));
            Assert.False(dao.IsValidTask("T9301_2"));
            Assert.True(dao.IsValidWaybill("W9301"));
            Assert.False(dao.IsValidWaybill("W9399"));
            // PG9301, the parent id, is expected to be found, while the group's own id G9301 is
            // not.
            Assert.True(dao.IsValidLinkGroup("PG9301"));
            Assert.False(dao.IsValidLinkGroup("G9301"));
        }

        [Fact]
        public void ManifestsAreChangedHeldAndRemoved()
        {
            Import(9401);
            Import(9402);
            // With no route argument only the user changes, and Route_Id keeps the 3 set by
            // Import; the third argument sets the route as well.
            Assert.Equal("1", dao.UpdateManifest("C9401", "12"));
            Assert.Equal(new[] { "12|3" }, DatabaseFixture.Rows("SELECT LANRITOR_User_Id, Route_Id FROM Manifest WHERE Manifest_Id = 'C9401'"));
            Assert.Equal("1", dao.UpdateManifest("C9401", "13", "6"));
            Assert.Equal(new[] { "13|6" }, DatabaseFixture.Rows("SELECT LANRITOR_User_Id, Route_Id FROM Manifest WHERE Manifest_Id = 'C9401'"));
            // A user value that is not a plain id is expected to give something other than "1" and
            // to leave both C9401 and C9402 as they were.
            Assert.NotEqual("1", dao.UpdateManifest("C9401", "13; DELETE FROM Manifest"));
            Assert.Equal(new[] { "13|6" }, DatabaseFixture.Rows("SELECT LANRITOR_User_Id, Route_Id FROM Manifest WHERE Manifest_Id = 'C9401'"));
            Assert.Equal(new[] { "7|3" }, DatabaseFixture.Rows("SELECT LANRITOR_User_Id, Route_Id FROM Manifest WHERE Manifest_Id = 'C9402'"));

            Assert.True(dao.HoldFullCollManifestByManifestID("C9401"));
            // Only the named manifest is held; C9402's Is_Held stays empty.
            Assert.Equal(new[] { "C9401|1", "C9402|" }, DatabaseFixture.Rows("SELECT Manifest_Id, Is_Held FROM Manifest WHERE Manifest_Id IN ('C9401', 'C9402') ORDER BY Manifest_Id"));

            // Import gave C9402 user 7, so user 8 is refused, while user 7 removes the manifest
            // together with its tasks.
            Assert.False(dao.deleteFullCollManifestByUserID("C9402", "8"));
            Assert.True(dao.deleteFullCollManifestByUserID("C9402", "7"));
            Assert.Empty(DatabaseFixture.Rows("SELECT Task_Id FROM Task WHERE Manifest_Id = 'C9402'"));
            Assert.Equal("1", dao.deleteManifest("C9401"));
            Assert.Empty(DatabaseFixture.Rows("SELECT Manifest_Id FROM Manifest WHERE Manifest_Id IN ('C9401', 'C9402')"));
            // deleteManifest removes only the manifest row; its two tasks are expected to remain.
            Assert.Equal(2, DatabaseFixture.Rows("SELECT Task_Id FROM Task WHERE Manifest_Id = 'C9401'").Length);
        }

        [Fact]
        public void TaskWaybillsAndParcelsAreRead()
        {
            Import(9501);
            // Only one row is expected even though Import inserted the waybill twice.
            // Shipper_Reference comes from task T9501_0, and the recipient number is read as
            // Recipient_Tel1.
            DataTable waybills = dao.GetWaybillByTask("T9501_0").Tables[0];
            Assert.Single(waybills.Rows);
            Assert.Equal("WB9501", waybills.Rows[0]["Barcode"]);
            Assert.Equal("011 555 0001", waybills.Rows[0]["Sender_Tel"]);
            Assert.Equal("021 555 0002", waybills.Rows[0]["Recipient_Tel1"]);
            Assert.Equal("SHIP9501", waybills.Rows[0]["Shipper_Reference"]);

            // getParcelByWaybill takes the waybill barcode WB9501, not the id W9501, and the rows
            // are checked by position in A, B order.
            DataTable parcels = dao.getParcelByWaybill("WB9501").Tables[0];
            Assert.Equal(new[] { "PB9501A", "PB9501B" }, new[] { parcels.Rows[0]["Barcode"], parcels.Rows[1]["Barcode"] });
            Assert.Equal("bag", parcels.Rows[1]["Description"]);

            ShipmentDao shipments = new ShipmentDao();
            shipments.InsertShipmentAddress(new ShipmentAddress { ShipmentAddressId = "SA9501", Name = "Shipper Co", ContactTelephone = "012 345" });
            shipments.InsertShipment(new Shipment { ShipmentId = "S9501", ShipmentBarcode = "SB9501", TaskId = "T9501_0", ShipmentSenderAddressId = "SA9501", ExpectedQuantity = 2, ShipmentDate = new DateTime(2026, 5, 1) });
            // S9501C names S9501 as its parent, and only the parent is expected back, so child
            // shipments are left out.
            shipments.InsertShipment(new Shipment { ShipmentId = "S9501C", ShipmentBarcode = "SB9501C", TaskId = "T9501_0", ParentShipmentId = "S9501", ShipmentDate = new DateTime(2026, 5, 1) });
            DataTable shipmentWaybills = dao.GetShipmentWaybillByTask("T9501_0").Tables[0];
            Assert.Single(shipmentWaybills.Rows);
            Assert.Equal("SB9501", shipmentWaybills.Rows[0]["Barcode"]);
            // The parent's sender address supplies Sender_Name and Sender_Tel, and its
            // ExpectedQuantity of 2 appears as Number_Of_Parcels.
            Assert.Equal("Shipper Co|012 345|2", shipmentWaybills.Rows[0]["Sender_Name"] + "|" + shipmentWaybills.Rows[0]["Sender_Tel"] + "|" + shipmentWaybills.Rows[0]["Number_Of_Parcels"]);
        }
    }
}
