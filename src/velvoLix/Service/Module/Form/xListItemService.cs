using velvoLix.Basic;
using velvoLix.Model.Module.Form;

namespace velvoLix.Service.Module.Form
{
    public class xListItemService : xModelManager<xListItem>
    {
        public xListItemService(xContext _context) : base(_context)
        {
        }

        /// <summary>
        /// The Id of the item of the list with this title, or null when there is none.
        /// </summary>
        public Guid? Get_Id_By_ListId_And_Title(Guid listId, string title)
        {
            return FirstOrDefault(a => a.xListId == listId && a.Title == title)?.Id;
        }
    }
}
