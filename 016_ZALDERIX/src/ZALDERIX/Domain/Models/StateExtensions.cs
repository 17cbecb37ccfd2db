/*
 * Builds, once in the static constructor, a read-only map from every State value to its
 * StateAttribute, and parses abbreviations against that map. TryParse trims and upper-cases its
 * input and reports State.Undefined when nothing matches. SafeParse wraps it for callers who only
 * want the resulting value.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZALDERIX.Domain.Models
{
    public static class StateExtensions
    {
        public static IReadOnlyDictionary<State, StateAttribute> States
        { get; }

        static StateExtensions()
        {
            var statesMap = new Dictionary<State, StateAttribute>();
            foreach (State state in System.Enum.GetValues(typeof(State)))
            {
                statesMap.Add(state, state.GetStateAttribute());
            }

            States = new ReadOnlyDictionary<State, StateAttribute>(statesMap);
        }

        /// <summary>
        /// Yields null when the enum member carries no StateAttribute.
        /// </summary>
        public static StateAttribute GetStateAttribute(this State state)
            => state.GetType().GetMember(state.ToString())
               .Single().GetCustomAttributes(typeof(StateAttribute), inherit: false)
               .FirstOrDefault() as StateAttribute;

        public static bool TryParse(string abbreviation, out State state)
        {
            var normalized = abbreviation?.Trim().ToUpperInvariant() ?? string.Empty;
            foreach (KeyValuePair<State, StateAttribute> entry in States)
            {
                // Null or blank input never matches; for example " tx " becomes "TX" and matches
                // an abbreviation of TX, compared case-insensitively.
                if (normalized.Length > 0 && string.Equals(entry.Value.Abbreviation, normalized, System.StringComparison.OrdinalIgnoreCase))
                {
                    state = entry.Key;
                    return true;
                }
            }

            state = State.Undefined;
            return false;
        }

        public static State SafeParse(this string abbreviation)
        {
            // The result is ignored because a failed parse already leaves state as Undefined.
            TryParse(abbreviation, out var state);
            return state;
        }
    }
}
