/*
 * Creates the finance schema in one step: accounts, per-person wallets, invoices, gateways under
 * accounts, product groups, invoice items, invoice-to-gateway links and wallet transactions. Up
 * creates the tables in an order where each principal table exists before any foreign key points
 * at it, then adds one non-unique index per foreign-key column. Down drops the tables in reverse
 * dependency order. The tables tbl_ifstr_xOrg, tbl_ifstr_xPeople, tbl_crtbl_xCover and
 * tbl_mdl_xFlowStep are referenced but not created here, so they must already exist when Up runs.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using velvoLix.Basic;

#nullable disable

namespace velvoLix.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(xContext))]
    [Migration("20241001000000_AddFinanceBaseModel")]
    public partial class AddFinanceBaseModel : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both owner columns are nullable, so an account may point at a tbl_ifstr_xPeople row,
            // a tbl_ifstr_xOrg row, both, or neither; the schema does not require exactly one. The
            // number columns are optional free text, and ExpireYear and ExpireMonth are plain
            // nullable ints with no range check, so the database accepts a month of 13.
            migrationBuilder.CreateTable(
                name: "tbl_fince_xAccount",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xPeopleId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xOrgId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsVerified = table.Column<bool>(type: "bit", nullable: false),
                    AccountNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CartNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ShabaNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ExpireYear = table.Column<int>(type: "int", nullable: true),
                    ExpireMonth = table.Column<int>(type: "int", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // Every table here is keyed by a Guid in a uniqueidentifier column with no
                    // database default, so the Id must arrive with each insert.
                    table.PrimaryKey("PK_tbl_fince_xAccount", x => x.Id);
                    // No onDelete is given, so the builder's default NoAction applies: a
                    // tbl_ifstr_xOrg row cannot be deleted while any account still references it.
                    table.ForeignKey(
                        name: "FK_tbl_fince_xAccount_tbl_ifstr_xOrg_xOrgId",
                        column: x => x.xOrgId,
                        principalTable: "tbl_ifstr_xOrg",
                        principalColumn: "Id");
                    // The same NoAction rule holds for people: a tbl_ifstr_xPeople row cannot be
                    // deleted while an account points at it. This differs from wallets below,
                    // which cascade.
                    table.ForeignKey(
                        name: "FK_tbl_fince_xAccount_tbl_ifstr_xPeople_xPeopleId",
                        column: x => x.xPeopleId,
                        principalTable: "tbl_ifstr_xPeople",
                        principalColumn: "Id");
                });

            // Here xPeopleId is required, so every wallet belongs to exactly one person row.
            // ActiveBalance and BlockedBalance are independent float columns; no constraint ties
            // them together or bounds them. IsDefault is a plain bit with no constraint across a
            // person's wallets.
            migrationBuilder.CreateTable(
                name: "tbl_fince_xWallet",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xPeopleId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ActiveBalance = table.Column<double>(type: "float", nullable: false),
                    BlockedBalance = table.Column<double>(type: "float", nullable: false),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsDefault = table.Column<bool>(type: "bit", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_fince_xWallet", x => x.Id);
                    // Deleting a tbl_ifstr_xPeople row deletes that person's wallets, and through
                    // the cascade on xWalletTransaction.xWalletId also their transactions. The
                    // delete is still refused while a NoAction key references the same person, for
                    // example an account or a transaction in someone else's wallet.
                    table.ForeignKey(
                        name: "FK_tbl_fince_xWallet_tbl_ifstr_xPeople_xPeopleId",
                        column: x => x.xPeopleId,
                        principalTable: "tbl_ifstr_xPeople",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The customer and seller details are separate text columns on the invoice, next to
            // the optional CustomerCoverId link, so they keep their values when the linked
            // tbl_crtbl_xCover row changes. ExtensionTime maps TimeSpan to SQL Server time, which
            // only holds 00:00:00 through 23:59:59.9999999, so a span of 26 hours or a negative
            // span cannot be saved. SerialNumber is required but gets no unique index, and State
            // is stored as a plain int.
            migrationBuilder.CreateTable(
                name: "tbl_fince_xInvoice",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xFlowStepId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    CustomerCoverId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    SerialNumber = table.Column<int>(type: "int", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DeadlineDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ExtensionTime = table.Column<TimeSpan>(type: "time", nullable: false),
                    State = table.Column<int>(type: "int", nullable: false),
                    CustomerName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CustomerProvince = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CustomerCity = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CustomerAddress = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CustomerPostalCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CustomerEconomicalNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CustomerRegistrationNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CustomerPhoneNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SellerName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SellerProvince = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SellerCity = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SellerAddress = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SellerPostalCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SellerEconomicalNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SellerRegistrationNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SellerPhoneNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_fince_xInvoice", x => x.Id);
                    // Both invoice links are optional and NoAction: an invoice may have neither,
                    // and a cover row cannot be deleted while an invoice references it.
                    table.ForeignKey(
                        name: "FK_tbl_fince_xInvoice_tbl_crtbl_xCover_CustomerCoverId",
                        column: x => x.CustomerCoverId,
                        principalTable: "tbl_crtbl_xCover",
                        principalColumn: "Id");
                    // The same holds for tbl_mdl_xFlowStep rows referenced by invoices.
                    table.ForeignKey(
                        name: "FK_tbl_fince_xInvoice_tbl_mdl_xFlowStep_xFlowStepId",
                        column: x => x.xFlowStepId,
                        principalTable: "tbl_mdl_xFlowStep",
                        principalColumn: "Id");
                });

            // xAccountId is required, so each gateway hangs under one account, which is why
            // tbl_fince_xAccount is created first. Type is still nullable here;
            // AddLoginBackgroundInWebsite later makes it required with a default of 0.
            migrationBuilder.CreateTable(
                name: "tbl_fince_xGateway",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xAccountId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Type = table.Column<int>(type: "int", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsEnable = table.Column<bool>(type: "bit", nullable: false),
                    MerchantKey = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CanUseForDepositWallet = table.Column<bool>(type: "bit", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_fince_xGateway", x => x.Id);
                    // Deleting an account removes its gateways, and their
                    // tbl_fince_xInvoiceGateway rows cascade with them. The account delete is
                    // still refused while a wallet transaction references the account or one of
                    // those gateways, because those keys are NoAction.
                    table.ForeignKey(
                        name: "FK_tbl_fince_xGateway_tbl_fince_xAccount_xAccountId",
                        column: x => x.xAccountId,
                        principalTable: "tbl_fince_xAccount",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The product group table has no foreign keys, so its only ordering need is to exist
            // before tbl_fince_xInvoiceItem. TaxRate and Price are required floats; Code is
            // optional and not unique.
            migrationBuilder.CreateTable(
                name: "tbl_fince_xProductGroup",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Code = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Title = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TaxRate = table.Column<double>(type: "float", nullable: false),
                    Price = table.Column<double>(type: "float", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_fince_xProductGroup", x => x.Id);
                });

            // This table's name has no tbl_fince_ prefix, and its key, constraint and index names
            // follow that name, so later migrations must call it xWalletTransaction, as
            // AddLoginBackgroundInWebsite does. It is created after xWallet, xAccount, xGateway
            // and xInvoice because it references all four, plus tbl_ifstr_xPeople. Only xWalletId
            // is required. DepositID is required text here and is later renamed to StateTitle.
            migrationBuilder.CreateTable(
                name: "xWalletTransaction",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xWalletId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xAccountId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xPeopleId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xGatewayId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    xInvoiceId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    TransactionType = table.Column<int>(type: "int", nullable: false),
                    State = table.Column<int>(type: "int", nullable: false),
                    DepositID = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Amount = table.Column<double>(type: "float", nullable: false),
                    BankReferenceNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ReferenceNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BankCard = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Date = table.Column<DateTime>(type: "datetime2", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_xWalletTransaction", x => x.Id);
                    table.ForeignKey(
                        name: "FK_xWalletTransaction_tbl_fince_xAccount_xAccountId",
                        column: x => x.xAccountId,
                        principalTable: "tbl_fince_xAccount",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_xWalletTransaction_tbl_fince_xGateway_xGatewayId",
                        column: x => x.xGatewayId,
                        principalTable: "tbl_fince_xGateway",
                        principalColumn: "Id");
                    // The invoice link is NoAction, so an invoice cannot be deleted while a
                    // transaction references it, even though the invoice's items and gateway links
                    // cascade.
                    table.ForeignKey(
                        name: "FK_xWalletTransaction_tbl_fince_xInvoice_xInvoiceId",
                        column: x => x.xInvoiceId,
                        principalTable: "tbl_fince_xInvoice",
                        principalColumn: "Id");
                    // Only the wallet link cascades, so deleting a wallet takes its transactions
                    // with it. The other four links are NoAction. With tbl_ifstr_xPeople already
                    // cascading here through xWallet, and tbl_fince_xAccount through xGateway, a
                    // second cascading key from either would give SQL Server multiple cascade
                    // paths, and it would refuse to create the table.
                    table.ForeignKey(
                        name: "FK_xWalletTransaction_tbl_fince_xWallet_xWalletId",
                        column: x => x.xWalletId,
                        principalTable: "tbl_fince_xWallet",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_xWalletTransaction_tbl_ifstr_xPeople_xPeopleId",
                        column: x => x.xPeopleId,
                        principalTable: "tbl_ifstr_xPeople",
                        principalColumn: "Id");
                });

            // Row is a required int with no uniqueness per invoice. Quantity, UnitPrice, and the
            // tax and discount rates and amounts are all required floats; the database stores
            // TaxAmount and DiscountAmount as given and does not derive them from the rates.
            // ProductCode and ProductTitle are required text columns on the item itself, separate
            // from the xProductId link.
            migrationBuilder.CreateTable(
                name: "tbl_fince_xInvoiceItem",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Row = table.Column<int>(type: "int", nullable: false),
                    xInvoiceId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xProductId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ProductCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ProductTitle = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Quantity = table.Column<double>(type: "float", nullable: false),
                    UnitPrice = table.Column<double>(type: "float", nullable: false),
                    TaxRate = table.Column<double>(type: "float", nullable: false),
                    TaxAmount = table.Column<double>(type: "float", nullable: false),
                    DiscountRate = table.Column<double>(type: "float", nullable: false),
                    DiscountAmount = table.Column<double>(type: "float", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_fince_xInvoiceItem", x => x.Id);
                    table.ForeignKey(
                        name: "FK_tbl_fince_xInvoiceItem_tbl_fince_xInvoice_xInvoiceId",
                        column: x => x.xInvoiceId,
                        principalTable: "tbl_fince_xInvoice",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // This key also cascades, and xProductId points at tbl_fince_xProductGroup.
                    // Deleting a product group therefore deletes every invoice item that
                    // references it, across all invoices, and deleting an invoice deletes its own
                    // items.
                    table.ForeignKey(
                        name: "FK_tbl_fince_xInvoiceItem_tbl_fince_xProductGroup_xProductId",
                        column: x => x.xProductId,
                        principalTable: "tbl_fince_xProductGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each row links one invoice to one gateway. There is no unique index on the pair, so
            // the same pair can be linked twice. Both keys cascade, so the link row disappears
            // when either side is deleted.
            migrationBuilder.CreateTable(
                name: "tbl_fince_xInvoiceGateway",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xInvoiceId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    xGatewayId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsRemoved = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_tbl_fince_xInvoiceGateway", x => x.Id);
                    table.ForeignKey(
                        name: "FK_tbl_fince_xInvoiceGateway_tbl_fince_xGateway_xGatewayId",
                        column: x => x.xGatewayId,
                        principalTable: "tbl_fince_xGateway",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_tbl_fince_xInvoiceGateway_tbl_fince_xInvoice_xInvoiceId",
                        column: x => x.xInvoiceId,
                        principalTable: "tbl_fince_xInvoice",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each foreign-key column gets a non-unique index. The index lets SQL Server find the
            // referencing rows quickly when a principal row is deleted and the key must be checked
            // or cascaded. Placing the indexes after all tables only requires that the tables
            // exist.
            migrationBuilder.CreateIndex(
                name: "IX_tbl_fince_xAccount_xOrgId",
                table: "tbl_fince_xAccount",
                column: "xOrgId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_fince_xAccount_xPeopleId",
                table: "tbl_fince_xAccount",
                column: "xPeopleId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_fince_xGateway_xAccountId",
                table: "tbl_fince_xGateway",
                column: "xAccountId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_fince_xInvoice_CustomerCoverId",
                table: "tbl_fince_xInvoice",
                column: "CustomerCoverId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_fince_xInvoice_xFlowStepId",
                table: "tbl_fince_xInvoice",
                column: "xFlowStepId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_fince_xInvoiceGateway_xGatewayId",
                table: "tbl_fince_xInvoiceGateway",
                column: "xGatewayId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_fince_xInvoiceGateway_xInvoiceId",
                table: "tbl_fince_xInvoiceGateway",
                column: "xInvoiceId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_fince_xInvoiceItem_xInvoiceId",
                table: "tbl_fince_xInvoiceItem",
                column: "xInvoiceId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_fince_xInvoiceItem_xProductId",
                table: "tbl_fince_xInvoiceItem",
                column: "xProductId");

            migrationBuilder.CreateIndex(
                name: "IX_tbl_fince_xWallet_xPeopleId",
                table: "tbl_fince_xWallet",
                column: "xPeopleId");

            // Five indexes follow, one for each foreign key of xWalletTransaction, including the
            // optional ones.
            migrationBuilder.CreateIndex(
                name: "IX_xWalletTransaction_xAccountId",
                table: "xWalletTransaction",
                column: "xAccountId");

            migrationBuilder.CreateIndex(
                name: "IX_xWalletTransaction_xGatewayId",
                table: "xWalletTransaction",
                column: "xGatewayId");

            migrationBuilder.CreateIndex(
                name: "IX_xWalletTransaction_xInvoiceId",
                table: "xWalletTransaction",
                column: "xInvoiceId");

            migrationBuilder.CreateIndex(
                name: "IX_xWalletTransaction_xPeopleId",
                table: "xWalletTransaction",
                column: "xPeopleId");

            migrationBuilder.CreateIndex(
                name: "IX_xWalletTransaction_xWalletId",
                table: "xWalletTransaction",
                column: "xWalletId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Keep this order: SQL Server refuses to drop a table while another table's foreign
            // key still references it, so each referencing table must be dropped first.
            migrationBuilder.DropTable(
                name: "tbl_fince_xInvoiceGateway");

            // Items reference both tbl_fince_xInvoice and tbl_fince_xProductGroup, so they go
            // before either of those.
            migrationBuilder.DropTable(
                name: "tbl_fince_xInvoiceItem");

            // Transactions reference the wallet, account, gateway and invoice tables, so they must
            // be gone before any of those four is dropped.
            migrationBuilder.DropTable(
                name: "xWalletTransaction");

            // The product group table is free to drop once the items are gone.
            migrationBuilder.DropTable(
                name: "tbl_fince_xProductGroup");

            // Gateways can only go after both tbl_fince_xInvoiceGateway and xWalletTransaction,
            // which reference them.
            migrationBuilder.DropTable(
                name: "tbl_fince_xGateway");

            // Invoices follow all three tables that referenced them.
            migrationBuilder.DropTable(
                name: "tbl_fince_xInvoice");

            // Wallets go once their transactions are dropped.
            migrationBuilder.DropTable(
                name: "tbl_fince_xWallet");

            // Accounts are dropped last, after the gateways and transactions that referenced them.
            // The people, org, cover and flow-step tables are left in place, while all finance
            // rows are discarded.
            migrationBuilder.DropTable(
                name: "tbl_fince_xAccount");
        }
    }
}
