/*
 * Wraps LitJson's JsonMapper to turn JSON text into typed objects and back.
 */
using LitJson;

namespace Game.Module
{
    public class JsonManager
    {
        public T JsonToObject<T>(string json)
        {
            return JsonMapper.ToObject<T>(json);
        }

        public string ObjectToJson(object obj)
        {
            return JsonMapper.ToJson(obj);
        }
    }
}
