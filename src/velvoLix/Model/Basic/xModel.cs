/*
 * Base entity for the models: each one gets a Guid key, created, updated and removed timestamps,
 * and an IsRemoved flag for soft deletion.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace velvoLix.Model.Basic;

public class xModel
{
    #region Attribute

    [Key]
    [Display(Name = "شناسه", Order = 1)]
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public Guid Id { get; set; } = Guid.NewGuid();

    #endregion

    #region BeforAfter

    /// <summary>
    /// Display orders 996–999 place these audit fields after a subclass's own fields.
    /// </summary>
    [Display(Name = "تاریخ ایجاد" , Order =996)]
    [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
    public DateTime CreatedOn { get; set; }

    [Display(Name = "تاریخ ویرایش" , Order =997)]
    public DateTime? UpdatedOn { get; set; }

    [Display(Name = "تاریخ حذف" , Order =998)]
    public DateTime? RemovedOn { get; set; }

    #endregion

    #region Trash

    [Display(Name = "حذف شده" , Order =999)]
    [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
    public bool IsRemoved { get; set; }

    #endregion
}
