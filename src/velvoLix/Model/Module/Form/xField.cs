using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Basic;
using velvoLix.Basic.Model;
using velvoLix.Model.Basic;
using velvoLix.Model.Module.Basic;
using velvoLix.Service.Module.Basic;

namespace velvoLix.Model.Module.Form
{
    /// <summary>
    /// Represents a field within a form. Inherits from <see cref="xModel"/>.
    /// </summary>
    [Table("tbl_mdl_xField")]
    public class xField : xModel
    {
        /// <summary>
        /// The form to which this field belongs.
        /// </summary>
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "فرم مربوطه")]
        [ForeignKey(nameof(xForm))]
        public Guid xFormId { get; set; }

        /// <summary>
        /// فیلد عنوان
        /// </summary>
        [Display(Name = "فیلد عنوان")]
        public string? TitleField { get; set; }

        /// <summary> 
        /// Gets or sets the name of the field.
        /// </summary>
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "Name")]
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the field title.
        /// </summary>
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "عنوان")]
        public string Title { get; set; } = string.Empty;

        /// <summary>
        /// نوع داده
        /// </summary>
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "نوع داده")]
        public xFieldDataType DataType { get; set; } = xFieldDataType.Text;

        /// <summary>
        /// نوع اندازه فیلد
        /// </summary>
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "اندازه فیلد")]
        public xFieldColumnWidth xFieldColumnWidth { get; set; } = xFieldColumnWidth.Col12_BootStrap;
        /// <summary>
        /// نوع اندازه باکس به فیلد
        /// </summary>
        [Display(Name = "اندازه باکس فیلد")]

        public xBoxColumnWidth? xBoxColumnWidth { get; set; } = Module.Form.xBoxColumnWidth.Col3_BootStrap;
        /// <summary>
        /// ترتیب نمایش
        /// </summary>
        [Display(Name = "ترتیب نمایش")]
        public string? OrderDropDown { get; set; }
        /// <summary>
        /// شرط نمایش
        /// </summary>
        [Display(Name = "شرط نمایش")]
        public string? ShowCondition { get; set; }
        /// <summary>
        /// توضیحات
        /// </summary>
        [Display(Name = "توضیحات")]
        public string Description { get; set; } = string.Empty;
        /// <summary>
        /// مقدار پیش فرض
        /// </summary>
        [Display(Name = "مقدار پیش‌فرض")]
        public string DefaultValue { get; set; } = string.Empty;
        /// <summary>
        /// آیا در عملیات جستجو قابل استفاده است
        /// </summary>
        [Display(Name = "قابل سرچ")]
        public bool IsSearchable { get; set; }
        /// <summary>
        /// آیا امکان سورت بر روی این فیلد وجود دارد؟
        /// </summary>
        [Display(Name = "قابل مرتب سازی")]
        public bool IsSortable { get; set; }
        /// <summary>
        /// آیا امکان فیترینگ بر روی این فیلد وجود دارد یا خیر؟
        /// </summary>
        [Display(Name = "قابل فیلتر")]
        public bool IsFilterable { get; set; }
        /// <summary>
        /// جایگاه فیلد در هر باکس
        /// </summary>
        [Display(Name = "جایگاه فیلد در باکس")]
        public xFieldPosition? xFieldPosition { get; set; }
        /// <summary>
        /// چپ چین/ راست چین
        /// </summary>
        [Display(Name = "چپ چین/ راست چین")]
        public xFieldAlign? xFieldAlign { get; set; }
        /// <summary>
        ///  اعتبارسنجی
        /// </summary>
        [Display(Name = "اعتبارسنجی")]


        public string? _validation { set; get; } = string.Empty;
        /// <summary>
        /// محدود سازی یک فایل به محدوده مشخص برای افزودن انواع فایل ها به فرد
        /// </summary>
        [NotMapped]
        [Display(Name = "اعتبارسنجی")]
        public string Validation
        {
            // For File fields with no stored pattern, a pattern is built from the allowed upload
            // types. Example: ".jpg,.png" gives "\.(jpg|png)$".
            get
            {
                if (DataType == xFieldDataType.File)
                {
                    if( _validation == null || _validation == "")
                    { 
                        return "\\.(" + string.Join('|', xAppSettings.Upload_AllowedTypes.Split(',').Select(a => a.Trim('.'))) + ")$"; 
                    }
                }
                // Slashes are trimmed from both ends, so "/^\d+$/" is returned as "^\d+$". A null
                // stored value gives "". The setter stores the raw value.
                return (_validation??"").Trim('/');
            }
            set { _validation = value; }
        }

        /// <summary>
        /// اعتبار سنجی درست
        /// </summary>
        [Display(Name = "اعتبار سنجی درست")]

        public string ValidFeedback { get; set; } = string.Empty;
        /// <summary>
        /// اعتبار سنجی نادرست
        /// </summary>
        [Display(Name = "اعتبار سنجی نادرست")]

        public string InValidFeedback { get; set; } = string.Empty;
        /// <summary>
        /// سطح محرمانگی
        /// </summary>
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "سطح محرمانگی")]
        public velvoLix.Basic.Model.xConfidentialityLevel ConfidentialityLevel { get; set; }
        /// <summary>
        /// پیکربندی
        /// </summary>
        [Display(Name = "پیکربندی")]
        public string Configuration { get; set; } = string.Empty;
        /// <summary>
        /// مشخصه فعال/ غیرفعال
        /// </summary>
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "فعال/ غیرفعال")]
        public bool IsEnable { get; set; } = true;
        /// <summary>
        /// آیا فیلد نمایش در جدول داشته باشد؟
        /// </summary>
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "نمایش در جدول")]
        public  bool IsShowInGrid { get; set; }

        /// <summary>
        /// آیا مقدار فیلد اجباری است؟
        /// </summary>
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "اجباری")]
        public bool IsRequired { get; set; }

        /// <summary>
        /// لیست فایل ها
        /// </summary>
        [ForeignKey("xFieldId")]
        public virtual IEnumerable<xModuleFile>? xModuleFiles { get; set; }


        /// <summary>
        /// حداکثر سایز فایل به مگابیت در تنظیمات وب سایت تعریف می شود
        /// </summary>
        [Display(Name = "حداکثر سایز فایل (مگابایت)")]       
        public long? _maxFileSize { get; set; } = null;

        /// <summary>
        /// حداکثر سایز فایل به مگابیت در تنظیمات وب سایت تعریف می شود مگابایت
        /// </summary>
        [NotMapped]
        public bool MaxFileSizeMB { get; set; } = false;

        /// <summary>
        /// حداکثر سایز فایل به مگابیت در تنظیمات وب سایت تعریف می شود بایت
        /// </summary>
        [NotMapped]
        [Display(Name = "حداکثر سایز فایل")]
        public long? MaxFileSize
        {
            // Non-File fields always return 0. For File fields, a stored null or 0 falls back to
            // Upload_MaxFileSizeMB. The result is in megabytes when MaxFileSizeMB is true,
            // otherwise multiplied by 1,000,000. Example: stored 5 gives 5,000,000.
            get
            { 
                long _value = 0;
                if (this.DataType == xFieldDataType.File)
                    _value =_maxFileSize == null || _maxFileSize==0? xAppSettings.Upload_MaxFileSizeMB : _maxFileSize.Value;
               
                if (this.MaxFileSizeMB == true)
                    return _value;
                else
                    return _value * 1000000;
            }
            // Values of 1,000,000 or more are divided down to megabytes with integer division, so
            // 2,500,000 is stored as 2. Smaller values are stored unchanged as megabytes, and null
            // stays null.
            set {  _maxFileSize = value>=1000000?value/1000000:value;
            }
        }

        /// <summary>
        /// فایل های مجاز
        /// </summary>   
        [NotMapped]
        [Display(Name = "فایل‌های مجاز")]
        public string? FileType
        {
            get
            {
                // Takes the text between the first "(" and the following ")" of Validation and
                // turns "|" into ",". Example: "\.(jpg|png)$" gives "jpg,png". Non-File fields, or
                // patterns without "(", give "".
                if (this.DataType == xFieldDataType.File && (Validation.Contains('('))) 
                    return   string.Join(',', (Validation?.Split('(')[1].Split(')')[0]??"" ).Split('|'));

                return "";
            }
        }

        /// <summary>
        /// ایجاد نمونه کپی از فیلد  جهت استفاده در گروه بندی
        /// </summary>
        public xField Clone()
        {
            // MemberwiseClone makes a shallow copy. Value, DropDownList and the navigation
            // collections stay shared with the original field.
            return (xField)this.MemberwiseClone();
        }


        /// <summary>
        /// ترتیب نمایش
        /// </summary>
        [Display(Name = "ترتیب")]
        public int? Order { get; set; }


        /// <summary>
        /// رابطه مقداری نمایشی
        /// </summary>
        [Display(Name = "قالب مقدار نمایشی")]
        public string? LinkTo { get; set; }
        /// <summary>
        /// مشخصه وضعیت اعتبارسنجی شده
        /// </summary>
        [NotMapped]
        [Display(Name = "اعتبارسنجی شده")]
        public bool IsValidated { get; set; }



        /// <summary>
        /// مقدار
        /// </summary>
        [NotMapped]
        [Display(Name = "مقدار")]

        public object Value { get; set; }
        /// <summary>
        /// لیست مقدار های لیست بازشو
        /// </summary> 
        [NotMapped]
        [Display(Name = "مقادیر لیست بازشو")]
        public Dictionary<Guid, string> DropDownList { get; set; }
        /// <summary>
        /// مشخصه متعدد
        /// </summary>
        [Display(Name = "انتخاب چندگانه مجاز است؟")]
        public bool IsMultipleSelect { get; set; }
        /// <summary>
        /// مشخصه داینامیک بودن رفتار رابطه
        /// </summary>
        [Display(Name = "رابطه به صورت داینامیک")]
        public bool IsDynamicRelation { get; set; }


        ///<summary>
        /// رابطه
        ///</summary>
        [Display(Name = "رابطه")]
        public string Relation { get; set; } = string.Empty;
        /// <summary>
        /// رابطه داینامیک
        /// </summary>
        [Display(Name = "رابطه داینامیک")]
        public string? DynamicRelation { get; set; }

        /// <summary>
        /// لیست شرط ها
        /// </summary>
        [Display(Name = "Conditions")]
        public string? Conditions { get; set; } = "";
        /// <summary>
        /// مقادیر شرط ها
        /// </summary>
        [Display(Name = "Condition Values")]
        public string? ConditionValues { get; set; } = "";



        /// <summary>
        /// 
        /// نمونه فرم مربوطه به فیلد
        /// 
        /// </summary>
        [InverseProperty("xFields")]
        public virtual xForm xForm { get; set; }



        /// <summary>
        /// 
        /// لیست فیلدهای تبندی شده ویوی تبندی شده 
        /// 
        /// </summary>
        [ForeignKey("xFieldId")]
        public virtual IEnumerable<xFieldInFieldTab> xFieldInFieldTabs { get; set; }

        [ForeignKey("xFieldId")]
        public virtual IEnumerable<xWebsiteFieldFilePermit> xWebsiteFieldFilePermits { get; set; }
     
    }
}
