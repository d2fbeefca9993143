using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

namespace velvoLix.Migrations {
    public partial class AddLoginBackgroundInWebsite : Migration {
        /// <summary>
        /// EF Core creates migrations by reflection, so keep this parameterless.
        /// </summary>
        public AddLoginBackgroundInWebsite() {

        }
    }
}
