/*
 * Keeps a phone number as trimmed text and formats it on output. Ten digits, wherever they sit in
 * the text, print in area-code form, and anything else prints as entered. Equality and hashing
 * both go through the formatted text, so two entries that differ only in the punctuation around
 * ten digits compare equal.
 */
using System;
using System.Linq;

namespace ZALDERIX.Domain.Models
{
    /// <summary>
    /// A phone number as entered. Ten digits print as (123) 456-7890; any other entry prints as
    /// typed.
    /// </summary>
    public readonly struct PhoneNumber : IEquatable<PhoneNumber>
    {
        private readonly string _text;

        public PhoneNumber(string text)
        {
            _text = text?.Trim() ?? string.Empty;
        }

        /// <summary>
        /// The null check covers default(PhoneNumber), whose text the constructor never set.
        /// </summary>
        public string Digits => new string((_text ?? string.Empty).Where(char.IsDigit).ToArray());

        public static PhoneNumber ToPhoneNumber(string text) => new PhoneNumber(text);

        public override string ToString()
        {
            var digits = Digits;
            // Example: 555.123.4567 prints as (555) 123-4567.
            return digits.Length == 10
                ? $"({digits.Substring(0, 3)}) {digits.Substring(3, 3)}-{digits.Substring(6)}"
                : _text ?? string.Empty;
        }

        public static implicit operator PhoneNumber(string text) => new PhoneNumber(text);

        public static implicit operator string(PhoneNumber phoneNumber) => phoneNumber.ToString();

        public bool Equals(PhoneNumber other) => ToString() == other.ToString();

        public override bool Equals(object obj) => obj is PhoneNumber other && Equals(other);

        public override int GetHashCode() => ToString().GetHashCode();

        public static bool operator ==(PhoneNumber a, PhoneNumber b) => a.Equals(b);

        public static bool operator !=(PhoneNumber a, PhoneNumber b) => !a.Equals(b);
    }
}
