/*
 * Holds a waybill record with typed fields: a nullable date, an integer status, company, service
 * type and parcel count, and a decimal weight. These sit next to the sender's and recipient's
 * names, contacts, four address lines, suburb, town, country, phone and postal code, all as text.
 */
using System;

namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Waybill
    {
        public string WaybillId { get; set; }
        /// <summary>
        /// Integer fields default to 0 when never set, so 0 may mean unset rather than a real id or
        /// count.
        /// </summary>
        public int WaybillStatusId { get; set; }
        public string Barcode { get; set; }
        /// <summary>
        /// Null means the waybill has no date set.
        /// </summary>
        public DateTime? WaybillDate { get; set; }
        public string CollectionId { get; set; }
        public string DeliveryId { get; set; }
        public string SenderName { get; set; }
        public string SenderContact { get; set; }
        public string SenderAddress1 { get; set; }
        public string SenderAddress2 { get; set; }
        public string SenderAddress3 { get; set; }
        public string SenderAddress4 { get; set; }
        public string SenderSuburb { get; set; }
        public string SenderTown { get; set; }
        public string SenderCountry { get; set; }
        public string SenderTel { get; set; }
        public string SenderPostalCode { get; set; }
        public string RecipientName { get; set; }
        public string RecipientContact { get; set; }
        public string RecipientAddress1 { get; set; }
        public string RecipientAddress2 { get; set; }
        public string RecipientAddress3 { get; set; }
        public string RecipientAddress4 { get; set; }
        public string RecipientSuburb { get; set; }
        public string RecipientTown { get; set; }
        public string RecipientCountry { get; set; }
        public string RecipientTel { get; set; }
        public string RecipientPostalCode { get; set; }
        public int CompanyId { get; set; }
        public int ServiceTypeId { get; set; }
        public int NumberOfParcels { get; set; }
        /// <summary>
        /// Weight is a decimal here, unlike the string weight in WaybillDetail.
        /// </summary>
        public decimal Weight { get; set; }
        public string Special_Instruction { get; set; }
    }
}
