// Stand-in for PlayFab's Unity client SDK: its JSON object, a plain key/value map here.
using System.Collections.Generic;

namespace PlayFab.Json
{
    public class JsonObject : Dictionary<string, object>
    {
    }
}
