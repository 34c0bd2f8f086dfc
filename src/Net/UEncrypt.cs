using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Net
{
    /// <summary>
    /// The RSA side of HttpMgr: reads the PEM public key it holds and encrypts each request form
    /// with it (PKCS#1 v1.5, block by block, the blocks joined).
    /// </summary>
    public static class UEncrypt
    {
        /// <summary>
        /// The base64 body of a PEM text; type gets the label of its BEGIN line ("PUBLIC KEY"),
        /// mark the line break it uses.
        /// </summary>
        public static byte[] PemUnpack(string pem, out string type, out char mark)
        {
            const string begin = "-----BEGIN ";
            const string dashes = "-----";
            int start = pem.IndexOf(begin, StringComparison.Ordinal) + begin.Length;
            int labelEnd = pem.IndexOf(dashes, start, StringComparison.Ordinal);
            type = pem.Substring(start, labelEnd - start);
            int bodyStart = labelEnd + dashes.Length;
            int bodyEnd = pem.IndexOf("-----END ", bodyStart, StringComparison.Ordinal);
            string body = pem.Substring(bodyStart, bodyEnd - bodyStart);
            mark = body.IndexOf('\r') >= 0 ? '\r' : '\n';
            StringBuilder base64 = new StringBuilder();
            foreach (char c in body)
            {
                if (!char.IsWhiteSpace(c))
                {
                    base64.Append(c);
                }
            }
            return System.Convert.FromBase64String(base64.ToString());
        }

        /// <summary>
        /// An RSA provider holding the public key of a DER SubjectPublicKeyInfo.
        /// </summary>
        public static RSACryptoServiceProvider PemDecodePublicKey(byte[] der)
        {
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            int read;
            rsa.ImportSubjectPublicKeyInfo(der, out read);
            return rsa;
        }

        public static byte[] Encrypt(RSACryptoServiceProvider rsa, byte[] data)
        {
            int block = rsa.KeySize / 8 - 11;
            using (MemoryStream output = new MemoryStream())
            {
                for (int offset = 0; offset < data.Length; offset += block)
                {
                    byte[] chunk = new byte[Math.Min(block, data.Length - offset)];
                    Array.Copy(data, offset, chunk, 0, chunk.Length);
                    byte[] encrypted = rsa.Encrypt(chunk, false);
                    output.Write(encrypted, 0, encrypted.Length);
                }
                return output.ToArray();
            }
        }
    }
}
