/*
 * Describes one event with its code, time, branch and route as strings, plus the driver, vehicle,
 * manifest, task and endorsement it concerns. It also holds lists of waybills and shipments. These
 * list properties have singular names but plural-named element types, and both are null until
 * assigned.
 */
using System.Collections.Generic;

namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class EventDetail
    {
        public string Event_ID { get; set; }
        public string Event_Type { get; set; }
        public string Event_Code { get; set; }
        public string Event_Description { get; set; }
        /// <summary>
        /// Text, so no date format is enforced.
        /// </summary>
        public string Event_DateTime { get; set; }
        public string Branch_Code { get; set; }
        public string Route_Code { get; set; }
        public Drivers Driver { get; set; }
        public Vehicles Vehicle { get; set; }
        public Manifests Manifest { get; set; }
        public Tasks Task { get; set; }
        public Endorsement Endorsement { get; set; }
        public List<Waybills> Waybill { get; set; }
        public List<Shipments> Shipment { get; set; }
    }
}
