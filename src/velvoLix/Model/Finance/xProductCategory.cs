/*
 * Forms a tree of product categories. Each row may point to a parent through xParentId and lists
 * its children in xChildes; it may also belong to an organisation and groups the xProduct rows
 * that name it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Infrastructure.Org;

namespace velvoLix.Model.Finance
{
    [Display(Name = "دسته‌بندی کالا/خدمات")]
    [Table("tbl_fince_xProductCategory")]
    public class xProductCategory : xModel
    {
        /// <summary>
        /// Null marks a top-level category. A non-null value must be the id of another row in this
        /// same table.
        /// </summary>
        [ForeignKey("xParent")]
        [Display(Name = "دسته‌بندی بالایی")]
        public Guid? xParentId { get; set; }

        [ForeignKey("xOrg")]
        [Display(Name = "سازمان")]
        public Guid? xOrgId { get; set; }

        [Display(Name = "کد")]
        public String? Code { get; set; }

        [Display(Name = "عنوان")]
        public String Title { get; set; }

        [Display(Name = "توضیحات")]
        public String? Description { get; set; }


        [InverseProperty("xChildes")]
        public virtual xProductCategory xParent { get; set; }
        [InverseProperty("xProductCategories")]
        public virtual xOrg? xOrg { get; set; }

        [ForeignKey("xParentId")]
        public virtual IEnumerable<xProductCategory>? xChildes { get; set; }
        [ForeignKey("xProductCategoryId")]
        public virtual IEnumerable<xProduct>? xProducts { get; set; }
    }
}
