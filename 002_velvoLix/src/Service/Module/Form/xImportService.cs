using velvoLix.Basic;
using velvoLix.Model.Module.Form;

namespace velvoLix.Service.Module.Form
{
    public class xImportService : xModelManager<xImport>
    {
        public xImportService(xContext _context) : base(_context)
        {
        }
    }
}
