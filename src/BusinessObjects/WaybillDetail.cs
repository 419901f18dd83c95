/*
 * Carries one shipment's details as text in a single object: the waybill and shipper references,
 * and the sender's and recipient's names, contacts, addresses and phones. It also holds the
 * consignment, service and insurance codes, content description, special instruction, item count,
 * parcel number and weight, plus a list of ParcelDetail items. The only constructor takes every
 * value at once and copies each argument straight into the settable property of the same name,
 * with no checks, defaults or conversions. The properties stay writable afterwards, so the object
 * can still be changed after it is built.
 */
using System.Collections.Generic;

namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class WaybillDetail
    {
        /// <summary>
        /// All 38 arguments are positional and all but the last are strings, so two values passed
        /// in the wrong order still compile and land in the wrong properties. Note that
        /// senderPostalCode comes before senderTel here, just as recipientPostalCode comes before
        /// the three recipient telephone numbers.
        /// </summary>
        public WaybillDetail(string hawbNumber, string waybillReference, string senderName, string senderContact, string senderAddress1, string senderAddress2, string senderAddress3, string senderAddress4, string senderSuburb, string senderTown, string senderCountry, string senderPostalCode, string senderTel, string shipperReference, string consignmentTypeCode, string shipmentIsInsured, string insuredValue, string consigneeSiteCode, string recipientName, string recipientContact, string recipientAddress1, string recipientAddress2, string recipientAddress3, string recipientAddress4, string recipientSuburb, string recipientTown, string recipientCountry, string recipientPostalCode, string recipientTel1, string recipientTel2, string recipientTel3, string contentDescription, string serviceTypeCode, string specialInstruction, string numberOfItems, string parcelNumber, string weight, IList<ParcelDetail> parcels)
        {
            HawbNumber = hawbNumber;
            WaybillReference = waybillReference;
            SenderName = senderName;
            SenderContact = senderContact;
            SenderAddress1 = senderAddress1;
            SenderAddress2 = senderAddress2;
            SenderAddress3 = senderAddress3;
            SenderAddress4 = senderAddress4;
            SenderSuburb = senderSuburb;
            SenderTown = senderTown;
            SenderCountry = senderCountry;
            SenderPostalCode = senderPostalCode;
            SenderTel = senderTel;
            ShipperReference = shipperReference;
            ConsignmentTypeCode = consignmentTypeCode;
            ShipmentIsInsured = shipmentIsInsured;
            InsuredValue = insuredValue;
            ConsigneeSiteCode = consigneeSiteCode;
            RecipientName = recipientName;
            RecipientContact = recipientContact;
            RecipientAddress1 = recipientAddress1;
            RecipientAddress2 = recipientAddress2;
            RecipientAddress3 = recipientAddress3;
            RecipientAddress4 = recipientAddress4;
            RecipientSuburb = recipientSuburb;
            RecipientTown = recipientTown;
            RecipientCountry = recipientCountry;
            RecipientPostalCode = recipientPostalCode;
            RecipientTel1 = recipientTel1;
            RecipientTel2 = recipientTel2;
            RecipientTel3 = recipientTel3;
            ContentDescription = contentDescription;
            ServiceTypeCode = serviceTypeCode;
            SpecialInstruction = specialInstruction;
            NumberOfItems = numberOfItems;
            ParcelNumber = parcelNumber;
            Weight = weight;
            // The caller's list is stored by reference, not copied, so later changes made through
            // either reference are seen by both; a null list is kept as null.
            Parcels = parcels;
        }

        public string HawbNumber { get; set; }
        public string WaybillReference { get; set; }
        public string SenderName { get; set; }
        public string SenderContact { get; set; }
        public string SenderAddress1 { get; set; }
        public string SenderAddress2 { get; set; }
        public string SenderAddress3 { get; set; }
        public string SenderAddress4 { get; set; }
        public string SenderSuburb { get; set; }
        public string SenderTown { get; set; }
        public string SenderCountry { get; set; }
        public string SenderPostalCode { get; set; }
        public string SenderTel { get; set; }
        public string ShipperReference { get; set; }
        public string ConsignmentTypeCode { get; set; }
        /// <summary>
        /// ShipmentIsInsured and InsuredValue are plain text; nothing here turns them into a flag
        /// or an amount.
        /// </summary>
        public string ShipmentIsInsured { get; set; }
        public string InsuredValue { get; set; }
        public string ConsigneeSiteCode { get; set; }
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
        public string RecipientTel1 { get; set; }
        public string RecipientTel2 { get; set; }
        public string RecipientTel3 { get; set; }
        public string ContentDescription { get; set; }
        public string ServiceTypeCode { get; set; }
        public string SpecialInstruction { get; set; }
        /// <summary>
        /// NumberOfItems, ParcelNumber and Weight are kept as strings too, so callers must parse
        /// them, and nothing checks that they agree with the Parcels list.
        /// </summary>
        public string NumberOfItems { get; set; }
        public string ParcelNumber { get; set; }
        public string Weight { get; set; }
        public IList<ParcelDetail> Parcels { get; set; }
    }
}
