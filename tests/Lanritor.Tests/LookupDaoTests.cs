/*
 * Stores two rows each of routes, service types, vehicles, vehicle types, companies and driver
 * profiles through LookupDao, then reads them back by id. In each list the second item leaves some
 * properties unset, which shows what the tables hold in that case.
 */
using System.Collections.Generic;
using System.Data;
using LANRITOR.BusinessLayer.BusinessObjects;
using LANRITOR.DataLayer.DataObjects;
using Xunit;

namespace Lanritor.Tests
{
    /// <summary>
    /// xUnit runs tests in the same collection one at a time, and every class in the Database
    /// collection writes to the same tables.
    /// </summary>
    [Collection("Database")]
    public class LookupDaoTests
    {
        [Fact]
        public void ReferenceDataIsStored()
        {
            LookupDao lookup = new LookupDao();
            lookup.InsertRoute(new List<Route> { new Route { RouteId = 101, RegionId = 1, Name = "North", RouteCode = "N101" }, new Route { RouteId = 102, RegionId = 1, Name = "South", RouteCode = "S102" } });
            lookup.InsertServiceType(new List<ServiceType> { new ServiceType { ServiceTypeId = 111, TaskTypeId = 2, ServiceTypeCode = "X1", Name = "Express" }, new ServiceType { ServiceTypeId = 112, ServiceTypeCode = "X2", Name = "Road" } });
            lookup.InsertVehicle(new List<Vehicle> { new Vehicle { RegistrationNo = "CA 1", FleetNo = "F1", IsActive = true }, new Vehicle { RegistrationNo = "CA 2", FleetNo = "F2" } });
            lookup.InsertVehicleType(new List<VehicleType> { new VehicleType { VehicleTypeId = 121, Name = "Van", Description = "1 ton" }, new VehicleType { VehicleTypeId = 122, Name = "Truck" } });
            lookup.InsertCompany(new List<Company> { new Company { CompanyId = 131, Name = "Acme", CompanyCode = "AC" }, new Company { CompanyId = 132, Name = "Bolt", TrimBarcodeEnd = 2 } });
            lookup.InsertDriverProfile(new List<Driver> { new Driver { DriverProfileId = 141, DriverName = "Day", Description = "day shift" }, new Driver { DriverProfileId = 142, DriverName = "Night" } });

            Assert.Equal(new[] { "North", "South" }, DatabaseFixture.Rows("SELECT Name FROM Route WHERE Route_Id IN (101, 102) ORDER BY Route_Id"));
            // Service type 112 sets no TaskTypeId, so its Task_Type_Id is expected to be 0.
            Assert.Equal(new[] { "X1|2", "X2|0" }, DatabaseFixture.Rows("SELECT Service_Type_Code, Task_Type_Id FROM Service_Type WHERE Service_Type_Id IN (111, 112) ORDER BY Service_Type_Id"));
            // IsActive true is stored as 1 and an unset IsActive as 0. The rows are ordered by
            // fleet number because vehicles here have no numeric id.
            Assert.Equal(new[] { "F1|1", "F2|0" }, DatabaseFixture.Rows("SELECT Fleet_No, Is_Active FROM Vehicle WHERE Registration_No IN ('CA 1', 'CA 2') ORDER BY Fleet_No"));
            // A missing Description reads back as empty, as the expected Truck| shows.
            Assert.Equal(new[] { "Van|1 ton", "Truck|" }, DatabaseFixture.Rows("SELECT Name, Description FROM Vehicle_Type WHERE Vehicle_Type_Id IN (121, 122) ORDER BY Vehicle_Type_Id"));
            // Trim_Barcode_End is 0 when not set, and Bolt's value of 2 is kept.
            Assert.Equal(new[] { "Acme|0", "Bolt|2" }, DatabaseFixture.Rows("SELECT Name, Trim_Barcode_End FROM Company WHERE Company_Id IN (131, 132) ORDER BY Company_Id"));
            Assert.Equal(new[] { "Day", "Night" }, DatabaseFixture.Rows("SELECT Name FROM Driver_Profile WHERE Driver_Profile_Id IN (141, 142) ORDER BY Driver_Profile_Id"));
        }
    }
}
