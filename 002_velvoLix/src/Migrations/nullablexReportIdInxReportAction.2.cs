using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20240514115141_nullablexReportIdInxReportAction")]
    public partial class nullablexReportIdInxReportAction : Migration
    {
    }
}
