using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using xBasic;

namespace velvoLix.Migrations {
    [DbContext(typeof(velvoLix.Basic.xContext))]
    [Migration("20240604054606_addxSMS")]
    public partial class addxSMS : Migration {
        /// <summary>
        /// EF Core creates migration instances through this public parameterless constructor.
        /// </summary>
        public addxSMS() {
        }
    }
}
