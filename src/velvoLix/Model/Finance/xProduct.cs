/*
 * Defines a sellable product or service in tbl_fince_xProduct, with a code, tax code, unit, price
 * and default tax and discount rates. It may be placed in an xProductCategory, and invoice items
 * reference it through xProductId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;

namespace velvoLix.Model.Finance
{
    [Display(Name = "کالا / خدمات")]
    [Table("tbl_fince_xProduct")]
    public class xProduct : xModel
    {
        [ForeignKey("xProductCategory")]
        [Display(Name = "دسته‌بندی")]
        public Guid? xProductCategoryId { get; set; }

        [Display(Name = "کد")]
        public String? Code { get; set; }

        [Display(Name = "کد مالیاتی")]
        public String? TaxCode { get; set; }

        [Display(Name = "عنوان")]
        public String Title { get; set; }

        [Display(Name = "توضیحات")]
        public String? Description { get; set; }

        [Display(Name = "واحد اندازه‌گیری")]
        public String Unit { get; set; }

        /// <summary>
        /// These rates and the price are held on the product, while invoice items keep their own
        /// TaxRate, DiscountRate and UnitPrice columns. The two sets of values are separate fields.
        /// </summary>
        [Display(Name = "ضریب مالیات")]
        public Double TaxRate { get; set; }

        [Display(Name = "ضریب تخفیف")]
        public Double DiscountRate { get; set; }

        [Display(Name = "قیمت (ریال)")]
        public Double Price { get; set; }

        [InverseProperty("xProducts")]
        public virtual xProductCategory xProductCategory { get; set; }

        [ForeignKey("xProductId")]
        public virtual IEnumerable<xInvoiceItem> xInvoiceItems { get; set; }
    }
}
