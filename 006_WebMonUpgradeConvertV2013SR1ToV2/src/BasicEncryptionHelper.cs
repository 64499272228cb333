/*
 * Reversibly scrambles strings. Encrypt takes the UTF-16 bytes, adds a repeating key character to
 * each one and writes every result as two printable ASCII characters; Decrypt reverses these
 * steps. The first character of each pair carries random upper bits, so the same input encrypts
 * differently each time, but Decrypt reads only the low two bits of that character. Both methods
 * return null when anything inside them throws.
 */
using System;
using System.Text;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
    public class BasicEncryptionHelper
    {
        /// <summary>
        /// Decrypt a string produced by the "Encrypt" function.
        /// Return the decrypted string, or null if it cannot be decrypted.
        /// </summary>
        /// <param name="Data">String to be decrypted</param>
        public static string Decrypt(string Data)
        {
            try
            {
                // Convert string to byte array
                Byte[] Buffer = Encoding.ASCII.GetBytes(Data);
                // Each result byte comes from a pair of input characters.
                Byte[] Result = new Byte[Buffer.Length / 2];
                int IndexPassWord = 0;
                int IndexData = 0;

                while (IndexData < Buffer.Length)
                {

                    // Only the low two bits carry the quotient by 90; the random upper bits
                    // written by Encrypt are masked away.
                    int Part1 = (Buffer[IndexData++] - 33) & (3);

                    if (Buffer[IndexData] != 0)
                    {

                        int Part2 = Buffer[IndexData++] - 33;

                        // Encrypt may write 3 in place of 2, so 3 is read back as 2.
                        if (Part1 == 3) Part1 = 2;
                        // Example: pair values 2 and 20 give 2 * 90 + 20 = 200. The key character
                        // is then subtracted with byte wraparound.
                        Byte ByteStr = (Byte)((Part1 * 90) + Part2);

                        if (encryptionKey[0] != 0)
                        {
                            ByteStr -= (Byte)encryptionKey[IndexPassWord];
                            // IndexData has already moved past both characters of the pair, so
                            // IndexData / 2 - 1 is this pair's position.
                            Result[IndexData / 2 - 1] = ByteStr;

                            IndexPassWord++;
                            if (IndexPassWord == encryptionKey.Length) IndexPassWord = 0;
                        }
                    }
                }

                // The bytes are read back as UTF-16 to match the encoding that Encrypt used.
                char[] c = new char[Encoding.Unicode.GetCharCount(Result, 0, Result.Length)];
                Encoding.Unicode.GetChars(Result, 0, Result.Length, c, 0);
                return new string(c);
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Key to be used for encrypting and decrypting data
        /// </summary>
        private const string encryptionKey = "LANDETROWebMon";

        /// <summary>
        /// Encrypt a string using a simple, insecure, algorithm.
        /// Return the encrypted string, or null if it cannot be encrypted.
        /// </summary>
        public static string Encrypt(string Data)
        {
            try
            {
                string encoded = "";
                int index = 0;
                int indexPassWord = 0;

                Encoding encoding = Encoding.Unicode;
                Byte[] buffer = encoding.GetBytes(Data);

                while (index < buffer.Length)
                {
                    char c;

                    if (encryptionKey[0] != 0)
                    {
                        // The key character cycles with each byte and restarts after the last one.
                        c = (char)(buffer[index++] + encryptionKey[indexPassWord]);

                        indexPassWord++;
                        if (indexPassWord == encryptionKey.Length) indexPassWord = 0;
                    }
                    else c = (char)buffer[index++];

                    // Brings the sum back into 0..255, the range that Decrypt's byte wraparound
                    // undoes.
                    while (c > 255)
                    {
                        c -= (char)256;
                    }

                    // Because c is at most 255, high is 0, 1 or 2 and low is 0..89, so low + 33
                    // stays printable.
                    int high = c / 90;
                    int low = c % 90;

                    Random r = new Random();
                    // The random value is below 89, its low two bits are cleared and then set to
                    // high, and a high of 2 may randomly become 3. The largest possible result is
                    // 91, so the first character stays between 33 and 124.
                    Byte chr = (byte)r.Next(89);
                    chr &= (0xfc);
                    chr |= (Byte)high;
                    if (high == 2) chr |= (byte)(r.Next() % 2);
                    encoded += (char)(chr + 33);
                    encoded += (char)(low + 33);
                }
                return encoded;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
    }
}
