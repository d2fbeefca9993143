/*
 * Inserts through xFaqService, xFaqItemService and xMenuItemService and checks that each new row
 * gets the next Order. FAQs and FAQ items store Order as text, while menu items store it as a
 * nullable int. ChangeTracker.Clear makes the final reads come from the database.
 */
using velvoLix.Model.Infrastructure.Faq;
using velvoLix.Model.Module.Menu;
using velvoLix.Service.Infrastructure.Faq;
using velvoLix.Service.Module.Menu;

namespace tests;

public class OrderingTests
{
    [Fact]
    public void FaqsFaqItemsAndMenuItemsGetTheNextOrder()
    {
        using var context = Db.Create();
        var faqs = new[] { new xFaq(), new xFaq() };
        foreach (var faq in faqs)
            Assert.True(new xFaqService(context).Insert(faq).IsSucced);
        foreach (var question in new[] { "a", "b" })
            Assert.True(new xFaqItemService(context).Insert(new xFaqItem { xFaqId = faqs[1].Id, Question = question, Answer = "" }).IsSucced);
        var menu = Db.Add(context, new xMenu { Title = "m", Icon = "i" });
        foreach (var title in new[] { "a", "b" })
            Assert.True(new xMenuItemService(context).Insert(new xMenuItem { xMenuId = menu.Id, Title = title }).IsSucced);

        context.ChangeTracker.Clear();
        // Ordered by CreatedOn, the two FAQs carry "1" and "2".
        Assert.Equal(new[] { "1", "2" }, new xFaqService(context).OrderBy(a => a.CreatedOn).ToList(a => a.Order));
        Assert.Equal(new[] { "1", "2" }, new xFaqItemService(context).OrderBy(a => a.Question).ToList(a => a.Order));
        // Menu items are numbered within their menu, starting at 1.
        Assert.Equal(new int?[] { 1, 2 }, new xMenuItemService(context).OrderBy(a => a.Title).ToList(a => a.Order));
    }
}
