/*
 * Data-access service for xProcessPermission records with base xModelManager behaviour;
 * xProcessService uses it to remove a process's permissions.
 */
using velvoLix.Basic;
using velvoLix.Model.Module.Process;

namespace velvoLix.Service.Module.Proccess
{
    public class xProcessPermissionService:xModelManager<xProcessPermission>
    {
        public xProcessPermissionService(xContext _context) : base(_context)
        {
        }
    }
}
