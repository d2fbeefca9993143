/*
 * Grants a group one access type (xFtpPermissionType) on one folder. Both foreign keys are
 * non-nullable Guids, so every row names exactly one folder and one group. IsEnable starts true,
 * so a new grant is active unless it is switched off.
 */
using velvoLix.Model.Infrastructure.Group;

namespace velvoLix.Model.Infrastructure.Ftp
{
    [Schema.Table("tbl_ifstr_xFtpPermissions")]
    public class xFtpPermissions : velvoLix.Model.Basic.xModel
    {
        public xFtpPermissions()
        {
        }

        [Display(Name = "فولدر")]
        [Schema.ForeignKey("xFtpFolder")]
        public Guid xFtpFolderId { get; set; }

        [Display(Name = "گروه‌بندی")]
        [Schema.ForeignKey("xGroup")]
        public Guid xGroupId { get; set; }

        [Display(Name = "نوع دسترسی")]
        public xFtpPermissionType Type { get; set; }

        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; } = true;

        [Schema.InverseProperty("xFtpPermissions")]
        public xFtpFolder xFtpFolder { get; set; }

        [Schema.InverseProperty("xFtpPermissions")]
        public Model.Infrastructure.Group.xGroup xGroup { get; set; }
    }
}
