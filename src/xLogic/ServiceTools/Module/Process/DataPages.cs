/*
 * Lists seven process data pages, numbered from Act (0) to View (6). Each has a Display name equal
 * to its member name.
 */
using System.ComponentModel.DataAnnotations;

namespace xLogic.ServiceTools.Module.Process
{
    public enum DataPages : int
    {
        [Display(Name = "Act")] Act,
        [Display(Name = "Start")] Start,
        [Display(Name = "History")] History,
        [Display(Name = "Create")] Create,
        [Display(Name = "Edit")] Edit,
        [Display(Name = "Delete")] Delete,
        [Display(Name = "View")] View,
    }
}
