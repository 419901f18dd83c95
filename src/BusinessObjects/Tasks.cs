/*
 * Holds a task's ID, line number, direct delivery and manifest number, all as text.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Tasks
    {
        public string Task_ID { get; set; }
        public string Line_Number { get; set; }
        public string Direct_Delivery { get; set; }
        public string Delivery_Manifest_Number { get; set; }
    }
}
