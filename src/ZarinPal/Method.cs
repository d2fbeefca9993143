/*
 * Enumerates two request methods as int values: GET (0) and POST (1).
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZarinPal
{
    public enum Method : int
    {
        GET, POST
    }
}
