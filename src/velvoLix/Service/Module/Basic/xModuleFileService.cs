/*
 * Data service for xModuleFile entities, built on xModelManager with xContext.
 */
using velvoLix.Basic;
using velvoLix.Model.Module.Basic;

namespace velvoLix.Service.Module.Basic
{
    public class xModuleFileService : xModelManager<xModuleFile>
    {
        public xModuleFileService(xContext _context) : base(_context)
        {
        }
    }
}
