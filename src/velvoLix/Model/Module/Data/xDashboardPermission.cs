/*
 * Links one dashboard to one group as a row of tbl_mdl_xDashboardPermission, and each link has its
 * own enable flag. Each navigation names the matching collection on xDashboard and xGroup, so
 * Entity Framework pairs each foreign key with the right inverse.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Infrastructure.Group;

namespace velvoLix.Model.Module.Data
{
    [Table("tbl_mdl_xDashboardPermission")]
    public class xDashboardPermission : xModel
    {
        [ForeignKey("xDashboard")]
        [Display(Name = "داشبورد")]
        public Guid xDashboardId { get; set; }

        [ForeignKey("xGroup")]
        [Display(Name = "گروه")]
        public Guid xGroupId { get; set; }

        /// <summary>
        /// Defaults to false, so a new grant is off until it is set.
        /// </summary>
        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; }

        [InverseProperty("xDashboardPermissions")]
        public xDashboard xDashboard { get; set; }

        [InverseProperty("xDashboardPermissions")]
        public xGroup xGroup { get; set; }
    }
}
