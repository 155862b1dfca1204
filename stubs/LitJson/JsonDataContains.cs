// Fills the one member that the code calls and LitJson 0.19.0 lacks: JsonData.Contains(key).
namespace LitJson
{
    public static class JsonDataContains
    {
        public static bool Contains(this JsonData data, string key) => data.ContainsKey(key);
    }
}
