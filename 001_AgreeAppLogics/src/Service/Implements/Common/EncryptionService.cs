/*
 * Performs AES encryption and decryption with a key and IV that Prepare stores on the instance and
 * that every later call reuses. Prepare must run first: every encrypt and decrypt path throws
 * ArgumentNullException when either value is null or empty. The byte-array methods wrap the stream
 * methods with a MemoryStream. The stream-to-stream methods pump data through the private
 * ReadStream loop in 4096-byte chunks and can stop early when a cancel callback returns true.
 */
using AgreeApp.Logics.Service.Interfaces.Common;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace AgreeApp.Logics.Service.Implements.Common
{
    public class EncryptionService : IEncryptionService
    {
        const string Salt = "SALT_PLACEHOLDER";
        const int InterationCount = 10000;
        const int KeyLength = 256;
        private byte[] _key { get; set; }
        private byte[] _iv { get; set; }
        /// <summary>
        /// The arrays are kept by reference, so each later call uses their contents as they stand
        /// at that moment.
        /// </summary>
        public void Prepare(byte[] key, byte[] iv)
        {
            _key = key;
            _iv = iv;
        }
        public byte[] EncryptBytesToBytes(byte[] bytes)
        {
            using (var result = new MemoryStream())
            {
                // ToArray still works after the CryptoStream has closed the MemoryStream. It
                // includes the final block, which is written when that stream closes.
                EncryptBytesToStream(bytes, result);
                return result.ToArray();
            }
        }

        public void EncryptBytesToStream(byte[] bytes, Stream streamToStoreResult)
        {
            // A zero-length payload is rejected rather than encrypted to a lone padding block.
            if (bytes is null || bytes.Length == 0)
            {
                throw new ArgumentNullException("plainText");
            }

            if (_key == null || _key.Length == 0)
            {
                throw new ArgumentNullException("Key");
            }

            if (_iv == null || _iv.Length == 0)
            {
                throw new ArgumentNullException("IV");
            }

            using (var aes = Aes.Create())
            {
                aes.Key = _key;
                aes.IV = _iv;

                var encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                // Disposing the CryptoStream writes the final padded block and also closes the
                // target stream, so callers cannot write to it afterward.
                using (var crypto = new CryptoStream(streamToStoreResult, encryptor, CryptoStreamMode.Write))
                {
                    using (var binaryWriter = new BinaryWriter(crypto))
                    {
                        // BinaryWriter writes the array's raw bytes with no length prefix. With
                        // the default PKCS7 padding, a 20-byte input becomes 32 bytes of
                        // ciphertext.
                        binaryWriter.Write(bytes);
                    }
                }
            }
        }

        public void EncryptStreamToStream(Stream inStream, Stream outStream, Func<bool> forceCancelProvider = null)
        {
            if (_key == null || _key.Length == 0)
            {
                throw new ArgumentNullException("Key");
            }

            if (_iv == null || _iv.Length == 0)
            {
                throw new ArgumentNullException("IV");
            }

            using (var aes = Aes.Create())
            {
                aes.Key = _key;
                aes.IV = _iv;

                var encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                using (var crypto = new CryptoStream(outStream, encryptor, CryptoStreamMode.Write))
                {
                    // Flush does not emit the last padded block; that block is written only when
                    // the using block disposes the CryptoStream. If cancelled, the output holds
                    // the ciphertext of the data read so far.
                    ReadStream(inStream, (buffer, length) =>
                    {
                        crypto.Write(buffer, 0, length);
                        crypto.Flush();
                    }, forceCancelProvider);
                }
            }
        }

        public byte[] DecryptBytesFromBytes(byte[] cipherText)
        {
            using (var stream = new MemoryStream(cipherText))
            {
                return DecryptBytesFromStream(stream);
            }
        }

        public byte[] DecryptBytesFromStream(Stream inStream)
        {
            if (_key == null || _key.Length == 0)
            {
                throw new ArgumentNullException("Key");
            }

            if (_iv == null || _iv.Length == 0)
            {
                throw new ArgumentNullException("IV");
            }

            using (var aes = Aes.Create())
            {
                aes.Key = _key;
                aes.IV = _iv;

                var decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                using (var crypto = new CryptoStream(inStream, decryptor, CryptoStreamMode.Read))
                {
                    using (var streamReader = new BinaryReader(crypto))
                    {
                        var ms = new MemoryStream();
                        // Plaintext is pulled through the decrypting stream chunk by chunk and
                        // collected in memory. Padding is removed as the end of the input is
                        // reached.
                        ReadStream(crypto, (buffer, length) =>
                        {
                            ms.Write(buffer, 0, length);
                        });
                        return ms.ToArray();
                    }
                }
            }
        }

        public void DecryptStreamFromStream(Stream inStream, Stream outStream, Func<bool> forceCancelProvider = null)
        {
            if (_key == null || _key.Length == 0)
            {
                throw new ArgumentNullException("Key");
            }

            if (_iv == null || _iv.Length == 0)
            {
                throw new ArgumentNullException("IV");
            }

            using (var aes = Aes.Create())
            {
                aes.Key = _key;
                aes.IV = _iv;

                var decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                using (var crypto = new CryptoStream(outStream, decryptor, CryptoStreamMode.Write))
                {
                    // The decrypting stream here is in write mode, so ciphertext chunks are pushed
                    // in and plaintext flows into outStream.
                    ReadStream(inStream, (buffer, length) =>
                    {
                        crypto.Write(buffer, 0, length);
                        crypto.Flush();
                    }, forceCancelProvider);
                }
            }
        }

        /// <summary>
        /// Calls the callback once per read until Read returns 0, including the final zero-length
        /// read. For example, a 10000-byte stream produces calls with 4096, 4096, 1808 and 0. A
        /// fresh buffer each pass lets the callback keep the array it was given.
        /// </summary>
        private static void ReadStream(Stream stream, Action<byte[], int> calbackWithBufferAndLength, Func<bool> forceCancelProvider = null)
        {
            byte[] buffer = new Byte[4096];
            int lengthRead;
            do
            {
                if (forceCancelProvider != null && (forceCancelProvider.Invoke() == true))
                {
                    // Setting -1 and continuing jumps straight to the loop condition, which ends
                    // the loop without another read or callback.
                    lengthRead = -1;
                    continue;
                }
                lengthRead = stream.Read(buffer, 0, 4096);
                if (calbackWithBufferAndLength != null)
                {
                    calbackWithBufferAndLength(buffer, lengthRead);
                }
                buffer = new Byte[4096];
            } while (lengthRead > 0);
        }
        public string GenerateSafetyPassword(string password)
        {
            return string.Empty;
        }
        private byte[] GetHashedSalt(string rawData)
        {
            using (var sha256 = SHA256.Create())
            {
                return sha256.ComputeHash(Encoding.UTF8.GetBytes(rawData));
            }
        }
    }
}
