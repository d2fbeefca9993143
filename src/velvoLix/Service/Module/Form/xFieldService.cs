using velvoLix.Basic;
using velvoLix.Model.Module.Form;

namespace velvoLix.Service.Module.Form
{
    public class xFieldService : xModelManager<xField>
    {
        public xFieldService(xContext _context) : base(_context)
        {
        }

        /// <summary>
        /// The form's fields that are not removed, in their display order.
        /// </summary>
        public Task<List<xField>> GetFieldsByFormId(Guid formId)
        {
            return Where(a => a.xFormId == formId && !a.IsRemoved).OrderBy(a => a.Order).ToListAsync();
        }
    }
}
