/*
 * Bundles an edit request's waybills and item lines in two lists that are null until assigned.
 * Items refer to waybills by the waybillNumber string.
 */
using System.Collections.Generic;

namespace LANRITOR.BusinessLayer.BusinessObjects.EditWaybill
{
    public class EsWaybills
    {
        public List<Waybill> Waybills { get; set; }
        public List<Item> Items { get; set; }
    }
}
