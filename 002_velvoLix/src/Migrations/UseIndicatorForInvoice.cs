using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20241210081041_UseIndicatorForInvoice")]
    public partial class UseIndicatorForInvoice : Migration
    {
        /// <summary>
        /// EF Core creates migrations through a public parameterless constructor, so keep this one.
        /// </summary>
        public UseIndicatorForInvoice()
        {
        }
    }
}
