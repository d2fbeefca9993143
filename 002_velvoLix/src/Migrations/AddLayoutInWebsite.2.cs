using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20240803103313_AddLayoutInWebsite")]
    public partial class AddLayoutInWebsite : Migration
    {
        /// <summary>
        /// EF Core instantiates migrations by reflection, so keep this constructor public and
        /// parameterless.
        /// </summary>
        public AddLayoutInWebsite()
        {
            
        }
    }
}
