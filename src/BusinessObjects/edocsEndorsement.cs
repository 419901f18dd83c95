/*
 * Holds one endorsement event: a signature as raw bytes, with an id, barcode, carrier, driver, bag
 * condition, event date, comments, customer, identity and shipment references, task profile and
 * position. The constructor copies each argument into the property of the same name without
 * checks.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class edocsEndorsement
    {
        public edocsEndorsement(byte[] signatureBlob, string id, string barcode, string carrierID, string carrierName, string driverName, string bagCondition, string eventDate, string comments, string customerCode, string identityNumber, string shipmentRef, string shipmentTypeId, string taskProfile, string latitude, string longitude)
        {
            // The signature array is stored by reference, so changes to the caller's array show
            // here too; a null array is kept as null.
            SignatureBlob = signatureBlob;
            Id = id;
            Barcode = barcode;
            CarrierID = carrierID;
            CarrierName = carrierName;
            DriverName = driverName;
            BagCondition = bagCondition;
            // EventDate, Latitude and Longitude stay strings; nothing here parses or validates
            // them.
            EventDate = eventDate;
            Comments = comments;
            CustomerCode = customerCode;
            IdentityNumber = identityNumber;
            ShipmentRef = shipmentRef;
            ShipmentTypeId = shipmentTypeId;
            TaskProfile = taskProfile;
            Latitude = latitude;
            Longitude = longitude;
        }

        public byte[] SignatureBlob { get; set; }
        public string Id { get; set; }
        public string Barcode { get; set; }
        public string CarrierID { get; set; }
        public string CarrierName { get; set; }
        public string DriverName { get; set; }
        public string BagCondition { get; set; }
        public string EventDate { get; set; }
        public string Comments { get; set; }
        public string CustomerCode { get; set; }
        public string IdentityNumber { get; set; }
        public string ShipmentRef { get; set; }
        public string ShipmentTypeId { get; set; }
        public string TaskProfile { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
    }
}
