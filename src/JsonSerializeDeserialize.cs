/*
 * JSON reading and writing with Json.NET against files, strings and streams, plus byte-by-byte
 * file encryption and decryption with a passcode-derived key. Text is deserialized by writing it
 * to a temporary file and reusing the file reader, so strings and files share one parsing route.
 * The encryption pair returns false instead of throwing and logs any exception through
 * ErrorLogger.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Utilities.Diagnostic;

namespace DataShared
{
    public class JsonSerializeDeserialize
    {
        /// <summary>
        /// Returns default(T), which is null for reference types, when the file does not exist,
        /// rather than throwing.
        /// </summary>
        public static T Deserialize<T>(string stFilePath)
        {
            T item;
            if (!File.Exists(stFilePath))
            {
                return default(T);
            }
            using (StreamReader stream = File.OpenText(stFilePath))
            {
                item = (T)new JsonSerializer().Deserialize(stream, typeof(T));
            }
            return item;
        }
        public static T DeserializeText<T>(string stText, string tempFolder)
        {
            if (tempFolder == null)
            {
                tempFolder = Path.GetTempPath();
            }
            // The GUID gives each call its own file name, and the finally block deletes the file
            // even when parsing throws.
            var tempFile = Path.Combine(tempFolder, @"scheme" + Guid.NewGuid() + ".json");
            File.WriteAllText(tempFile, stText);

            T data;
            try
            {
                data = Deserialize<T>(tempFile);
            }
            finally
            {
                if (File.Exists(tempFile))
                {
                    File.Delete(tempFile);
                }
            }
            return data; 
        }
        /// <summary>
        /// A null item writes nothing and leaves any existing file in place; otherwise missing
        /// folders are created and the file is replaced.
        /// </summary>
        public static void Serialize<T>(string stFilePath, T item)        
        {
            if (item == null)
            {
                return;
            }
            string stFolderPath = Path.GetDirectoryName(Path.GetFullPath(stFilePath));
            if (!Directory.Exists(stFolderPath))
                Directory.CreateDirectory(stFolderPath);
            if (File.Exists(stFilePath))
                File.Delete(stFilePath);
            File.WriteAllText(stFilePath, JsonConvert.SerializeObject(item)); 
        }
        public static string Serialize<T>(T item)
        {
            if (item != null)
            {
                return JsonConvert.SerializeObject(item);
            }
            return null; 
        }
        /// <summary>
        /// Rewinds to position 0 first, so the stream must be seekable, and disposing the reader
        /// also closes the stream passed in.
        /// </summary>
        public static T DeserializeFromStream<T>(Stream stream)
        {
            var serializer = new JsonSerializer();
            stream.Position = 0; 
            using (var reader = new StreamReader(stream))
            using (var jsonTextReader = new JsonTextReader(reader))
            {
                return serializer.Deserialize<T>(jsonTextReader);
            }
        }
        public static bool EncriptFile(string passCode, string inputFile, string outputFile)
        {
            var sucess = true;
            try
            {
                // UTF-16 gives two bytes per character, so the passcode needs 8, 12 or 16
                // characters to yield a 16, 24 or 32 byte key; the same bytes are passed as the
                // IV.
                UnicodeEncoding UE = new UnicodeEncoding();
                byte[] key = UE.GetBytes(passCode);

                using (FileStream fsOutput = new FileStream(outputFile, FileMode.Create))
                {
                    RijndaelManaged RMCrypto = new RijndaelManaged();

                    using (CryptoStream cs = new CryptoStream(fsOutput,
                       RMCrypto.CreateEncryptor(key, key),
                       CryptoStreamMode.Write))
                    using (FileStream fsInput = new FileStream(inputFile, FileMode.Open))
                    {
                        int data;
                        while ((data = fsInput.ReadByte()) != -1)
                        {
                            cs.WriteByte((byte)data);
                        }
                        fsInput.Close();
                        // Closing the CryptoStream writes the final padded block to the output
                        // file.
                        cs.Close();
                        fsOutput.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                new ErrorLogger(ex);
                sucess = false;
            }
            return sucess;
        }
        /// <summary>
        /// Needs the passcode used by EncriptFile, since key and IV are derived the same way; a
        /// wrong passcode or damaged input normally fails on padding and returns false.
        /// </summary>
        public static bool DecriptFile(string passCode, string inputFile, string outputFile)
        {
            var sucess = true;
            try
            {
                UnicodeEncoding UE = new UnicodeEncoding();
                byte[] key = UE.GetBytes(passCode);

                using (FileStream fsInput = new FileStream(inputFile, FileMode.Open))
                {
                    RijndaelManaged RMCrypto = new RijndaelManaged();

                    // The output file is created or truncated before any decryption, so a failure
                    // can leave it partly written.
                    using (CryptoStream cs = new CryptoStream(fsInput,
                       RMCrypto.CreateDecryptor(key, key),
                       CryptoStreamMode.Read))
                    using (FileStream fsOutput = new FileStream(outputFile, FileMode.Create))
                    {
                        int data;
                        while ((data = cs.ReadByte()) != -1)
                        {
                            fsOutput.WriteByte((byte)data);
                        }

                        fsOutput.Close();
                        cs.Close();
                        fsInput.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                new ErrorLogger(ex);
                sucess = false;
            }
            return sucess;
        }
    }
}
