/*
 * Defines the fixed home breadcrumbs shared by the whole process: a main home at /jupyter and four
 * subsystem homes under it, each built with Current set to false and no parameters. The static
 * constructor runs once before the class is first used and seeds a dictionary with these five
 * crumbs as keys, each mapped to null. All three fields are public, static and mutable, so every
 * caller sees and can change the same instances.
 */
using xBasic.BreadCrumb;

namespace xLogic.BreadCrumb
{
    internal static class BreadCrumbsHistory
    {

        public static Dictionary<BreadCrumbDataClass, BreadCrumbDataClass> breadCrumbsHistory;
        public static List<BreadCrumbDataClass> SubSystemsHome;
        public static BreadCrumbDataClass MainHome;

        static BreadCrumbsHistory()
        {

            SubSystemsHome = [
                new BreadCrumbDataClass()
                {
                    Key = "/jupyter/fnc",   
                    Display = "مدیریت مالی",
                    Current = false,
                    Parameters = []
                },
                new BreadCrumbDataClass()
                {
                    Key = "/jupyter/spl",
                    Display = "خط تولید نرم‌افزار",
                    Current = false,
                    Parameters = []
                },
                new BreadCrumbDataClass()
                {
                    Key = "/jupyter/wpl",
                    Display = "خط تولید وب‌سایت",
                    Current = false,
                    Parameters = []
                },
                new BreadCrumbDataClass()
                {
                    Key = "/jupyter/reportify",
                    Display = "گزارشات",
                    Current = false,
                    Parameters = []
                }
            ];

            MainHome = new BreadCrumbDataClass()
            {
                Key = "/jupyter",
                Display = "صفحه نخست",
                Current = false,
                Parameters = []
            };

            // MainHome has to be assigned before this point, because the initializer uses it as
            // the first key.
            breadCrumbsHistory = new Dictionary<BreadCrumbDataClass, BreadCrumbDataClass>()
            {
                {MainHome, null }
            };

            foreach (var item in SubSystemsHome)
            {
                breadCrumbsHistory.Add(item, null);
            }

        }


    }
}
