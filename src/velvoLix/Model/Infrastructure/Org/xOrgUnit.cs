/*
 * An organizational unit that belongs to one xOrg and can nest under another unit through
 * xParentId, forming a tree. The posts and variables attached to the unit are reached through
 * collections keyed by xOrgUnitId.
 */
namespace velvoLix.Model.Infrastructure.Org
{
    [Display(Name = "واحد سازمانی")]
    [Schema.Table("tbl_ifstr_xOrgUnit")]
    public class xOrgUnit : velvoLix.Model.Basic.xModel
    {
        public xOrgUnit()
        {
        }

        /// <summary>
        /// Non-nullable, so every unit must belong to an organization.
        /// </summary>
        [Display(Name = "سازمان", Order = 100)]
        [Schema.ForeignKey("xOrg")]
        public Guid xOrgId { get; set; }

        /// <summary>
        /// Null marks a top-level unit with no parent.
        /// </summary>
        [Display(Name = "واحد بالادست", Order = 101)]
        [Schema.ForeignKey("xParent")]
        public Guid? xParentId { get; set; }

        [Display(Name = "کد واحد", Order = 110)]
        public string Code { get; set; } = string.Empty;

        [Display(Name = "عنوان", Order = 111)]
        public string Title { get; set; } = string.Empty;

        [Schema.InverseProperty("xOrgUnits")]
        public virtual velvoLix.Model.Infrastructure.Org.xOrg xOrg { get; set; }


        /// <summary>
        /// Paired with xChildren, which uses the same xParentId key, so parent and children
        /// describe one self-referencing relation.
        /// </summary>
        [Schema.InverseProperty("xChildren")]
        public virtual velvoLix.Model.Infrastructure.Org.xOrgUnit xParent { get; set; }

        [Schema.ForeignKey("xParentId")]
        public virtual IEnumerable<velvoLix.Model.Infrastructure.Org.xOrgUnit> xChildren { get; set; }

        [Schema.ForeignKey("xOrgUnitId")]
        public virtual IEnumerable<velvoLix.Model.Infrastructure.Org.xOrgPost> xOrgPosts { get; set; }

        [Schema.ForeignKey("xOrgUnitId")]
        public virtual IEnumerable<velvoLix.Model.Module.Basic.xVariable> xVariables { get; set; }
        
    }
}
