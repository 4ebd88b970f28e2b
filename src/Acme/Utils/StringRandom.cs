/*
 * Builds random strings from a fixed alphabet. Secure mixes a string with a password and an offset
 * string, character by character, through a caller-given function, then maps each result back into
 * the alphabet with NearestAscii. Q and P are two mixing functions that can be passed as that last
 * argument.
 */
using System;
using System.Linq;
using System.Text;

using UnityEngine;

namespace Acme.Utils
{
    public static class StringRandom
    {
        private const string Alphabet = "ABCDEFGHIJKLMOPQRSTUVWXYZabcdefjiklmnopqrstuvwxyz1234567890";

        private static readonly int Length = Alphabet.Length - 1;
        
        public static string Get(int length)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                builder.Append(Alphabet[UnityEngine.Random.Range(0, Length)]);
            }

            return builder.ToString();
        }

        public static string Filename(int length, int extension)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                builder.Append(Alphabet[UnityEngine.Random.Range(0, Length)]);
            }

            // The dot is always added, so an extension length of 0 leaves the name ending in a
            // dot.
            builder.Append(".");

            for (int i = 0; i < extension; i++)
            {
                builder.Append(Alphabet[UnityEngine.Random.Range(0, Length)]);
            }
            return builder.ToString();
        }
        
        public static string Secure(string value, string password, string offset, Func<char, char, char, char> q)
        {
            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < value.Length; i++)
            {
                // Password and offset repeat by index. Both must be non-empty, since i % 0 throws
                // DivideByZeroException.
                builder.Append(NearestAscii(q(value[i], password[i % password.Length], offset[i % offset.Length])));
            }

            return builder.ToString();
        }

        private static char NearestAscii(char value)
        {
            // Bounds the search to about 513 attempts; after that the last value is returned even
            // if it is not in Alphabet.
            int i = 512;
            
            while (true)
            {
                if (Alphabet.Contains(value.ToString()))
                    return value;

                // Each miss moves the character by i minus 17 and reduces it modulo 256, and i
                // falls by one per step.
                value = (char) ((value - 17 + i) % 256);

                if (i-- <= 0)
                {
                    return value;
                }
            }
        }

        public static char Q(char a, char b, char c)
        {
            // Example: 'A' (65) XOR 'B' (66) gives 3, and adding c = 1 gives 4.
            return (char)(((a ^ b) + c) % 255);
        }
        
        public static char P(char a, char b, char c)
        {
            // % binds tighter than ^, so this computes ((a - c) % 255) ^ b.
            return (char)((a - c) % 255 ^ b);
        }
    }
}
