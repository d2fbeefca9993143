/*
 * Checks xPeopleService's rules on people. Inserting someone gives them a personal cover and an
 * empty default wallet, and a second person who shares a mobile, email, username or national id is
 * refused. Deleting is refused while the person holds an organizational post or a login. Updating
 * is refused once the stored row was changed by SQL outside the service.
 */
using Microsoft.EntityFrameworkCore;
using velvoLix.Model.Cartable;
using velvoLix.Model.Common;
using velvoLix.Model.Infrastructure.Org;
using velvoLix.Model.Module.Basic;
using velvoLix.Service.Cartable;
using velvoLix.Service.Finance;
using velvoLix.Service.Infrastructure.Org;
using velvoLix.Service.Module.Basic;

namespace tests;

public class PeopleTests
{
    [Fact]
    public void InsertMakesPersonalCoverAndWalletAndRefusesDuplicates()
    {
        using var context = Db.Create();
        var person = new xPeople { FirstName = "a", LastName = "b", Mobile = "0912", Email = "a@b.c", Username = "ab", NationalId = "123" };
        Assert.True(new xPeopleService(context).Insert(person).IsSucced);

        Assert.True(new xCoverService(context).Any(a => a.xPeopleId == person.Id && a.Type == xCoverType.Personnal));
        Assert.True(new xWalletService(context).Any(a => a.xPeopleId == person.Id && a.IsDefault && a.ActiveBalance == 0));

        // Each twin repeats exactly one unique field of the first person: the mobile, then the
        // email, username and national id. Each has its own new mobile, so only that one field
        // clashes.
        foreach (var twin in new[]
        {
            new xPeople { FirstName = "c", LastName = "d", Mobile = "0912" },
            new xPeople { FirstName = "c", LastName = "d", Mobile = "0913", Email = "a@b.c" },
            new xPeople { FirstName = "c", LastName = "d", Mobile = "0914", Username = "ab" },
            new xPeople { FirstName = "c", LastName = "d", Mobile = "0915", NationalId = "123" },
        })
        {
            Assert.False(new xPeopleService(context).Insert(twin).IsSucced);
            // A refused insert leaves no row under the twin's id.
            Assert.Null(new xPeopleService(context).GetById(twin.Id));
        }
    }

    [Fact]
    public void DeleteIsRefusedWhileAPostOrALoginExists()
    {
        using var context = Db.Create();
        var org = Db.Add(context, new xOrg { Title = "org" });
        var unit = Db.Add(context, new xOrgUnit { xOrgId = org.Id, Title = "unit" });
        var post = Db.Add(context, new xOrgPost { xOrgUnitId = unit.Id });
        var withPost = Db.Person(context, "0912");
        // The post is held through an Organizational cover, and that is enough to block the
        // delete.
        Db.Add(context, new xCover { xPeopleId = withPost.Id, xOrgPostId = post.Id, Type = xCoverType.Organizational });
        var withLogin = Db.Person(context, "0913");
        Db.Login(context, withLogin, Db.Website(context));
        var free = Db.Person(context, "0914");
        // free has only a System variable; this does not block deleting the person, and the delete
        // flags the variable IsRemoved.
        Db.Add(context, new xVariable { xPeopleId = free.Id, Key = "k", Type = xVariableType.System });

        Assert.False(new xPeopleService(context).Delete(withPost).IsSucced);
        Assert.False(new xPeopleService(context).Delete(withLogin).IsSucced);
        Assert.True(new xPeopleService(context).Delete(free).IsSucced);
        // First() is valid here because this variable is the only one in the context.
        Assert.True(new xVariableService(context).First().IsRemoved);
    }

    [Fact]
    public void UpdateIsRefusedWhenTheStoredSecurityFieldsWereChangedOutsideTheProgram()
    {
        using var context = Db.Create();
        var person = Db.Person(context, "0912");
        person.FirstName = "b";
        // An update through the service succeeds while the stored row still matches what the
        // service expects.
        Assert.True(new xPeopleService(context).Update(person).IsSucced);

        // Raw SQL on tbl_ifstr_xPeople changes IsAdmin behind the service's back, so the next
        // Update must detect the altered security field and refuse.
        context.Database.ExecuteSqlRaw("UPDATE tbl_ifstr_xPeople SET IsAdmin = 1");
        person.FirstName = "c";
        Assert.False(new xPeopleService(context).Update(person).IsSucced);
    }
}
