/*
 * Describes a link group with its status, optional parent group and audit fields. The stamps are
 * nullable, so an unset time stays null, while the int ids default to zero.
 */
using System;

namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Link_Group
    {
        public string Group_Id { get; set; }
        public int Task_Status_Id { get; set; }
        public string Parent_Group_Id { get; set; }
        public int LANRITOR_User_Id { get; set; }
        public int Company_Id { get; set; }
        public DateTime? Insert_Stamp { get; set; }
        public int Update_User_Id { get; set; }
        public DateTime? Update_Stamp { get; set; }
    }
}
