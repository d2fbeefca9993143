using xBasic;
using xBasic.Attributes;
using xBasic.Column;
using velvoLix.Basic;
using velvoLix.Model.Base;
using velvoLix.Model.Core.CrossSection;
using velvoLix.Model.Core.File;
using velvoLix.Model.Core.Message.Notification;
using velvoLix.Model.Core.Organization;
using velvoLix.Model.Module.Menu;

namespace velvoLix.Service.Module.Menu
{
    /// <summary>
    /// All behavior comes from xModelManager; no hooks are overridden here.
    /// </summary>
    public class xMenuInWebsiteService : xModelManager<xMenuInWebsite>
    {
        public xMenuInWebsiteService(xContext _context) : base(_context)
        {
        }

    }
}
