// Stand-in for the MiniJSON class that ships with ShareSDK: jsonEncode turns an object (Hashtable,
// list, string, number...) into JSON text, handing the work on to LitJson.
using LitJson;

public class MiniJSON
{
    public static string jsonEncode(object json)
    {
        return JsonMapper.ToJson(json);
    }
}
