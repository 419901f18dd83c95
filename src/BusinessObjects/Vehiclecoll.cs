/*
 * Pairs a vehicle code with a manifest reference, both as text.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Vehiclecoll
    {
        public string VehicleCode { get; set; }
        public string ManifestReference { get; set; }
    }
}
