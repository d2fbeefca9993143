/*
 * Static helpers that reshape string-keyed dictionaries, read an object's properties by name
 * through TypeDescriptor, and pull dotted ${...} placeholders out of text. The two
 * ConvertDictionary overloads roughly reverse each other: one drops the string from each pair, and
 * the other pairs every number with one shared string.
 */
using System.ComponentModel;

namespace xBasic.Collection
{
    public static class CollectionTool
    {
        public static Dictionary<string, int> ConvertDictionary(Dictionary<string, KeyValuePair<int, string>> input)
        {
            var result = new Dictionary<string, int>();

            foreach (var item in input)
            {
                result[item.Key] = item.Value.Key;
            }

            return result;
        }

        public static Dictionary<string, KeyValuePair<int,string>> ConvertDictionary(Dictionary<string, int> originalDict, string additionalString)
        {
            var result = new Dictionary<string, KeyValuePair<int, string>>();

            foreach (var item in originalDict)
            {
                result[item.Key] = new KeyValuePair<int, string>(item.Value, additionalString);
            }

            return result;
        }


        /// <summary>
        /// Builds a full name-to-value map of every property before it looks up key, so each call
        /// reads all properties. An unknown key gives null, and so does a property whose value is
        /// null.
        /// </summary>
        public static object? GetValueOf(dynamic? obj, string key)
        {
            var retVal = new Dictionary<string, object?>();

            foreach (PropertyDescriptor propDesc in TypeDescriptor.GetProperties(obj))
            {
                object? value = propDesc.GetValue(obj);
                retVal.Add(propDesc.Name, value);
            }

            return retVal.Keys.Contains(key) ? retVal[key] : null;
        }

        /// <summary>
        /// Does the same property scan as GetValueOf but returns the whole map.
        /// </summary>
        public static Dictionary<string, object?> GetAllValueOf(dynamic obj)
        {
            var retVal = new Dictionary<string, object?>();

            foreach (PropertyDescriptor propDesc in TypeDescriptor.GetProperties(obj))
            {
                object? value = propDesc.GetValue(obj);
                retVal.Add(propDesc.Name, value);
            }

            return retVal;
        }

        /// <summary>
        /// Each ${...} match yields one list of its dot-separated parts, so "Hi ${user.name} ${id}"
        /// gives [["user","name"],["id"]]. Text without placeholders gives an empty list.
        /// </summary>
        public static List<List<string>> ExtractColumns(this string input)
        {
            var result = new List<List<string>>();
            var matches = System.Text.RegularExpressions.Regex.Matches(input, @"\$\{([^\}]+)\}");


            foreach (System.Text.RegularExpressions.Match match in matches)
            {
                string[] parts = match.Groups[1].Value.Split('.');
                result.Add(new List<string>(parts));
            }

            return result;
        }
    }
}
