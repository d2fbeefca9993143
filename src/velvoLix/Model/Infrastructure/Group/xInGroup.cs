/*
 * Links one member to a group. xGroupId is a real foreign key, while the member is only a Guid
 * (xId) whose kind is given by Type. xInGroupEncryptedData repeats the same five fields as a plain
 * class.
 */
namespace velvoLix.Model.Infrastructure.Group
{
    public class xInGroupEncryptedData
    {
        public xInGroupEncryptedData()
        {
        }
        public Guid xGroupId { get; set; }
        public string? Script { get; set; }
        public Guid xId { get; set; }
        public xInGroupType Type { get; set; }
        public bool IsEnable { get; set; }
    }

    [Schema.Table("tbl_ifstr_xInGroup")]
    public class xInGroup : velvoLix.Model.Basic.xModel
    {
        public xInGroup()
        {
        }

        [Schema.ForeignKey("xGroup")]
        [Display(Name = "گروه")]
        public Guid xGroupId { get; set; }

        [Display(Name = "اسکریپت")]
        public string? Script { get; set; }

        /// <summary>
        /// Has no ForeignKey attribute, so nothing here ties this Guid to a particular table; Type
        /// decides what it refers to.
        /// </summary>
        [Display(Name = "نام عضو")]
        public Guid xId { get; set; }

        [Display(Name = "نوع عضو")]
        public xInGroupType Type { get; set; }

        /// <summary>
        /// Has no initializer, so a new membership starts disabled.
        /// </summary>
        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; }

        [Schema.InverseProperty("xInGroups")]
        [Display(Name = "گروه‌بندی")]
        public virtual Group.xGroup xGroup { get; set; }
    }
}
