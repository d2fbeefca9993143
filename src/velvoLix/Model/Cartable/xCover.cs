/*
 * A cover assigns one person, optionally in an org post, to a typed cartable that has a start
 * time, an optional end and an enabled flag. It is the record that flows, flow steps, form
 * entries, messages, invoices, imports, pivot tables and notifications point to by key. Sent
 * messages link through FromxCoverId, and received ones through message references, which
 * ReceivedxMessages turns into messages. xCoverEncryptedData repeats the cover's identifying
 * fields, with its dates held as strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using velvoLix.Model.Basic;
using velvoLix.Model.Cartable.Message;
using velvoLix.Model.Common;
using velvoLix.Model.Finance;
using velvoLix.Model.Infrastructure.Org;
using velvoLix.Model.Module.Flow;
using velvoLix.Model.Module.Form;
using velvoLix.Model.Module.Data;

namespace velvoLix.Model.Cartable
{
    [Display(Name = "کارپوشه")]
    [Table("tbl_crtbl_xCover")]
    public class xCover : xModel
    {
        #region Properties
        [Display(Name = "نوع کارپوشه")]
        public xCoverType Type { get; set; }

        [Display(Name = "کاربر منتصب")]
        [ForeignKey(nameof(xPeople))]
        public Guid xPeopleId { get; set; }

        [Display(Name = "جایگاه")]
        [ForeignKey(nameof(xOrgPost))]
        public Guid? xOrgPostId { get; set; }

        [Display(Name = "تاریخ شروع")]
        public DateTime StartOn { get; set; } = DateTime.UtcNow;


        /// <summary>
        /// New covers start enabled; IsEnd and EndOn record the end separately from this flag.
        /// </summary>
        [Display(Name = "فعال/غیرفعال")]
        public bool isEnable { get; set; } = true;

        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnd { get; set; }

        [Display(Name = "تاریخ پایان")]
        public DateTime? EndOn { get; set; }


        #endregion

        #region Relational Properties
        [Display(Name = "کاربر منتصب")]
        [InverseProperty(nameof(xPeople.xCovers))]
        public virtual xPeople? xPeople { get; set; }

        [InverseProperty(nameof(xOrgPost.xCovers))]
        public virtual xOrgPost? xOrgPost { get; set; }

        [ForeignKey("xCoverId")]
        public virtual IEnumerable<xFlow>? xFlows { get; set; }

        [ForeignKey("xCoverId")]
        public virtual IEnumerable<xFlowStep>? xFlowSteps { get; set; }

        [ForeignKey("xCoverId")]
        public virtual IEnumerable<xFormEntry>? xFormEntries { get; set; }

        [ForeignKey("FromxCoverId")]
        public virtual IEnumerable<xMessage>? SendedxMessageBox { get; set; }

        [ForeignKey("ToxCoverId")]
        public virtual IEnumerable<xMessageReference>? ReceivedxMessageBox { get; set; }

        /// <summary>
        /// Not a column. It maps each loaded received reference to its message, which gives null
        /// for a reference whose message is not loaded and an empty list when the references are
        /// null.
        /// </summary>
        [NotMapped]
        public IEnumerable<xMessage?> ReceivedxMessages
        {
            get
            {
                if (ReceivedxMessageBox != null)
                    return ReceivedxMessageBox.Select(reference => reference.xMessage
                    );

                return new List<xMessage?>();
            }
        }

        /// <summary>
        /// Invoices point at a cover through CustomerCoverId, not xCoverId.
        /// </summary>
        [ForeignKey("CustomerCoverId")]
        public virtual IEnumerable<xInvoice>? xInvoices { get; set; }

        [ForeignKey("xCoverId")]
        public virtual IEnumerable<xImport>? xImports { get; set; }

        [ForeignKey("xCoverId")]
        public virtual IEnumerable<xPivotTable>? xPivotTables { get; set; }

        [ForeignKey("xCoverId")]
        public virtual IEnumerable<xPivotTableShare>? xPivotTableShares { get; set; }

        [ForeignKey("xCoverId")]
        public virtual IEnumerable<xNotification> xNotifications { get; set; }
        #endregion
    }

    /// <summary>
    /// Plain class with no table mapping. Its StartOn and EndOn are strings, while the entity holds
    /// DateTime values.
    /// </summary>
    public class xCoverEncryptedData
    {
        #region Properties
        public xCoverType Type { get; set; }

        public Guid xPeopleId { get; set; }

        public Guid? xOrgPostId { get; set; }

        public bool IsEnd { get; set; }

        public string? EndOn { get; set; }

        public string? StartOn { get; set; }
        #endregion
    }
}
