using velvoLix.Basic;
using velvoLix.Model.Module.Form;

namespace velvoLix.Service.Module.Form
{
    public class xListItemService : xModelManager<xListItem>
    {
        public xListItemService(xContext _context) : base(_context)
        {
        }
    }
}
