/*
 * Checks wallet balance arithmetic and the rules on wallet transactions. A person from Db.Person
 * already has a wallet. A deposit of 100 then a withdrawal of 30 leaves 70. Editing a
 * transaction's reference number must not change the balance again. Deleting a transaction is
 * refused.
 */
using velvoLix.Model.Finance;
using velvoLix.Service.Finance;

namespace tests;

public class WalletTests
{
    [Fact]
    public void DepositAndWithdrawalMoveTheBalanceOnceAndTransactionsStay()
    {
        using var context = Db.Create();
        var person = Db.Person(context, "0912");
        var wallet = new xWalletService(context).First(a => a.xPeopleId == person.Id);

        Assert.True(new xWalletService(context).Deposit(wallet.Id, 100).IsSucced);
        Assert.True(new xWalletService(context).Withdrawal(wallet.Id, 30).IsSucced);
        Assert.Equal(70, new xWalletService(context).GetById(wallet.Id).ActiveBalance);

        var transaction = new xWalletTransactionService(context).First(a => a.TransactionType == TransactionType.Deposit);
        transaction.ReferenceNumber = "r";
        Assert.True(new xWalletTransactionService(context).Update(transaction).IsSucced);
        Assert.Equal(70, new xWalletService(context).GetById(wallet.Id).ActiveBalance);

        Assert.False(new xWalletTransactionService(context).Delete(transaction).IsSucced);
    }
}
