/*
 * Holds a vehicle's registration and fleet numbers as text, integer profile, company, type and
 * odometer fields, and an active flag; unset integers read 0.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Vehicle
    {
        public string RegistrationNo { get; set; }
        public string FleetNo { get; set; }
        public int VehicleProfileId { get; set; }
        public int CompanyId { get; set; }
        public bool IsActive { get; set; }
        public int VehicleTypeId { get; set; }
        public int LastOdometerReading { get; set; }
        public int OdometerReadingQuestionId { get; set; }
    }
}
