/*
 * Holds one named parameter and its untyped value; only GenParams creates instances, and both
 * properties are read-only outside the class.
 */
namespace Net
{
    public class UrlParam
    {
        public static UrlParam GenParams(string param, object value)
        {
            return new UrlParam(param, value);
        }
        private UrlParam(string param, object value)
        {
            Param = param;
            Value = value;
        }
        public string Param { get; private set; }
        public object Value { get; private set; }
    }
}
