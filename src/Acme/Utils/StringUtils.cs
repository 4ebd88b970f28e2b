/*
 * Builds a random string of the requested length, drawing each character with UnityEngine.Random
 * from the same alphabet StringRandom uses. A zero or negative length yields an empty string.
 */
using System.Text;
using UnityEngine;

namespace Acme.Utils
{
    public static class StringUtils
    {
        private const string Alphabet = "ABCDEFGHIJKLMOPQRSTUVWXYZabcdefjiklmnopqrstuvwxyz1234567890";

        public static string Random(int length)
        {
            var builder = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                builder.Append(Alphabet[UnityEngine.Random.Range(0, Alphabet.Length - 1)]);
            }

            return builder.ToString();
        }
    }
}
