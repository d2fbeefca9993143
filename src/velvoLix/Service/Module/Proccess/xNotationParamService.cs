using velvoLix.Basic;
using velvoLix.Model.Module.Process;

namespace velvoLix.Service.Module.Proccess
{
    public class xNotationParamService : xModelManager<xNotationParam>
    {
        public xNotationParamService(xContext _context) : base(_context)
        {
        }
    }
}
