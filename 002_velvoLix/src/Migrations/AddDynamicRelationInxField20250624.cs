using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using velvoLix.Basic;
#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20250624175523_AddDynamicRelationInxField-20250624")]
    public partial class AddDynamicRelationInxField20250624 : Migration
    {
    }
}
