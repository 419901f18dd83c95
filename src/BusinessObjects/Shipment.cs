/*
 * Holds one shipment: identity, barcode and date, the task it belongs to, sender and receiver
 * address ids, and decimal quantities and weight.
 */
using System;

namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Shipment
    {
        public string ShipmentId { get; set; }
        public string ShipmentReference { get; set; }
        public int ShipmentLevel { get; set; }
        public string ShipmentBarcode { get; set; }
        /// <summary>
        /// Non-nullable, so an unset date reads as DateTime.MinValue.
        /// </summary>
        public DateTime ShipmentDate { get; set; }
        public string TaskId { get; set; }
        public int ShipmentTypeId { get; set; }
        public string ParentShipmentId { get; set; }
        /// <summary>
        /// String ids whose names match ShipmentAddress.ShipmentAddressId.
        /// </summary>
        public string ShipmentSenderAddressId { get; set; }
        public string ShipmentReceiverAddressId { get; set; }
        public string UnitOfMeasure { get; set; }
        /// <summary>
        /// Decimal allows fractional amounts. The expected, picked, loaded and ordered quantities
        /// are separate, and nothing here checks one against another.
        /// </summary>
        public decimal ExpectedQuantity { get; set; }
        public int CompanyId { get; set; }
        public int ServiceTypeId { get; set; }
        public decimal Weight { get; set; }
        public int ShipmentStatusId { get; set; }
        public bool IsActive { get; set; }
        public bool IsMasterBag { get; set; }
        public string ShipmentDescription { get; set; }
        public string LineReference { get; set; }
        public decimal PickedQuantity { get; set; }
        public decimal LoadedQuantity { get; set; }
        public decimal OrderedQuantity { get; set; }
        public string ShipperReference { get; set; }
    }
}
