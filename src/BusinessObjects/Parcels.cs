/*
 * Describes one parcel in event form. Mass, dimensions and status are strings with no unit or
 * range enforced, and POD_POC_Details starts null.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Parcels
    {
        public string Parcel_Number { get; set; }
        public string Parcel_Mass { get; set; }
        public string Parcel_Length { get; set; }
        public string Parcel_Width { get; set; }
        public string Parcel_Height { get; set; }
        public string Parcel_Status { get; set; }
        public PODPOCDetails POD_POC_Details { get; set; }
    }
}
