using velvoLix.Basic;
using velvoLix.Model.Module.Flow;

namespace velvoLix.Service.Module.Flow
{
    public class xFlowStepService : xModelManager<xFlowStep>
    {
        public xFlowStepService(xContext _context) : base(_context)
        {
        }
    }
}
