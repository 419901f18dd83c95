/*
 * Describes one collection manifest line with its waybills. Every field is a string except the
 * Waybills list. There are two constructors: a parameterless one that leaves every property null,
 * so object initializers and serializers can build the object field by field, and a 25-argument
 * one that assigns each argument unchanged to the property of the same name.
 */
using System.Collections.Generic;

namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class CollectionDetail
    {
        /// <summary>
        /// Needed because declaring the other constructor removes the implicit parameterless one.
        /// Without it, new CollectionDetail { ... } and any serializer that needs an empty
        /// constructor would fail.
        /// </summary>
        public CollectionDetail()
        {
        }

        /// <summary>
        /// Argument order matches property order. All arguments except waybills are strings, so the
        /// compiler catches only a misplaced eighteenth argument. Amounts such as CashOnSentAmount
        /// arrive as text and are not parsed.
        /// </summary>
        public CollectionDetail(string manifestNumber, string lineNumber, string taskReference, string consignmentType, string waybillNumber, string hawbNumber, string numberOfItems, string parcelNumber, string shipmentStatus, string paymentType, string cashOnSentAmount, string cashOnDeliveryAmount, string debriefingBranch, string excpCode, string mpesaNumber, string parcelDescription, string shipmentDescription, IList<WaybillDetail> waybills, string cashAmount, string costCentre, string iD, string directDelivery, string directManifest, string orgBranch, string driverCode)
        {
            ManifestNumber = manifestNumber;
            LineNumber = lineNumber;
            TaskReference = taskReference;
            ConsignmentType = consignmentType;
            WaybillNumber = waybillNumber;
            HawbNumber = hawbNumber;
            NumberOfItems = numberOfItems;
            ParcelNumber = parcelNumber;
            ShipmentStatus = shipmentStatus;
            PaymentType = paymentType;
            CashOnSentAmount = cashOnSentAmount;
            CashOnDeliveryAmount = cashOnDeliveryAmount;
            DebriefingBranch = debriefingBranch;
            ExcpCode = excpCode;
            MpesaNumber = mpesaNumber;
            ParcelDescription = parcelDescription;
            ShipmentDescription = shipmentDescription;
            Waybills = waybills;
            CashAmount = cashAmount;
            CostCentre = costCentre;
            ID = iD;
            DirectDelivery = directDelivery;
            DirectManifest = directManifest;
            OrgBranch = orgBranch;
            DriverCode = driverCode;
        }

        public string ManifestNumber { get; set; }
        public string LineNumber { get; set; }
        public string TaskReference { get; set; }
        public string ConsignmentType { get; set; }
        public string WaybillNumber { get; set; }
        public string HawbNumber { get; set; }
        public string NumberOfItems { get; set; }
        public string ParcelNumber { get; set; }
        public string ShipmentStatus { get; set; }
        public string PaymentType { get; set; }
        public string CashOnSentAmount { get; set; }
        public string CashOnDeliveryAmount { get; set; }
        public string DebriefingBranch { get; set; }
        public string ExcpCode { get; set; }
        public string MpesaNumber { get; set; }
        public string ParcelDescription { get; set; }
        public string ShipmentDescription { get; set; }
        /// <summary>
        /// Stored by reference, and it is null when the parameterless constructor is used.
        /// </summary>
        public IList<WaybillDetail> Waybills { get; set; }
        public string CashAmount { get; set; }
        public string CostCentre { get; set; }
        public string ID { get; set; }
        public string DirectDelivery { get; set; }
        public string DirectManifest { get; set; }
        public string OrgBranch { get; set; }
        public string DriverCode { get; set; }
    }
}
