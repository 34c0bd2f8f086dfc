using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Net
{
    /// <summary>
    /// RSA encryption of the request forms: the server's public key is read from its PEM text, and
    /// a form is encrypted with it in blocks (PKCS#1 v1.5) as long as the key allows.
    /// </summary>
    public static class UEncrypt
    {
        private const string BEGIN = "-----BEGIN ";
        private const string END = "-----END ";
        private const string DASHES = "-----";

        /// <summary>
        /// The DER bytes inside a PEM text; type is its label ("PUBLIC KEY"), mark the character
        /// that ends its lines.
        /// </summary>
        public static byte[] PemUnpack(string pem, out string type, out char mark)
        {
            int begin = pem.IndexOf(BEGIN, StringComparison.Ordinal);
            if (begin < 0)
            {
                throw new FormatException("No PEM header.");
            }
            int labelStart = begin + BEGIN.Length;
            int labelEnd = pem.IndexOf(DASHES, labelStart, StringComparison.Ordinal);
            type = pem.Substring(labelStart, labelEnd - labelStart);
            int bodyStart = labelEnd + DASHES.Length;
            int bodyEnd = pem.IndexOf(END + type, bodyStart, StringComparison.Ordinal);
            if (bodyEnd < 0)
            {
                throw new FormatException("No PEM footer for " + type + ".");
            }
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
            return Convert.FromBase64String(base64.ToString());
        }

        /// <summary>An RSA provider holding the public key of a DER SubjectPublicKeyInfo.</summary>
        public static RSACryptoServiceProvider PemDecodePublicKey(byte[] der)
        {
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            int read;
            rsa.ImportSubjectPublicKeyInfo(der, out read);
            return rsa;
        }

        /// <summary>
        /// data encrypted with the key, block after block: each block of up to (key bytes - 11)
        /// bytes gives one key-sized block of the result.
        /// </summary>
        public static byte[] Encrypt(RSACryptoServiceProvider rsa, byte[] data)
        {
            int blockSize = rsa.KeySize / 8 - 11;
            using (MemoryStream ms = new MemoryStream())
            {
                for (int offset = 0; offset < data.Length; offset += blockSize)
                {
                    int count = Math.Min(blockSize, data.Length - offset);
                    byte[] block = new byte[count];
                    Buffer.BlockCopy(data, offset, block, 0, count);
                    byte[] encrypted = rsa.Encrypt(block, false);
                    ms.Write(encrypted, 0, encrypted.Length);
                }
                return ms.ToArray();
            }
        }
    }
}
