using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    public partial class addReportColumnDisplayTitle : Migration
    {
    }
}
