using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    public partial class RemovePrivateParaphxFlowStep20260407 : Migration
    {
    }
}
