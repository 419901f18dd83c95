/*
 * Places one task in a link group by pairing the Group_Id and Task_Id strings.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Link_Item
    {
        public string Group_Id { get; set; }
        public string Task_Id { get; set; }
    }
}
