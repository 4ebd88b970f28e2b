/*
 * Thirty-one languages with explicit values from 0 to 0x1E (30). Because every value is written
 * out, a stored number keeps pointing to the same language only as long as these assignments are
 * left unchanged; a new entry needs its own unused value.
 */
using Acme.Localization;

namespace Acme.Localization.Enums
{
    public enum Language
    {
        Belarusian = 0x0,
        Bulgarian = 0x1,
        Catalan = 0x2,
        Czech = 0x3,
        ChineseSimplified = 0x4,
        ChineseTraditional = 0x5,
        Danish = 0x6,
        Dutch = 0x7,
        English = 0x8,
        Estonian = 0x9,
        Finnish = 0xA,
        French = 0xB,
        German = 0xC,
        Greek = 0xD,
        Italian = 0xE,
        Japanese = 0xF,
        Korean = 0x10,
        Latvian = 0x11,
        Norwegian = 0x12,
        Polish = 0x13,
        Portuguese = 0x14,
        Russian = 0x15,
        SerboCroatian = 0x16,
        Slovak = 0x17,
        Slovenian = 0x18,
        Spanish = 0x19,
        Swedish = 0x1A,
        Thai = 0x1B,
        Turkish = 0x1C,
        Ukrainian = 0x1D,
        Vietnamese = 0x1E
    }
}
