using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace velvoLix.Migrations
{
    internal partial class xContextModelSnapshot : ModelSnapshot
    {
    }
}
