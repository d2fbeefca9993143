using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Data.SqlClient;
using velvoLix.Basic;
using xBasic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    public partial class AddFTP : Migration
    {
        /// <summary>
        /// EF Core creates migrations through reflection, so keep this constructor public and
        /// parameterless.
        /// </summary>
        public AddFTP()
        {
        }
    }
}
