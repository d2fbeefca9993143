using velvoLix.Basic;
using velvoLix.Model.Module.Flow;

namespace velvoLix.Service.Module.Flow
{
    public class xFormEntryService : xModelManager<xFormEntry>
    {
        public xFormEntryService(xContext _context) : base(_context)
        {
        }
    }
}
