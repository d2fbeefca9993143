using velvoLix.Basic;
using velvoLix.Model.Module.Form;

namespace velvoLix.Service.Module.Form
{
    public class xFieldService : xModelManager<xField>
    {
        public xFieldService(xContext _context) : base(_context)
        {
        }
    }
}
