// Replacement for the HTTP.Response of the UnityHTTP plug-in: the status and body of a Request's answer
// (status 0 and an empty body when the request failed).
using System.Text;

namespace HTTP
{
    public class Response
    {
        public int status;
        public byte[] bytes = new byte[0];

        public string Text { get { return Encoding.UTF8.GetString(bytes); } }
    }
}
