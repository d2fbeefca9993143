using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    [DbContext(typeof(xContext))]
    [Migration("20250115102153_UpdateFileAndFolderWebsite")]
    public partial class UpdateFileAndFolderWebsite : Migration
    {
    }
}
