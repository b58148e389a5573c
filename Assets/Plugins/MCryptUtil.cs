/*
 * Hashes a string with MD5 and returns the digest as 32 uppercase hex characters.
 */
using System.Text;
using System.Security.Cryptography;

public sealed class MCryptUtil
{
    private MCryptUtil()
    {
    }

    public static string Md5(string input)
    {
        MD5 md5 = MD5.Create();
        // UTF-8 keeps every character, so the digest is the standard MD5 of the text.
        var data = Encoding.UTF8.GetBytes(input);
        byte[] hashBytes = md5.ComputeHash(data);

        var sb = new StringBuilder();
        for (int i = 0; i < hashBytes.Length; i++)
        {
            sb.Append(hashBytes[i].ToString("X2"));
        }

        return sb.ToString();
    }
}
