/*
 * Holds a manifest row with typed fields. ManifestDate is a non-nullable DateTime, so an unset
 * date reads DateTime.MinValue, and the ints read zero. The example sets only the id, name, date
 * and task count.
 */
using System;

namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Manifest
    {
        public string ManifestId { get; set; }
        public string Name { get; set; }
        public int CompanyId { get; set; }
        public DateTime ManifestDate { get; set; }
        public int NoOfTasks { get; set; }
        public string DebriefBranchCode { get; set; }
        public int LanritorUserId { get; set; }
        public int RouteId { get; set; }
        public string RegistrationNo { get; set; }
        public int BranchId { get; set; }
    }
}
