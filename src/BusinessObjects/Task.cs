/*
 * Holds one task row: placement by type, service, status, manifest, region and route, a sender
 * contact and address block, a parallel Recipient block, payment, signature and authorisation
 * details, parent task links and audit stamps. There is no constructor, so ints, decimals and
 * bools start at zero or false and strings at null. The example sets only TaskId, ManifestId,
 * TaskReference and Name and leaves the rest at these defaults.
 */
using System;

namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Task
    {
        public string TaskId { get; set; }
        public int LANRITORUserId { get; set; }
        public int TaskTypeId { get; set; }
        public int ServiceTypeId { get; set; }
        public int TaskStatusId { get; set; }
        /// <summary>
        /// The string key of the owning manifest. The example fills it with that manifest's
        /// ManifestId.
        /// </summary>
        public string ManifestId { get; set; }
        public int RegionId { get; set; }
        public int RouteId { get; set; }
        public int RouteSeq { get; set; }
        public bool NameRequired { get; set; }
        public string Name { get; set; }
        public string Contact { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string Suburb { get; set; }
        public string Town { get; set; }
        public string Country { get; set; }
        public string PostalCode { get; set; }
        public string Tel { get; set; }
        public string TextColour { get; set; }
        /// <summary>
        /// Nullable, so a missing cut-off stays null instead of DateTime.MinValue. CutOffTimeAfter
        /// further down works the same way.
        /// </summary>
        public DateTime? CutOffTimeBefore { get; set; }
        public string SpecialInstructions { get; set; }
        /// <summary>
        /// Required and actual amounts are separate decimals, and nothing here compares them or
        /// updates PaymentStatusId.
        /// </summary>
        public decimal RequiredPaymentAmount { get; set; }
        public decimal ActualPaymentAmount { get; set; }
        public int PaymentStatusId { get; set; }
        public string PaymentRef { get; set; }
        public bool IsDirectDelivery { get; set; }
        /// <summary>
        /// The signature, its image location, full path and download date are independent fields,
        /// so setting one does not fill the others.
        /// </summary>
        public string Signature { get; set; }
        public string SignatureImageLocation { get; set; }
        public DateTime? SignatureDownloadDate { get; set; }
        public bool ElectronicLocationRequired { get; set; }
        public string LocationBarcode { get; set; }
        public int ThirdPartyCompanyId { get; set; }
        public int RequiredAuthId { get; set; }
        /// <summary>
        /// Both are plain string ids, and nothing here checks that the named tasks exist.
        /// </summary>
        public string ParentTaskId { get; set; }
        public string ParentLinkedTaskId { get; set; }
        public int CompanyId { get; set; }
        public int CageId { get; set; }
        public DateTime? RescheduleDate { get; set; }
        /// <summary>
        /// These fields hold sender details as separate strings. The sender address is a single
        /// field here, unlike the four Address lines above.
        /// </summary>
        public string NonScheduleSenderName { get; set; }
        public string NonScheduleSenderContact { get; set; }
        public string NonScheduleSenderAddress { get; set; }
        public string NonScheduleSenderPostalCode { get; set; }
        public string NonScheduleSenderSuburb { get; set; }
        public string NonScheduleSenderTel { get; set; }
        public DateTime? BatchTimestamp { get; set; }
        public int CustomerTypeId { get; set; }
        public DateTime? CutOffTimeAfter { get; set; }
        public string SignatureImageFullPath { get; set; }
        /// <summary>
        /// This block mirrors the Name, Contact, Address1-4, Suburb, Town, Country, PostalCode and
        /// Tel fields above for the receiving side.
        /// </summary>
        public string RecipientName { get; set; }
        public string RecipientContact { get; set; }
        public string RecipientAddress1 { get; set; }
        public string RecipientAddress2 { get; set; }
        public string RecipientAddress3 { get; set; }
        public string RecipientAddress4 { get; set; }
        public string RecipientSuburb { get; set; }
        public string RecipientTown { get; set; }
        public string RecipientCountry { get; set; }
        public string RecipientPostalCode { get; set; }
        public string RecipientTel { get; set; }
        /// <summary>
        /// The stamps are nullable, while UpdateUserId is an int that reads zero when unset.
        /// </summary>
        public DateTime? InsertStamp { get; set; }
        public int UpdateUserId { get; set; }
        public DateTime? UpdateStamp { get; set; }
        public bool SecurityAvailable { get; set; }
        public bool ElectronicCollection { get; set; }
        public string TaskProfile { get; set; }
        public string CustomerOrder { get; set; }
        public string CustomerCode { get; set; }
        public int ProcessProfileID { get; set; }
        public string TaskReference { get; set; }
        /// <summary>
        /// From here on, names mix underscores with the camel case used above. Mappings that bind
        /// by name must use them exactly as written.
        /// </summary>
        public string Identity_Number { get; set; }
        public string Consignee_Comments { get; set; }
        public string Shipper_Reference { get; set; }
        public decimal Cash_Amount { get; set; }
        public string Cost_Centre { get; set; }
        public string AccountName { get; set; }
        /// <summary>
        /// Strings, as in ShipmentAddress, so no coordinate range is enforced here.
        /// </summary>
        public string RecipientLongitude { get; set; }
        public string RecipientLatitude { get; set; }
    }
}
