/*
 * Describes one waybill in an edit request: its number, date and service type, then matching
 * consignor and consignee blocks of name, address and contact fields. Every value is a string,
 * waybillDate and numberOfItems included.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects.EditWaybill
{
    public class Waybill
    {
        public string waybillNumber { get; set; }
        public string waybillDate { get; set; }
        public string serviceType { get; set; }
        public string consignorName { get; set; }
        public string consignorBuilding { get; set; }
        public string consignorStreet { get; set; }
        public string consignorSuburb { get; set; }
        public string consignorCity { get; set; }
        public string consignorPostalCode { get; set; }
        public string consignorContactName { get; set; }
        public string consignorContactTel { get; set; }
        /// <summary>
        /// Held as text, and nothing here checks it against the number of Item lines carrying this
        /// waybillNumber.
        /// </summary>
        public string numberOfItems { get; set; }
        /// <summary>
        /// Only the consignee side has a site field, and the consignor block has no counterpart.
        /// </summary>
        public string consigneeSite { get; set; }
        public string consigneeName { get; set; }
        public string consigneeBuilding { get; set; }
        public string consigneeStreet { get; set; }
        public string consigneeSuburb { get; set; }
        public string consigneeCity { get; set; }
        public string consigneePostalCode { get; set; }
        public string consigneeContactName { get; set; }
        public string consigneeContactTel { get; set; }
    }
}
