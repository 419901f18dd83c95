/*
 * Groups a list of event details under one Event_Source string. The list is null until set.
 */
using System.Collections.Generic;

namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Events
    {
        public string Event_Source { get; set; }
        public List<EventDetail> EventDetail { get; set; }
    }
}
