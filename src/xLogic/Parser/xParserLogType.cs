/*
 * Defines two int-backed log detail levels for the parser: Full (0) and Less (1).
 */
using Newtonsoft.Json.Linq;
using velvoLix.Model.Basic;
using Newtonsoft.Json;
using System.DirectoryServices;
using System.Net.Http;
using System.Net.Http.Headers;
using xLogic.Parser;
using System.Security.Cryptography;

namespace xLogic.Parser
{
    public enum xParserLogType : int
    {
        Full, Less
    }
}
