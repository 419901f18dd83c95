/*
 * Reports a manifest's reference, status, timestamps and totals as strings. Totals of bags,
 * waybills, parcels, mass and volume are neither parsed nor checked against the manifest's
 * contents here.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Manifests
    {
        public string Manifest_Reference { get; set; }
        public string ManifestDateTime { get; set; }
        public string Manifest_Status { get; set; }
        public string Assigned_DateTime { get; set; }
        public string Departure_DateTime { get; set; }
        public string Total_Bags { get; set; }
        public string Total_Waybills { get; set; }
        public string Total_Parcels { get; set; }
        public string Total_Mass { get; set; }
        public string Total_Volume { get; set; }
    }
}
