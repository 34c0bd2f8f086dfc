/*
 * These tests check two framework paths. An ObserverEvent listener is removed through
 * GlobalEventSet by its number, so both classes share one listener table. UEncrypt unpacks a PEM
 * public key and encrypts a long form block by block, and the test decrypts each block on its own
 * with the matching private key.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Net;
using SLG;
using Xunit;

namespace Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void ObserverListenersShareGlobalEventSetTable()
        {
            // UIExpedMain listens through ObserverEvent and drops the listener through
            // GlobalEventSet by number (39 = PormoptCloseMsg).
            List<int> got = new List<int>();
            // A null argument is recorded as 0.
            ObserverEvent.AddEventListener(eEventType.PormoptCloseMsg, args => got.Add(args == null ? 0 : args.ActId));
            ObserverEvent.SendEvent(eEventType.PormoptCloseMsg, new ObserverEventArgs(7));
            GlobalEventSet.me.removeEvent(39);
            // The second send reaches no listener, so only 7 is recorded.
            ObserverEvent.SendEvent(eEventType.PormoptCloseMsg, new ObserverEventArgs(8));
            Assert.Equal(new[] { 7 }, got);
        }

        [Fact]
        public void EncryptsLongFormInKeySizedBlocks()
        {
            // A 1024-bit key gives 128-byte ciphertext blocks.
            using (RSA key = RSA.Create(1024))
            {
                string pem = "-----BEGIN PUBLIC KEY-----\n"
                    + System.Convert.ToBase64String(key.ExportSubjectPublicKeyInfo(), Base64FormattingOptions.InsertLineBreaks).Replace("\r\n", "\n")
                    + "\n-----END PUBLIC KEY-----";
                string type;
                char mark;
                RSACryptoServiceProvider rsa = UEncrypt.PemDecodePublicKey(UEncrypt.PemUnpack(pem, out type, out mark));
                Assert.Equal("PUBLIC KEY", type);

                // The form is 200 + 7 = 207 bytes. With PKCS#1 v1.5 padding a block carries at
                // most 117 bytes, so the form needs two blocks, giving 256 bytes of ciphertext.
                byte[] form = Encoding.UTF8.GetBytes(new string('a', 200) + "&sid=42");
                byte[] content = UEncrypt.Encrypt(rsa, form);

                Assert.Equal(2 * 128, content.Length);
                List<byte> plain = new List<byte>();
                for (int i = 0; i < content.Length; i += 128)
                {
                    byte[] block = new byte[128];
                    Array.Copy(content, i, block, 0, 128);
                    plain.AddRange(key.Decrypt(block, RSAEncryptionPadding.Pkcs1));
                }
                Assert.Equal(form, plain.ToArray());
            }
        }
    }
}
