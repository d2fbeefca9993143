/*
 * Tests xOrgService rules. A second master org or a repeated Code is refused and leaves no row
 * behind. Deleting an org is refused while a User-type xVariable belongs to it; otherwise the
 * delete succeeds and marks its units as removed.
 */
using velvoLix.Model.Infrastructure.Org;
using velvoLix.Model.Module.Basic;
using velvoLix.Service.Infrastructure.Org;

namespace tests;

public class OrgTests
{
    [Fact]
    public void OnlyOneMasterOrgAndUniqueCodeAndTheRefusedRowIsRolledBack()
    {
        using var context = Db.Create();
        Assert.True(new xOrgService(context).Insert(new xOrg { Title = "a", Code = "1", IsMaster = true }).IsSucced);

        var secondMaster = new xOrg { Title = "b", Code = "2", IsMaster = true };
        var sameCode = new xOrg { Title = "c", Code = "1" };
        // A master already exists, so this insert is refused.
        Assert.False(new xOrgService(context).Insert(secondMaster).IsSucced);
        // Code "1" is already taken.
        Assert.False(new xOrgService(context).Insert(sameCode).IsSucced);
        // Count stays at 1, so neither refused row was left saved.
        Assert.Equal(1, new xOrgService(context).Count());
    }

    [Fact]
    public void DeleteIsRefusedWhileAUserVariableExistsAndOtherwiseRemovesTheUnits()
    {
        using var context = Db.Create();
        var org = Db.Add(context, new xOrg { Title = "a" });
        Db.Add(context, new xOrgUnit { xOrgId = org.Id, Title = "unit" });
        var variable = Db.Add(context, new xVariable { xOrgId = org.Id, Key = "k", Type = xVariableType.User });

        Assert.False(new xOrgService(context).Delete(org).IsSucced);
        // Turning the variable into a System one is enough to allow the delete.
        variable.Type = xVariableType.System;
        context.SaveChanges();
        Assert.True(new xOrgService(context).Delete(org).IsSucced);
        // Units are soft-deleted: the row remains, with IsRemoved set.
        Assert.True(new xOrgUnitService(context).First().IsRemoved);
    }
}
