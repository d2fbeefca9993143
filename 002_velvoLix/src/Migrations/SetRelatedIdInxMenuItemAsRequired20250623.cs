using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;


#nullable disable

namespace velvoLix.Migrations {
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20250623150416_SetRelatedIdInxMenuItemAsRequired-20250623")]
    public partial class SetRelatedIdInxMenuItemAsRequired20250623 : Migration {
    }
}
