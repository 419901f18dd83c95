/*
 * Stores two addresses and two shipments through ShipmentDao, then checks the stored columns, the
 * refusal of a repeated shipment ID, and the existence lookups.
 */
using System;
using LANRITOR.BusinessLayer.BusinessObjects;
using LANRITOR.DataLayer.DataObjects;
using Xunit;

namespace Lanritor.Tests
{
    [Collection("Database")]
    public class ShipmentDaoTests
    {
        [Fact]
        public void ShipmentsAndAddressesAreStoredAndChecked()
        {
            ShipmentDao dao = new ShipmentDao();
            // InsertShipmentAddress returns the ID it was given; fields left unset read back
            // empty.
            Assert.Equal("SA801", dao.InsertShipmentAddress(new ShipmentAddress { ShipmentAddressId = "SA801", Name = "Depot", City = "Durban", StatusId = 1 }));
            Assert.Equal("SA802", dao.InsertShipmentAddress(new ShipmentAddress { ShipmentAddressId = "SA802", Name = "Shop", ContactMobile = "082" }));
            Assert.Equal(new[] { "SA801|Depot|Durban|", "SA802|Shop||082" }, DatabaseFixture.Rows("SELECT Shipment_Address_Id, Name, City, Contact_Mob FROM Shipment_Address WHERE Shipment_Address_Id IN ('SA801', 'SA802') ORDER BY Shipment_Address_Id"));

            Assert.Equal(true, dao.InsertShipment(new Shipment { ShipmentId = "S801", ShipmentReference = "SR801", ShipmentSenderAddressId = "SA801", ShipmentReceiverAddressId = "SA802", Weight = 2.5m, IsMasterBag = true, ShipmentDate = new DateTime(2026, 6, 1) }));
            Assert.Equal(true, dao.InsertShipment(new Shipment { ShipmentId = "S802", ParentShipmentId = "S801", ShipmentDate = new DateTime(2026, 6, 1) }));
            // Weight 2.5 is stored with two decimals and the true flag as 1; the child shipment,
            // with no weight or flag set, gets 0.00 and 0.
            Assert.Equal(new[] { "S801|SR801|SA801|SA802|2.50|1", "S802||||0.00|0" }, DatabaseFixture.Rows("SELECT Shipment_Id, Shipment_Reference, Shmt_Sender_Addr_Id, Shmt_Receiver_Addr_Id, Weight, Is_Master_Bag FROM Shipment WHERE Shipment_Id IN ('S801', 'S802') ORDER BY Shipment_Id"));
            // A second shipment with ID S801 is refused, and the call returns false instead of
            // throwing.
            Assert.Equal(false, dao.InsertShipment(new Shipment { ShipmentId = "S801", ShipmentDate = new DateTime(2026, 6, 1) }));

            Assert.True(dao.IsValidShipment("S802"));
            // An ID that was never inserted is not valid.
            Assert.False(dao.IsValidShipment("S809"));
        }
    }
}
