namespace ZALDERIX.Documentation
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Supplies the values that article text names as <c>{name}</c>, such as addresses that are kept outside the articles.
    /// </summary>
    public sealed class TemplateResolver : IEnumerable<KeyValuePair<string, Func<string>>>
    {
        private static readonly Regex Placeholder = new Regex(@"\{(\w+)\}");

        private readonly Dictionary<string, Func<string>> _values = new Dictionary<string, Func<string>>();

        /// <summary>
        /// Adds a value.
        /// </summary>
        /// <param name="name">The name used in the text.</param>
        /// <param name="value">Gives the value when the text is filled in.</param>
        public void Add(string name, Func<string> value) => _values.Add(name, value);

        /// <summary>
        /// Fills in the values that <paramref name="text"/> names; names that are not known stay as they are.
        /// </summary>
        /// <param name="text">The text.</param>
        public string Resolve(string text) =>
            text == null ? null : Placeholder.Replace(text, m => _values.TryGetValue(m.Groups[1].Value, out var value) ? value() : m.Value);

        public IEnumerator<KeyValuePair<string, Func<string>>> GetEnumerator() => _values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
