/*
 * Carries one delivery sheet debrief line as sixteen strings that only the constructor sets. There
 * is no parameterless constructor, so XmlSerializer and empty object initializers cannot create
 * it.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class DeliverySheetDebrief
    {
        /// <summary>
        /// Each argument is assigned unchanged to the property of the same name, in the same order.
        /// All sixteen are strings, so a swapped pair such as ShipmentType and ShipmentReference
        /// still compiles.
        /// </summary>
        public DeliverySheetDebrief(string manifestId, string hawbNumber, string parcelNumber, string consignmentType, string excpCode, string shipmentDescription, string cashOnSentAmount, string mpesaNumber, string costCentre, string iD, string eventId, string driverCode, string shipmentType, string shipmentReference, string parentShipmentType, string parentShipmentReference)
        {
            ManifestId = manifestId;
            HawbNumber = hawbNumber;
            ParcelNumber = parcelNumber;
            ConsignmentType = consignmentType;
            ExcpCode = excpCode;
            ShipmentDescription = shipmentDescription;
            CashOnSentAmount = cashOnSentAmount;
            MpesaNumber = mpesaNumber;
            CostCentre = costCentre;
            ID = iD;
            EventId = eventId;
            DriverCode = driverCode;
            ShipmentType = shipmentType;
            ShipmentReference = shipmentReference;
            ParentShipmentType = parentShipmentType;
            ParentShipmentReference = parentShipmentReference;
        }

        public string ManifestId { get; set; }
        public string HawbNumber { get; set; }
        public string ParcelNumber { get; set; }
        public string ConsignmentType { get; set; }
        public string ExcpCode { get; set; }
        public string ShipmentDescription { get; set; }
        public string CashOnSentAmount { get; set; }
        public string MpesaNumber { get; set; }
        public string CostCentre { get; set; }
        public string ID { get; set; }
        public string EventId { get; set; }
        public string DriverCode { get; set; }
        /// <summary>
        /// These four mirror Shipment_Type, Shipment_Reference and the two Parent_ fields of
        /// Shipments, so a debrief line can name a shipment and its parent.
        /// </summary>
        public string ShipmentType { get; set; }
        public string ShipmentReference { get; set; }
        public string ParentShipmentType { get; set; }
        public string ParentShipmentReference { get; set; }
    }
}
