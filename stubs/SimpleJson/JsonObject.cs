// Stand-in for SimpleJson's JsonObject: a JSON object as a string-keyed dictionary of values.
using System.Collections.Generic;

namespace SimpleJson
{
    public class JsonObject : Dictionary<string, object>
    {
    }
}
