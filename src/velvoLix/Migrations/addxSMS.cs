/*
 * Creates tbl_cmn_SMS, one row per text message, and drops it on rollback. Each row holds the
 * recipient, text, sender and template. It also holds the scheduling columns (TimeToSend,
 * SentDate, NumberOfTry), the status and delivery columns (IsSend, Status, Delivered, MessageId,
 * DeliveryState) and a Cost. The usual audit and soft-delete columns come last.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using xBasic;

namespace velvoLix.Migrations {
    [DbContext(typeof(velvoLix.Basic.xContext))]
    [Migration("20240604054606_addxSMS")]
    public partial class addxSMS : Migration {
        /// <summary>
        /// EF Core creates migration instances through this public parameterless constructor.
        /// </summary>
        public addxSMS() {
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Most columns are NOT NULL with no default, including SentDate, MessageId and
            // StatusDescription, so every insert must supply them, even for a message not yet
            // sent. Only Template, DeliveryState and DeliveryStateDescription may be null.
            // LookupType, Type and Status are stored as int, and Cost as a whole number.
            migrationBuilder.CreateTable(
                name: "tbl_cmn_SMS",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    To = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Text = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    LookupType = table.Column<int>(type: "int", nullable: false),
                    Sender = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Type = table.Column<int>(type: "int", nullable: false),
                    Template = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsSend = table.Column<bool>(type: "bit", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
                    StatusDescription = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    SentDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    TimeToSend = table.Column<DateTime>(type: "datetime2", nullable: false),
                    NumberOfTry = table.Column<int>(type: "int", nullable: false),
                    Delivered = table.Column<bool>(type: "bit", nullable: false),
                    MessageId = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    DeliveryState = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DeliveryStateDescription = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Cost = table.Column<int>(type: "int", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // The Guid Id is the only key, and no other index is created on the table.
                    table.PrimaryKey("PK_tbl_cmn_SMS", x => x.Id);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table discards every stored message along with its delivery record.
            migrationBuilder.DropTable(
                name: "tbl_cmn_SMS");
        }
    }
}
