/*
 * Helpers for menus: a small key/value builder, an HTML badge for a menu's show type, and a tree
 * builder. The tree builder groups a menu's items into folders by the slash-separated path in each
 * item's SubTitle. BuildMenuTree feeds each item to AddMenuItem, which recurses one path segment
 * per call and creates a folder node the first time a segment needs one.
 */
using velvoLix.Model.Module.Menu;

namespace velvoLix.Service.Module.Menu
{
    public static class xMenuTool
    {

        /// <summary>
        /// Id goes in under "id" only when it is non-null, while "intro" is always added and holds
        /// null when Description is null.
        /// </summary>
        public static Dictionary<string, string> GetToreOf(string? Id, string? Description)
        {
            Dictionary<string, string> keyValuePairs = new();
            if (Id != null) keyValuePairs.Add("id", Id);
            keyValuePairs.Add("intro", Description);
            return keyValuePairs;
        }

        public static string GetHtmlOfType(this xMenu menu)
        {
            // Any show type not listed gets the neutral badge.
            return menu.showType switch
            {
                xMenuShowType.Menu => "<span class=\"badge rounded-pill bg-label-primary\">منو بغل</span>",
                xMenuShowType.MegaMenu => "<span class=\"badge rounded-pill bg-label-success\">مگامنو</span>",
                xMenuShowType.ProfileMenu => "<span class=\"badge rounded-pill bg-label-danger\">پروفایل</span>",
                xMenuShowType.HomePage => "<span class=\"badge rounded-pill bg-label-warning\">صفحه نخست</span>",
                xMenuShowType.LoginMenu => "<span class=\"badge rounded-pill bg-label-info\">منو صفحه لاگین</span>",
                _ => "<span class=\"badge rounded-pill bg-label-dark\">نامشخص</span>"
            };
        }

        /// <summary>
        /// Items are placed in the order menu.xMenuItems yields them, so a folder sits where the
        /// first item that needs it lands; menu.xMenuItems must be non-null for the loop to run.
        /// </summary>
        public static List<xMenuItem> BuildMenuTree(this xMenu menu)
        {
            var result = new List<xMenuItem>();
            foreach (var menuItem in menu.xMenuItems)
            {
                // A null SubTitle gives no folders and puts the item at the root, while
                // "Reports/Sales" puts it under a Reports folder and then a Sales folder.
                var pathFolders = menuItem.SubTitle?.Split('/') ?? new string[] { };
                AddMenuItem(result, pathFolders, menuItem, 0);
            }
            return result;
        }

        public static void AddMenuItem(List<xMenuItem> menuItems, string[] folders, xMenuItem currentItem, int index)
        {
            if (index >= folders.Length)
            {
                // Once all segments are used, a copy of the item is added, not the item itself.
                // The copy carries only Title, Name, Url, Icon, SubTitle and a fresh empty
                // SubItems.
                menuItems.Add(new xMenuItem
                {
                    Title = currentItem.Title,
                    Name = currentItem.Name,
                    Url = currentItem.Url,
                    Icon = currentItem.Icon,
                    SubTitle = currentItem.SubTitle,
                    SubItems = new List<xMenuItem>()
                });
                return;
            }
            var folderName = folders[index].Trim();
            // Process empty folder (base menu)
            if (string.IsNullOrEmpty(folderName))
            {
                // Blank or whitespace-only segments, as from a leading slash or "A//B", are
                // skipped without adding a level.
                AddMenuItem(menuItems, folders, currentItem, index + 1);
                return;
            }

            // Find existing folder or create new one
            var existingFolder = menuItems.FirstOrDefault(mi => mi.Title == folderName);
            // Any node at this level with the same Title is reused, a copied leaf included.
            // Because segments are trimmed, "A / B" and "A/B" share folders.
            if (existingFolder == null)
            {
                // A new folder node has only a Title and an empty SubItems list, with no Url.
                existingFolder = new xMenuItem
                {
                    Title = folderName,
                    SubItems = new List<xMenuItem>()
                };
                menuItems.Add(existingFolder);
            }

            // Continue with next level
            AddMenuItem(existingFolder.SubItems, folders, currentItem, index + 1);
        }
    }
}
