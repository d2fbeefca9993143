/*
 * Converts objects to and from JSON text with Newtonsoft.Json, turning null input into an empty
 * string and blank text back into null.
 */
using Newtonsoft.Json;

namespace xBasic.BreadCrumb
{
    public class JsonStringHelper
    {
        public static string GetString(object payload)
        {
            if (payload == null)
            {
                return string.Empty;
            }

            return JsonConvert.SerializeObject(payload);
        }

        public static object GetObject(string jsonString, Type objectType)
        {
            // Text that is only whitespace also returns null instead of causing a parse error.
            if (string.IsNullOrWhiteSpace(jsonString))
            {
                return null;
            }

            return JsonConvert.DeserializeObject(jsonString, objectType);
        }
    }
}
