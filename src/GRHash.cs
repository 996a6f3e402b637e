/*
 * Gives the key under which SavePlayerData stores a value: the hex MD5 of the id, so the saved
 * keys don't show what they hold.
 */
using System.Security.Cryptography;
using System.Text;

public class GRHash
{
    public static string GetHash(string id)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(id));
        StringBuilder sb = new StringBuilder();
        foreach (byte b in hash)
        {
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }
}
