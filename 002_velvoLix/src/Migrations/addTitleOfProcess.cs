using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20240815055716_addTitleOfProcess")]
    public partial class addTitleOfProcess : Migration
    {

    }
}
