/*
 * Converts digits between ASCII and Persian forms as string extension methods, and builds random
 * digit strings from a cryptographic generator. The two converters work independently of each
 * other.
 */
using System;
using System.Security.Cryptography;

namespace xBasic.Convert
{
    public static class Number
    {
        public static string? ToPersianNumbers(this string? _value)
        {
            // Null and empty input skip the replacements and come back unchanged.
            if (_value != null && _value != "")
            {
                // The order of the replacements does not matter, because no Persian digit is
                // itself an ASCII digit that a later step would replace again; for example "2024"
                // becomes "۲۰۲۴".
                _value = _value.Replace("1", "۱");
                _value = _value.Replace("2", "۲");
                _value = _value.Replace("3", "۳");
                _value = _value.Replace("4", "۴");
                _value = _value.Replace("5", "۵");
                _value = _value.Replace("6", "۶");
                _value = _value.Replace("7", "۷");
                _value = _value.Replace("8", "۸");
                _value = _value.Replace("9", "۹");
                _value = _value.Replace("0", "۰");

            }

            return _value;


        }

        public static string? ToGlobalNumbers(this string? _value)
        {
            // Only these ten Persian digit characters are mapped back; all other characters pass
            // through as they are.
            if (_value != null && _value != "")
            {
                _value = _value.Replace("۱", "1");
                _value = _value.Replace("۲", "2");
                _value = _value.Replace("۳", "3");
                _value = _value.Replace("۴", "4");
                _value = _value.Replace("۵", "5");
                _value = _value.Replace("۶", "6");
                _value = _value.Replace("۷", "7");
                _value = _value.Replace("۸", "8");
                _value = _value.Replace("۹", "9");
                _value = _value.Replace("۰", "0");

            }

            return _value;
        }


        /// <summary>
        /// The loop runs _lenght times, because i counts from 1 up to _lenght. Zero or a negative
        /// length returns "". Each digit comes from GetInt32(0, 10), whose upper bound is
        /// exclusive, so every digit is 0 to 9. Leading zeros are kept because the result is a
        /// string; length 4 can give "0391".
        /// </summary>
        public static string GenerateNumber(int _lenght)
        {
            string newOtp = "";
            for (int i = 1; i < _lenght + 1; i++)
            {
                newOtp = newOtp + RandomNumberGenerator.GetInt32(0, 10).ToString();
            }
            return newOtp;
        }
    }
}
