/*
 * Extension that turns a menu item's ItemType into an HTML badge for display, each type with its
 * own colour class and Persian label.
 */
using velvoLix.Model.Module.Menu;

namespace velvoLix.Service.Module.Menu
{
    public static class xMenuItemTool
    {
        public static string GetHtmlOfType(this xMenuItem item)
        {
            // Any value not listed falls to the last, neutral badge; System and Other share a
            // colour class and differ only in label.
            return item.ItemType switch
            {
                xMenuItemType.Form => "<span class=\"badge rounded-pill bg-label-primary\">فرم</span>",
                xMenuItemType.Report => "<span class=\"badge rounded-pill bg-label-success\">گزارش</span>",
                xMenuItemType.Process => "<span class=\"badge rounded-pill bg-label-danger\">فرایند</span>",
                xMenuItemType.Dashboard => "<span class=\"badge rounded-pill bg-label-warning\">داشبورد</span>",
                xMenuItemType.Page => "<span class=\"badge rounded-pill bg-label-dark\">صفحه</span>",
                xMenuItemType.System => "<span class=\"badge rounded-pill bg-label-info\">سیستمی</span>",
                xMenuItemType.Other => "<span class=\"badge rounded-pill bg-label-info\">غیره</span>",
                _ => "<span class=\"badge rounded-pill bg-label-dark\">نامشخص</span>"
            };
        }
    }
}
