/*
 * Holds an address: type, site code, four address lines, locality fields, contact numbers, e-mail,
 * instructions and a status id.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class ShipmentAddress
    {
        public string ShipmentAddressId { get; set; }
        public int AddressTypeId { get; set; }
        public string SiteCode { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string Suburb { get; set; }
        public string City { get; set; }
        public string Province { get; set; }
        public string Country { get; set; }
        public string PostalCode { get; set; }
        /// <summary>
        /// Longitude and Latitude are strings, so no numeric range is enforced. Task stores
        /// recipient coordinates the same way.
        /// </summary>
        public string Longitude { get; set; }
        public string Latitude { get; set; }
        public string ContactName { get; set; }
        public string ContactTelephone { get; set; }
        public string ContactMobile { get; set; }
        public string EMailAddress { get; set; }
        /// <summary>
        /// A separate field from ContactTelephone and ContactMobile, and all three may be null.
        /// </summary>
        public string AlternateContactNumber { get; set; }
        public string Instructions { get; set; }
        public int StatusId { get; set; }
    }
}
