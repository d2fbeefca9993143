using Newtonsoft.Json;
using Serilog.Events;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix;
using velvoLix.Basic;
using velvoLix.Model.Basic;
using velvoLix.Model.Infrastructure.Faq;
using velvoLix.Model.Infrastructure.Group;
using velvoLix.Model.Module.Basic;
using velvoLix.Model.Module.Data;
using velvoLix.Model.Module.Form;
using velvoLix.Model.Module.Menu;
using velvoLix.Model.Module.Process;
using velvoLix.Service.Infrastructure.Faq;
using velvoLix.Service.Infrastructure.Group;
using velvoLix.Service.Module.Basic;
using velvoLix.Service.Module.Menu;
using velvoLix.Service.Module.Proccess;

namespace velvoLix.Model.Module.Menu
{
    /// <summary>
    /// Represents an item within a menu. Inherits from <see cref="xModel"/>.
    /// </summary>
    [Table("tbl_mdl_xMenuItem")]
    public class xMenuItem:xModel
    {


        /// <summary>
        /// Gets or sets the ID of the parent menu associated with this menu item.
        /// </summary>
        [ForeignKey(nameof(xMenu))]
        public Guid xMenuId { get; set; }

        /// <summary>
        /// Gets or sets the type of the sub-menu item.
        /// </summary>
        [Display(Name = "نوع زیرمنو")]
        public xMenuItemType ItemType { get; set; }

        /// <summary>
        /// Gets or sets the ID of the related entity linked to this menu item.
        /// </summary>
        [Display(Name = "لینک به")]
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        public Guid RelatedId { get; set; }

        /// <summary>
        /// Gets or sets additional query parameters for the menu item link.
        /// </summary>
        [Display(Name = "پارامتر ها")]
        public string? QueryString { get; set; }

        /// <summary>
        /// Gets or sets the display title of the menu item.
        /// </summary>
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "عنوان")]
        public string Title { get; set; }

        /// <summary>
        /// Not mapped to the database. Typically used for display or UI purposes.
        /// </summary>
        [NotMapped]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the URL for static or "other" type items.
        /// </summary>
        [Display(Name = "آدرس")]
        public string? Url { get; set; } 

        /// <summary>
        /// Not mapped. Used to generate the helper URL for UI navigation.
        /// </summary>
        [NotMapped]
        [Display(Name = "آدرس")]
        public string UrlHelper { get; set; } 

        /// <summary>
        /// Generates the appropriate helper URL for this menu item based on its type.
        /// </summary>
        public string SetUrlHelper(xContext context)
        { 
            // "#" is the fallback for any ItemType not handled below, so an unhandled kind renders
            // as an inert link.
            string url = "#";
            switch (ItemType)
            {
                case xMenuItemType.Form:
                    // "&" is used because the path already carries a query. Example: QueryString
                    // "a=1" gives "/jupyter/form/List?fid=<RelatedId>&a=1". An empty (not null)
                    // QueryString still adds a trailing "&".
                    url = "/jupyter/form/List?fid=" + RelatedId.ToString() + (QueryString==null ? "":"&"+QueryString);
                    break;
                case xMenuItemType.Report:
                    url = "/jupyter/report?rid=" + RelatedId.ToString() + (QueryString == null ? "" : "&" + QueryString);
                    break;
                case xMenuItemType.Process:
                    url = "/jupyter/process/start?pid=" + RelatedId.ToString() + (QueryString == null ? "" : "&" + QueryString);
                    break;
                case xMenuItemType.Dashboard:
                    url = "/jupyter/dashboard?did=" + RelatedId.ToString() + (QueryString == null ? "" : "&" + QueryString);
                    break;
                case xMenuItemType.Page:
                    // A Page item links by the page's stored Url, not by its id. A missing page or
                    // a null Url yields "", which becomes "#" on the next line.
                    var page = new xPageService(context).GetById(RelatedId, LogEventLevel.Verbose)?.Url ?? "";
                    url = page == "" ? "#": "/jupyter/page/" + page + (QueryString == null ? "" : "?" + QueryString);
                    break;
                case xMenuItemType.System:  
                    // System and Other items use the stored Url and add the query with "?". A null
                    // Url concatenates as "", so with no QueryString the link is the empty string.
                    url = Url+ (QueryString == null ? "" : "?" + QueryString);
                    break;
                case xMenuItemType.Other:
                    url =  Url + (QueryString == null ? "" : "?" + QueryString);
                    break; 
            }
             // Callers that read UrlHelper depend on this side effect, so they must call this
             // method first.
             UrlHelper =  url;

            return url;
        }

        /// <summary>
        /// Gets or sets the display order of this menu item compared to other menu items.
        /// </summary>
        [Display(Name = "ترتیب نمایش")]
        public int? Order { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the menu item is enabled.
        /// </summary>
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "فعال/غیرفعال")]
        public bool IsEnable { get; set; }

        /// <summary>
        /// Gets or sets the sub-title or folder name displayed under the menu item.
        /// </summary>
        [Display(Name = "پوشه نمایشی")]
        public string? SubTitle { get; set; }

        /// <summary>
        /// Gets or sets the icon class or path associated with the menu item.
        /// </summary>
        [Display(Name = "آیکن")]
        public string? Icon { get; set; } = "";

        /// <summary>
        /// Gets or sets a value indicating whether this menu item has a tutorial (تور).
        /// </summary>
        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "دارای تور")]
        public bool HasTore { get; set; }

        /// <summary>
        /// Gets or sets a description for the menu item.
        /// </summary>
        [Display(Name = "توضیحات")]
        public string? Description { get; set; }

        /// <summary>
        /// The parent menu associated with this menu item.
        /// </summary>
        [InverseProperty(nameof(xMenu.xMenuItems))]
        public virtual xMenu xMenu { get; set; }

        /// <summary>
        /// Not mapped. Contains sub-menu items under this menu item.
        /// </summary>
        [NotMapped]
        public List<xMenuItem> SubItems { get; set; } = new List<xMenuItem>();

        /// <summary>
        /// Determines whether the current user  has access to this menu item based on group permissions.
        /// </summary>
        public bool HasAccess(HashSet<Guid> permissions, HashSet<Guid> groupsId, xContext context)
        {
            // The URL is built first because the special-path checks below compare against it.
            // This call also refreshes UrlHelper.
            var ItemUrl = this.SetUrlHelper(context);
         
            // A menu bound to no website shows everywhere. Once it is bound to any website, it
            // shows only on the current one.
            if (new xMenuInWebsiteService(context).Any(a => a.xMenuId == this.xMenuId))
                if (!new xMenuInWebsiteService(context).Any(a => a.xMenuId == this.xMenuId && a.xWebsiteId == xApp.currentxWebsite.Id))   
                    return false;
            // These path checks must stay ahead of the ItemType checks. Otherwise a System or
            // Other item pointing at these paths would return true without the group test. Here
            // the user needs an enabled group flagged HAInvoices.
            if (ItemUrl.StartsWith("/jupyter/fnc"))
                return new xGroupService(context).Any(a => a.IsEnable && groupsId.Contains(a.Id) && a.HAInvoices);
            // Visible when any enabled FAQ grants permission to one of the user's groups.
            if (ItemUrl == "/jupyter/faq")
                return new xFaqService(context).Any(a => a.IsEnable && a.xFaqPermissions.Any(b => groupsId.Contains(b.xGroupId)));
            // Visible when at least one report in permissions allows export to one of the user's
            // groups.
            if (ItemUrl == "/jupyter/export")
                return new xReportService(context).Any(a => permissions.Contains(a.Id) && a.xReportPermissions.Any(a => a.IsAllowExport && groupsId.Contains(a.xGroupId)));
           
            // Any other System or Other link is visible to every user.
            if (ItemType == xMenuItemType.Other || ItemType == xMenuItemType.System)
                return true;

            if (ItemType == xMenuItemType.Process)
            {
                // RelatedId must be in permissions. The process must also be enabled, have an
                // published version, and hold an enabled User-type permission for one of
                // the user's groups.
                if (permissions.Contains(RelatedId))
                    return new xProcessService(context).Any(a => a.IsEnable && a.Id == this.RelatedId && a.xProcessVersions.Any(v => v.Type == PublishType.Published) && a.xProcessPermissions.Any(b => b.PermissionType == xProcessPermissionType.User && groupsId.Contains(b.xGroupId) && b.IsEnable));
                return false;
            }
            if (ItemType == xMenuItemType.Report)
            {
                if (permissions.Contains(RelatedId))
                    return new xReportService(context).Any(a => a.Id == RelatedId && a.xReportPermissions.Any(b => b.IsAllowViewPage && groupsId.Contains(b.xGroupId)));
                return false;
            }
            // A Form item is gated by the view permission on that form's default report. A form
            // with no default report is therefore hidden.
            if (ItemType == xMenuItemType.Form)
            {
                if (permissions.Contains(RelatedId))
                    return new xReportService(context).Any(a => a.xFormId == RelatedId && a.IsDefault && a.xReportPermissions.Any(b => b.IsAllowViewPage && groupsId.Contains(b.xGroupId)));
                return false;
            }
          
                // Dashboard, Page and any other kind depend only on RelatedId being in
                // permissions.
                return permissions.Contains(RelatedId);
            
        }
    }

}
