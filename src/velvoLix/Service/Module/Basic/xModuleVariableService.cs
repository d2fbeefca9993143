/*
 * Data service for xModuleVariable entities, built on xModelManager with the shared xContext.
 */
using velvoLix.Basic;
using velvoLix.Model.Module.Basic;

namespace velvoLix.Service.Module.Basic
{
    public class xModuleVariableService : xModelManager<xModuleVariable>
    {
        public xModuleVariableService(xContext _context) : base(_context)
        {
        }
    }
}
