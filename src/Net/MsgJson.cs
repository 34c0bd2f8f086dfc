/*
 * Thin generic wrappers over Newtonsoft.Json's JsonConvert that turn an object into a JSON string
 * and back.
 */
using Newtonsoft.Json;
using Net;

namespace Net
{
    public class MsgJson
    {
        public static string JsonSerializeObject<T>(T tObj) 
        {
            return JsonConvert.SerializeObject(tObj);
        }

        public static T JsonDeserializeObject<T>(string velue)
        {
            return JsonConvert.DeserializeObject<T>(velue);
        }
    }
}
