/*
 * Defines the organization and organization-category entities, which Entity Framework maps to
 * their own tables through attributes. The organization is the principal side of several child
 * collections, each keyed by an xOrgId column on the dependent type. xOrgCategory points back to
 * its organization through xOrgId and is paired with xOrg.xOrgCategories by InverseProperty. Each
 * category in turn owns posts through xOrgCategoryId.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using velvoLix.Basic.Model;

namespace velvoLix.Model.Infrastructure.Org
{
    [Display(Name = "سازمان")]
    [Table("tbl_ifstr_xOrg")]
    public class xOrg : velvoLix.Model.Basic.xModel
    {
        [Display(Name = "کد سازمان")]
        public string Code { get; set; } = String.Empty;
        /// <summary>
        /// When validation fails, the {0} placeholder in the error message is filled with the
        /// Display name.
        /// </summary>
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "عنوان")]
        public string Title { get; set; } = String.Empty;
        /// <summary>
        /// A non-nullable bool always holds a value, so validation sees false rather than a missing
        /// entry when the flag is never set.
        /// </summary>
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "سازمان بهره‌بردار")]
        public bool IsMaster { get; set; }
        [Display(Name = "شناسه ملی")]
        public string NationalId { get; set; } = String.Empty;

        #region Relations

        /// <summary>
        /// Each ForeignKey on these collections names a property on the dependent type, so every
        /// listed child type has an xOrgId column that points at this organization.
        /// </summary>
        [ForeignKey("xOrgId")]
        public virtual IEnumerable<velvoLix.Model.Finance.xProductCategory> xProductCategories { get; set; }
        [ForeignKey("xOrgId")]
        public virtual IEnumerable<xOrgCategory> xOrgCategories { get; set; }
        [ForeignKey("xOrgId")]
        public virtual IEnumerable<velvoLix.Model.Module.Basic.xVariable> xVariables { get; set; }
        [ForeignKey("xOrgId")]
        public virtual IEnumerable<xOrgUnit> xOrgUnits { get; set; }
        [ForeignKey("xOrgId")]
        public virtual IEnumerable<velvoLix.Model.Finance.xAccount> xAccounts { get; set; }
        #endregion
    }

    [Display(Name = "رده سازمانی")]
    [Table("tbl_ifstr_xOrgCategory")]
    public class xOrgCategory : velvoLix.Model.Basic.xModel
    {
        [Display(Name = "سازمان", Order = 100)]
        [ForeignKey("xOrg")]
        public Guid xOrgId { get; set; }
        [Display(Name = "کد رده", Order = 110)]
        public string Code { get; set; } = String.Empty;
        [Display(Name = "عنوان", Order = 111)]
        public string Title { get; set; } = String.Empty;
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "سطح محرمانگی")]
        public xConfidentialityLevel ConfidentialityLevel { get; set; }
        /// <summary>
        /// Defaults to false, so a newly created category starts disabled unless this is set.
        /// </summary>
        [Display(Name = "فعال/غیرفعال (اگر رده سازمانی غیرفعال باشد تمامی پست های در این رده غیرفعال خواهند شد)")]
        public bool IsEnable { get; set; }
        #region Relations
        /// <summary>
        /// InverseProperty ties this reference to xOrg.xOrgCategories, so both sides map to one
        /// relationship over xOrgId instead of two separate ones.
        /// </summary>
        [InverseProperty("xOrgCategories")]
        public virtual xOrg xOrg { get; set; }
        /// <summary>
        /// Each xOrgPost has an xOrgCategoryId column that links it to this category.
        /// </summary>
        [ForeignKey("xOrgCategoryId")]
        public virtual IEnumerable<xOrgPost> xOrgPosts { get; set; }
        #endregion
    }
}
