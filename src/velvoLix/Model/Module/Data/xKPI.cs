/*
 * Declares an empty class with no members, base type or table mapping.
 */
namespace velvoLix.Model.Module.Data
{
    public class xKPI
    {
    }
}
