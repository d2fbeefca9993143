using velvoLix.Basic;
using velvoLix.Model.Module.Flow;

namespace velvoLix.Service.Module.Flow
{
    public class xFlowService : xModelManager<xFlow>
    {
        public xFlowService(xContext _context) : base(_context)
        {
        }
    }
}
