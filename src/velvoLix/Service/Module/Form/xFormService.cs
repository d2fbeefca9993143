using velvoLix.Basic;
using velvoLix.Model.Module.Form;

namespace velvoLix.Service.Module.Form
{
    public class xFormService : xModelManager<xForm>
    {
        public xFormService(xContext _context) : base(_context)
        {
        }
    }
}
