using velvoLix.Basic;
using velvoLix.Model.Module.Process;

namespace velvoLix.Service.Module.Proccess
{
    public class xNotationService : xModelManager<xNotation>
    {
        public xNotationService(xContext _context) : base(_context)
        {
        }
    }
}
