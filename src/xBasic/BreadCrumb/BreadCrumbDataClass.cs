/*
 * Models one breadcrumb link, with its path and its list of query pairs.
 */
namespace xBasic.BreadCrumb
{
    public class BreadCrumbDataClass
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public string Display { get; set; }
        public bool Current { get; set; }
        public List<BreadCrumbDataClass> Parameters { get; set; }

        /// <summary>
        /// Key "/a" with pairs x=1 and y=2 gives "/a?x=1&amp;y=2"; with no pairs it gives just
        /// "/a".
        /// </summary>
        public string Url => Key + (Parameters.Count > 0 ? "?" + string.Join<string>('&',Parameters.Select(a=>a.Key+"="+a.Value)) : "");
    }
}
