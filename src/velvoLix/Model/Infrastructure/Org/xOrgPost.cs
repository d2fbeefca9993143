/*
 * An organizational post within a unit, optionally placed in a category. The person holding the
 * post is not stored on the post. It is found through the xCovers collection: xCover picks the
 * current organizational cover, and xPeople reads that cover's person. Both are computed in
 * memory, so they only give results when xCovers has been loaded.
 */
namespace velvoLix.Model.Infrastructure.Org
{
    [Display(Name = "جایگاه سازمانی")]
    [Schema.Table("tbl_ifstr_xOrgPost")]
    public class xOrgPost : velvoLix.Model.Basic.xModel
    {
        public xOrgPost()
        {
        }

        [Display(Name = "واحد سازمانی")]
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Schema.ForeignKey("xOrgUnit")]
        public Guid xOrgUnitId { get; set; }

        [Display(Name = "رده سازمانی")]
        [Schema.ForeignKey("xOrgCategory")]
        public Guid? xOrgCategoryId { get; set; }

        /// <summary>
        /// NotMapped, so this value exists only on the object and is never saved with the post.
        /// </summary>
        [Schema.NotMapped]
        [Display(Name = "کاربر منتصب")]
        public Guid xPeopleId { get; set; }

        [Display(Name = "کد", Order = 110)]
        public string Code { get; set; } = string.Empty;

        [Display(Name = "عنوان محترمانه")]
        public string RespectfulTitle { get; set; } = string.Empty;

        [Display(Name = "عنوان سازمانی")]
        public string OrganizationalTitle { get; set; } = string.Empty;

        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; } = true;


        [Display(Name = "مدیر واحد")]
        public bool IsManager { get; set; }


        [Schema.InverseProperty("xOrgPosts")]
        public virtual xOrgCategory xOrgCategory { get; set; }

        [Schema.InverseProperty("xOrgPosts")]
        public virtual xOrgUnit xOrgUnit { get; set; }

        [Schema.ForeignKey("xOrgPostId")]
        public virtual IEnumerable<velvoLix.Model.Cartable.xCover> xCovers { get; set; }

        [Schema.NotMapped]
        public virtual velvoLix.Model.Cartable.xCover xCover
        {
            get
            {
                // Yields null when xCovers is null or nothing matches. If two covers both pass the
                // filter (not ended, not removed, organizational type), the first one in
                // collection order is returned.
                return this.xCovers?.FirstOrDefault(
                        cover => !cover.IsEnd && cover.IsRemoved == false && cover.Type == velvoLix.Model.Cartable.xCoverType.Organizational);
            }
        }

        [Schema.NotMapped]
        [ValidateNever]
        public virtual xPeople xPeople
        {
            get {
                // Never returns null. With no matching cover, or a cover without a loaded person,
                // it builds a new placeholder xPeople on each call with a fixed FirstName; that
                // placeholder is never saved.
                if (this.xCover != null && this.xCover.xPeople != null){
                    return this.xCover.xPeople;
                }
                else {
                    return new xPeople { FirstName = "ندارد" };
                }
                
            }
        }

        [Schema.ForeignKey("xOrgPostId")]
        public virtual IEnumerable<velvoLix.Model.Module.Basic.xVariable> xVariables { get; set; }


    }
}
