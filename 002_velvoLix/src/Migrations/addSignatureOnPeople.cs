using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace velvoLix.Migrations
{
    public partial class addSignatureOnPeople : Migration
    {
        /// <summary>
        /// EF Core instantiates migrations through a public parameterless constructor.
        /// </summary>
        public addSignatureOnPeople()
        {
        }
    }
}
