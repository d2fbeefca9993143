/*
 * Represents one line of an invoice, keyed to its xInvoice and xProduct. The product code, title
 * and unit are stored on the line alongside quantity, unit price, tax and discount figures. Price
 * is computed on read unless overridden. Several NotMapped fields carry invoice details for
 * display without being saved.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;

namespace velvoLix.Model.Finance
{
    [Display(Name = "اقلام صورتحساب")]
    [Table("tbl_fince_xInvoiceItem")]
    public class xInvoiceItem : xModel
    {
        [Display(Name = "ردیف")]
        public Int32 Row { get; set; }
        
        [ForeignKey("xInvoice")]
        public Guid xInvoiceId { get; set; }

        [ForeignKey("xProduct")]
        public Guid xProductId { get; set; }

        [Display(Name = "کد محصول")]
        public string ProductCode { get; set; }
        [Display(Name = "عنوان محصول")]
        public string ProductTitle { get; set; }
        [Display(Name = "واحد شمارش")]
        public string Unit { get; set; }

        [Display(Name = "تعداد")]
        public Double Quantity { get; set; }
        [Display(Name = "مبلغ واحد")]
        public Double UnitPrice { get; set; }
        /// <summary>
        /// Backing value for Price, where zero means no override has been set.
        /// </summary>
        [NotMapped]
        Double _price { get; set; }
        [Display(Name = "مبلغ کل")]
        [NotMapped]
        public Double Price
        {
            get
            {
                // Falls back to UnitPrice * Quantity whenever the stored value is zero. With
                // UnitPrice 2500, Quantity 3 and nothing set, it returns 7500. After Price = 7000
                // it returns 7000, and setting it back to 0 restores 7500.
                return _price == 0 ? UnitPrice * Quantity : _price;
            }
            set
            {
                _price = value;
            }
        }
        /// <summary>
        /// Tax, discount and total amounts are stored as given; this class does not compute them
        /// from the rates or from Price.
        /// </summary>
        [Display(Name = "درصد مالیات")]
        public Double TaxRate { get; set; }
        [Display(Name = "مبلغ مالیات")]
        public Double TaxAmount { get; set; }
        [Display(Name = "درصد تخفیف")]
        public Double DiscountRate { get; set; }
        [Display(Name = "مبلغ تخفیف")]
        public Double DiscountAmount { get; set; }
        [Display(Name = "مبلغ قابل پرداخت")]
        public Double TotalAmount { get; set; }

        [InverseProperty("xInvoiceItems")]
        public virtual xInvoice xInvoice { get; set; }
        /// <summary>
        /// These invoice fields are NotMapped, so they are not columns and stay null unless the
        /// loading code fills them.
        /// </summary>
        [NotMapped]
        [Display(Name = "کد رهگیری صورتحساب")]
        public virtual string? xInvoice_SerialNumber { get; set; }
        [NotMapped]
        [Display(Name = "وضعیت صورتحساب")]
        public virtual string? xInvoice_State { get; set; }
        [NotMapped]
        [Display(Name = "نام فروشنده")]
        public virtual string? xInvoice_SellerName { get; set; }
        [NotMapped]
        [Display(Name = "نام مشتری")]
        public virtual string? xInvoice_CustomerName { get; set; }

        [InverseProperty("xInvoiceItems")]
        public virtual xProduct xProduct { get; set; }
    }
}
