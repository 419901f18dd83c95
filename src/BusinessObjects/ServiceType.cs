/*
 * Describes a service type under a task type, with display settings for colour, sequence, offsets
 * and wrapping. It also has the same two waybill first-parcel flags that Company carries.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class ServiceType
    {
        public int ServiceTypeId { get; set; }
        public int TaskTypeId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int ColourId { get; set; }
        public int ServiceTypeSequence { get; set; }
        public string ServiceTypeCode { get; set; }
        public int PossibleNumberOfTasks { get; set; }
        public int YOffsetPositionInSet { get; set; }
        public int XOffsetPosition { get; set; }
        public bool WrapTasks { get; set; }
        /// <summary>
        /// A string, so its time format is not checked here. The ints above and below read zero
        /// when unset.
        /// </summary>
        public string CutOffTimeAdvertised { get; set; }
        public int CompanyId { get; set; }
        public bool WaybillIsFirstParcelSingle { get; set; }
        public bool WaybillIsFirstParcelMultiple { get; set; }
    }
}
