using Microsoft.IdentityModel.Tokens;

namespace velvoLix.Service.Module.Proccess
{
    /// <summary>
    /// Compares dotted versions numerically, segment by segment, so 1.10.0 ranks above 1.9.0. Null
    /// or empty ranks lowest.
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
            for (int i = 0; i < vx.Length; i++)
                if (Convert.ToInt32(vx[i]) < Convert.ToInt32(vy[i]))
                    return -1;
                else if (Convert.ToInt32(vx[i]) > Convert.ToInt32(vy[i]))
                    return 1;
            return 0;
        }
    }
}
