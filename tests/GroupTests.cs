/*
 * Membership changes end the logins of the people they cover. Adding a membership marks the
 * member's login with a Security logout. Moving it to another person expires the logins of both
 * the old and the new member. Deleting a group fails and leaves it not removed.
 */
using velvoLix.Model.Infrastructure.Group;
using velvoLix.Model.Security;
using velvoLix.Service.Infrastructure.Group;
using velvoLix.Service.Security;

namespace tests;

public class GroupTests
{
    [Fact]
    public void MembershipChangesEndTheSessionsOfThePeopleTheyCoverAndGroupsAreNotDeleted()
    {
        using var context = Db.Create();
        var website = Db.Website(context);
        var first = Db.Person(context, "0912");
        var second = Db.Person(context, "0913");
        var firstLogin = Db.Login(context, first, website);
        var group = new xGroup { Title = "g", IsEnable = true };
        Assert.True(new xGroupService(context).Insert(group).IsSucced);

        var membership = new xInGroup { xGroupId = group.Id, xId = first.Id, Type = xInGroupType.xPeople, IsEnable = true };
        Assert.True(new xInGroupService(context).Insert(membership).IsSucced);
        Assert.Equal(xLogoutType.Security, new xLoginService(context).GetById(firstLogin.Id).LogoutType);

        // New logins are needed because the first one was already ended by the insert.
        firstLogin = Db.Login(context, first, website);
        var secondLogin = Db.Login(context, second, website);
        membership = new xInGroupService(context).GetById(membership.Id);
        membership.xId = second.Id;
        Assert.True(new xInGroupService(context).Update(membership).IsSucced);
        Assert.True(new xLoginService(context).GetById(firstLogin.Id).ExpireDate <= DateTime.UtcNow);
        Assert.True(new xLoginService(context).GetById(secondLogin.Id).ExpireDate <= DateTime.UtcNow);

        Assert.False(new xGroupService(context).Delete(group).IsSucced);
        // Clearing the tracker makes GetById read the stored row, not an entity that Delete may
        // have changed in memory.
        context.ChangeTracker.Clear();
        Assert.False(new xGroupService(context).GetById(group.Id).IsRemoved);
    }
}
