/*
 * Maps a dashboard row to table tbl_mdl_xDashboard through Entity Framework attributes. Each
 * dashboard belongs to one module through xModuleId. Its group permissions are the
 * xDashboardPermission rows whose xDashboardId points back here.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Module.Basic;

namespace velvoLix.Model.Module.Data
{
    [Table("tbl_mdl_xDashboard")]
    public class xDashboard : xModel
    {
        [ForeignKey("xModule")]
        [Display(Name = "ماژول")]
        public Guid xModuleId { get; set; }

        [Display(Name = "عنوان داشبورد")]
        public string Title { get; set; }

        [Display(Name = "دسته‌بندی")]
        public string Category { get; set; }

        /// <summary>
        /// Defaults to false, so a new dashboard starts disabled unless the caller sets it.
        /// </summary>
        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; }

        [Display(Name = "آیکن نمایشی")]
        public string Icon { get; set; } = string.Empty;

        [Display(Name = "آدرس داشبورد")]
        public string Url { get; set; }

        [Display(Name = "آیا در سایت مپ نمایش داده شود؟")]
        public bool ShowInSiteMap { get; set; }

        [InverseProperty("xDashboards")]
        public xModule xModule { get; set; }

        /// <summary>
        /// Pairs with xDashboardPermission.xDashboard through that class's InverseProperty. It has
        /// no initializer, so it is null until Entity Framework fills it.
        /// </summary>
        [ForeignKey("xDashboardId")]
        public virtual IEnumerable<xDashboardPermission> xDashboardPermissions { get; set; }
    }
}
