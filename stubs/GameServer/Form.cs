// Stand-in for the game server's form reading: url-encoded and multipart bodies, and the query string.
using System;
using System.Collections.Generic;
using System.Net;

namespace GameServer
{
    /// <summary>
    /// Parses a body or query into a name-to-value map, multipart when the content type has a
    /// boundary, else url-encoded pairs; repeated names keep their last value.
    /// </summary>
    public static class Form
    {
        public static string Get(Dictionary<string, string> form, string name)
        {
            string v;
            return form.TryGetValue(name, out v) ? v : null;
        }

        public static Dictionary<string, string> ParseQuery(string query)
        {
            return Parse(query.TrimStart('?'), null);
        }

        public static Dictionary<string, string> Parse(string body, string contentType)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(body)) return form;
            int b = contentType == null ? -1 : contentType.IndexOf("boundary=", StringComparison.Ordinal);
            if (b >= 0)
            {
                string boundary = "--" + contentType.Substring(b + 9).Trim('"');
                foreach (string part in body.Split(new[] { boundary }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int n = part.IndexOf("name=\"", StringComparison.Ordinal);
                    int head = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                    if (n < 0 || head < 0) continue;
                    string name = part.Substring(n + 6, part.IndexOf('"', n + 6) - n - 6);
                    string value = part.Substring(head + 4);
                    if (value.EndsWith("\r\n")) value = value.Substring(0, value.Length - 2);
                    form[name] = value;
                }
                return form;
            }
            foreach (string pair in body.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string k = eq < 0 ? pair : pair.Substring(0, eq);
                string v = eq < 0 ? "" : pair.Substring(eq + 1);
                form[WebUtility.UrlDecode(k)] = WebUtility.UrlDecode(v);
            }
            return form;
        }
    }
}
