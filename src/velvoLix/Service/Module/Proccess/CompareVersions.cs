using Microsoft.IdentityModel.Tokens;

namespace velvoLix.Service.Module.Proccess
{
    /// <summary>
    /// Compares dotted versions numerically, segment by segment, so 1.10.0 ranks above 1.9.0. Null
    /// or empty ranks lowest. A missing segment counts as 0, so 1.2 ranks as 1.2.0.
    /// </summary>
    internal class CompareVersions : IComparer<string>
    {
        public int Compare(string? x, string? y)
        {
            if (x.IsNullOrEmpty())
                return -1;
            if (y.IsNullOrEmpty())
                return 1;
            var vx = x.Split(".");
            var vy = y.Split(".");
            for (int i = 0; i < Math.Max(vx.Length, vy.Length); i++)
                if (Convert.ToInt32(vx.ElementAtOrDefault(i)) < Convert.ToInt32(vy.ElementAtOrDefault(i)))
                    return -1;
                else if (Convert.ToInt32(vx.ElementAtOrDefault(i)) > Convert.ToInt32(vy.ElementAtOrDefault(i)))
                    return 1;
            return 0;
        }
    }
}
