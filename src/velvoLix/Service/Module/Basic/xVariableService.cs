using velvoLix.Basic;
using velvoLix.Model.Module.Basic;

namespace velvoLix.Service.Module.Basic
{
    public class xVariableService : xModelManager<xVariable>
    {
        public xVariableService(xContext _context) : base(_context)
        {
        }
    }
}
