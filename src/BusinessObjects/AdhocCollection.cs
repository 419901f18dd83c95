/*
 * Holds one ad hoc collection as flat strings: sender and pickup address, receiver and delivery
 * address, service type, waybill and manifest references, plus its parcel list. Every value, the
 * date-time included, is text, so no parsing, range or format check happens here.
 */
using System.Collections.Generic;

namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class AdhocCollection
    {
        /// <summary>
        /// Takes 25 arguments by position, and 24 of them are strings. Swapping two neighbours such
        /// as street and suburb therefore still compiles. Each argument is assigned unchanged to
        /// the property of matching name, in the same order.
        /// </summary>
        public AdhocCollection(string barcode, string accountReference, string collectionDateTime, string consignorName, string consignorBuilding, string collectionStreet, string collectionSuburb, string collectionCity, string collectionPostalCode, string collectionContactPerson, string collectionContactNumber, string consigneeName, string deliveryBuilding, string deliveryStreet, string deliverySuburb, string deliveryCity, string deliveryPostalCode, string deliveryContactPerson, string deliveryContactNumber, string serviceTypeCode, string serviceTypeCategory, string waybillNumber, string barcodeNumber, string manifestReference, IList<AdhocParcel> parcels)
        {
            Barcode = barcode;
            AccountReference = accountReference;
            CollectionDateTime = collectionDateTime;
            ConsignorName = consignorName;
            ConsignorBuilding = consignorBuilding;
            CollectionStreet = collectionStreet;
            CollectionSuburb = collectionSuburb;
            CollectionCity = collectionCity;
            CollectionPostalCode = collectionPostalCode;
            CollectionContactPerson = collectionContactPerson;
            CollectionContactNumber = collectionContactNumber;
            ConsigneeName = consigneeName;
            DeliveryBuilding = deliveryBuilding;
            DeliveryStreet = deliveryStreet;
            DeliverySuburb = deliverySuburb;
            DeliveryCity = deliveryCity;
            DeliveryPostalCode = deliveryPostalCode;
            DeliveryContactPerson = deliveryContactPerson;
            DeliveryContactNumber = deliveryContactNumber;
            ServiceTypeCode = serviceTypeCode;
            ServiceTypeCategory = serviceTypeCategory;
            WaybillNumber = waybillNumber;
            BarcodeNumber = barcodeNumber;
            ManifestReference = manifestReference;
            Parcels = parcels;
        }

        /// <summary>
        /// Barcode and BarcodeNumber further down are separate values filled from different
        /// arguments, and nothing here makes them agree.
        /// </summary>
        public string Barcode { get; set; }
        public string AccountReference { get; set; }
        /// <summary>
        /// Kept as text exactly as passed, so any date format is accepted.
        /// </summary>
        public string CollectionDateTime { get; set; }
        /// <summary>
        /// Consignor fields name the sender while the Collection fields give where and from whom
        /// the goods are picked up. The Consignee and Delivery fields mirror this for the receiving
        /// side.
        /// </summary>
        public string ConsignorName { get; set; }
        public string ConsignorBuilding { get; set; }
        public string CollectionStreet { get; set; }
        public string CollectionSuburb { get; set; }
        public string CollectionCity { get; set; }
        public string CollectionPostalCode { get; set; }
        public string CollectionContactPerson { get; set; }
        public string CollectionContactNumber { get; set; }
        public string ConsigneeName { get; set; }
        public string DeliveryBuilding { get; set; }
        public string DeliveryStreet { get; set; }
        public string DeliverySuburb { get; set; }
        public string DeliveryCity { get; set; }
        public string DeliveryPostalCode { get; set; }
        public string DeliveryContactPerson { get; set; }
        public string DeliveryContactNumber { get; set; }
        public string ServiceTypeCode { get; set; }
        public string ServiceTypeCategory { get; set; }
        public string WaybillNumber { get; set; }
        public string BarcodeNumber { get; set; }
        public string ManifestReference { get; set; }
        /// <summary>
        /// Held by reference. Each AdhocParcel carries its own WaybillBarcode, and nothing here
        /// checks it against this collection's barcodes.
        /// </summary>
        public IList<AdhocParcel> Parcels { get; set; }
    }
}
