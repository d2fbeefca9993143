using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;
using velvoLix.Model.Portal;

namespace velvoLix.Model.Module.Form
{
    /// <summary>
    /// Lets a website serve the files of one file field.
    /// </summary>
    [Table("tbl_prtl_xWebsiteFieldFilePermit")]
    public class xWebsiteFieldFilePermit : xModel
    {
        [ForeignKey("xWebsite")]
        public Guid? xWebsiteId { get; set; }

        [ForeignKey("xField")]
        public Guid? xFieldId { get; set; }

        public virtual xWebsite? xWebsite { get; set; }

        [InverseProperty("xWebsiteFieldFilePermits")]
        public virtual xField? xField { get; set; }
    }
}
