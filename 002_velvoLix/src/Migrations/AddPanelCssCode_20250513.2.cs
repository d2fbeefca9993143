#nullable disable

namespace velvoLix.Migrations
{
    using global::Microsoft.EntityFrameworkCore.Infrastructure;
    using global::Microsoft.EntityFrameworkCore.Migrations;
    /// <inheritdoc />
    [DbContext(typeof(Basic.xContext))]
    [Migration("20250513171051_AddPanelCssCode_20250513")]
    public partial class AddPanelCssCode_20250513 : Migration
    {
    }
}
