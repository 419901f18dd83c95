/*
 * Describes a route within a region, with planning settings: two approval flags and several
 * averages and intervals stored as ints, which read zero when unset.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Route
    {
        public int RouteId { get; set; }
        public int RegionId { get; set; }
        public string Name { get; set; }
        public string RouteCode { get; set; }
        public int LanritorUserId { get; set; }
        public bool DriverAssistantRequired { get; set; }
        public bool PlanningAuthorisationRequired { get; set; }
        public int MinutesPerTaskAverage { get; set; }
        public int ConnectionIntervalMinutes { get; set; }
        public int KmsPerDayAverage { get; set; }
        public int BaseToTaskStartMinutesAverage { get; set; }
        /// <summary>
        /// Stored as a string, so no colour format is enforced here.
        /// </summary>
        public string RouteColour { get; set; }
    }
}
