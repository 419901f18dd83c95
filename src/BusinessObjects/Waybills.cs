/*
 * Holds a waybill as flat fields: its number, date, status, service type and references, and
 * totals of bags, waybills, parcels, mass and volume. It also holds the consignor and consignee
 * site, address and contact details, the sending and receiving instructions, the collection and
 * delivery amounts, POD/POC details and a parcel list. Every scalar value, dates and amounts
 * included, is a string, and nothing here parses or checks it.
 */
using System.Collections.Generic;

namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Waybills
    {
        public string Waybill_Number { get; set; }
        /// <summary>
        /// Waybill_Date is text too, in whatever format its producer wrote.
        /// </summary>
        public string Waybill_Date { get; set; }
        public string Waybill_Status { get; set; }
        public string Service_Type { get; set; }
        public string Shipper_Reference { get; set; }
        public string Cost_Centre { get; set; }
        public string Identity_Number { get; set; }
        /// <summary>
        /// Totals are text, so a count or mass must be parsed before any arithmetic, and it may not
        /// match the size of the Parcel list.
        /// </summary>
        public string Total_Bags { get; set; }
        public string Total_Waybills { get; set; }
        public string Total_Parcels { get; set; }
        public string Total_Mass { get; set; }
        public string Total_Volume { get; set; }
        public string Consignor_Site_Code { get; set; }
        public string Consignor_Name { get; set; }
        public string Consignor_Building { get; set; }
        public string Consignor_Street { get; set; }
        public string Consignor_Suburb { get; set; }
        public string Consignor_City { get; set; }
        public string Consignor_Post_Code { get; set; }
        public string Consignor_Contact_Name { get; set; }
        public string Consignor_Contact_Telephone_Number { get; set; }
        public string Consignor_Contact_Cell_Number { get; set; }
        public string Sending_Instructions { get; set; }
        public string Collection_Amount_Required { get; set; }
        public string Expected_Collection_Amount { get; set; }
        public string Actual_Collection_Amount { get; set; }
        public string Consignee_Site_Code { get; set; }
        public string Consignee_Name { get; set; }
        public string Consignee_Building { get; set; }
        public string Consignee_Street { get; set; }
        public string Consignee_Suburb { get; set; }
        public string Consignee_City { get; set; }
        public string Consignee_Post_Code { get; set; }
        public string Consignee_Contact_Name { get; set; }
        public string Consignee_Contact_Telephone_Number { get; set; }
        public string Consignee_Contact_Cell_Number { get; set; }
        public string Receiving_Instructions { get; set; }
        public string Delivery_Amount_Required { get; set; }
        public string Expected_Delivery_Amount { get; set; }
        public string Actual_Delivery_Amount { get; set; }
        public PODPOCDetails POD_POC_Details { get; set; }
        /// <summary>
        /// Parcel starts as null, not as an empty list, so code that iterates it must check it or
        /// assign it first.
        /// </summary>
        public List<Parcels> Parcel { get; set; }
    }
}
