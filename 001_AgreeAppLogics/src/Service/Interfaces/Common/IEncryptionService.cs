/*
 * Encrypts and decrypts data held in byte arrays and streams, and Prepare takes a key and an IV.
 * The stream-to-stream methods take an optional bool delegate, forceCancelProvider, which is null
 * by default. GenerateSafetyPassword maps one password string to another.
 */
using System;
using System.IO;

namespace AgreeApp.Logics.Service.Interfaces.Common
{
    public interface IEncryptionService
    {
        byte[] DecryptBytesFromBytes(byte[] cipherText);
        byte[] DecryptBytesFromStream(Stream inStream);
        void DecryptStreamFromStream(Stream inStream, Stream outStream, Func<bool> forceCancelProvider = null);
        byte[] EncryptBytesToBytes(byte[] bytes);
        void EncryptBytesToStream(byte[] bytes, Stream streamToStoreResult);
        void EncryptStreamToStream(Stream inStream, Stream outStream, Func<bool> forceCancelProvider = null);
        string GenerateSafetyPassword(string password);
        void Prepare(byte[] key, byte[] iv);
    }
}
