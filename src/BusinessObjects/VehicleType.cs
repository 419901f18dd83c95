/*
 * Holds a vehicle type's integer ID, name, description and company ID.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class VehicleType
    {
        public int VehicleTypeId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int CompanyId { get; set; }
    }
}
