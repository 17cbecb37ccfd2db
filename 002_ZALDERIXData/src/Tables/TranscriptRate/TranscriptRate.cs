/*
 * Stores a transcript rate as a row: Kind names the rate model, and Value holds that model as JSON
 * text. Groups collect rates under a name and jurisdiction. SetRates writes Kind and Value
 * together, and TryReadFederal1 reads the model back only when Kind is "federal1". Federal1 holds
 * integer amounts under fixed JSON keys and turns them into the domain rate group. It builds seven
 * categories of three amounts each, every amount passed through Money.FromDenomination.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.TranscriptRate;

namespace ZALDERIX.Data.Tables.TranscriptRate
{
    public sealed class TranscriptRate
    {
        public TranscriptRateId Id { get; set; }
        public TranscriptRateGroup TranscriptRateGroup { get; set; }
        public string Name { get; set; }
        public bool IsKnown { get; set; }
        public DateTimeOffset? StartDateUtc { get; set; }
        public DateTimeOffset? EndDateUtc { get; set; }
        public string Kind { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Federal1 is the only accepted model. Any other type, and null, reaches the discard arm
        /// and throws, and a null model is reported as "null" in the message.
        /// </summary>
        public void SetRates<T>(T model)
            where T : IRateModel
        {
            Kind = model switch
            {
                Federal1 => "federal1",
                _ => throw new InvalidOperationException($"Tried to set rate to an unknown rate model of type '{model?.GetType()?.ToString() ?? "null"}'.")
            };

            // Value is assigned only after the Kind switch succeeds, so a rejected model leaves
            // both properties as they were.
            Value = JsonSerializer.Serialize(model);
        }

        /// <summary>
        /// Returns null when Kind is anything other than "federal1", including null. A null or
        /// malformed Value makes the deserializer throw, and that exception is not caught here.
        /// </summary>
        public Federal1 TryReadFederal1()
        {
            if (Kind != "federal1")
                return null;

            return JsonSerializer.Deserialize<Federal1>(Value);
        }
    }

    public sealed class TranscriptRateGroup
    {
        public TranscriptRateGroupId Id { get; set; }
        public string Name { get; set; }
        public bool IsKnown { get; set; }
        public bool IsActive { get; set; }
        public string Jurisdiction { get; set; }
        public System.Collections.Generic.ICollection<TranscriptRate> TranscriptRates { get; set; }
    }
    
    /// <summary>
    /// The JsonPropertyName keys are the stored format. Properties can be renamed freely, but
    /// changing a key stops existing Value text from filling that property. Each key is a
    /// turnaround prefix plus a suffix: c0 for the original, c1 and c2 for copies.
    /// </summary>
    public sealed class Federal1 : IRateModel
    {
        [JsonPropertyName("30-Day_c0")]
        public int Rate30DayOriginal { get; init; }
        [JsonPropertyName("30-Day_c1")]
        public int Rate30DayCopy1 { get; init; }
        [JsonPropertyName("30-Day_c2")]
        public int Rate30DayCopy2 { get; init; }
        
        [JsonPropertyName("14-Day_c0")]
        public int Rate14DayOriginal { get; init; }
        [JsonPropertyName("14-Day_c1")]
        public int Rate14DayCopy1 { get; init; }
        [JsonPropertyName("14-Day_c2")]
        public int Rate14DayCopy2 { get; init; }
        
        [JsonPropertyName("7-Day_c0")]
        public int Rate7DayOriginal { get; init; }
        [JsonPropertyName("7-Day_c1")]
        public int Rate7DayCopy1 { get; init; }
        [JsonPropertyName("7-Day_c2")]
        public int Rate7DayCopy2 { get; init; }
        
        [JsonPropertyName("3-Day_c0")]
        public int Rate3DayOriginal { get; init; }
        [JsonPropertyName("3-Day_c1")]
        public int Rate3DayCopy1 { get; init; }
        [JsonPropertyName("3-Day_c2")]
        public int Rate3DayCopy2 { get; init; }
        
        [JsonPropertyName("Next-Day_c0")]
        public int RateNextDayOriginal { get; init; }
        [JsonPropertyName("Next-Day_c1")]
        public int RateNextDayCopy1 { get; init; }
        [JsonPropertyName("Next-Day_c2")]
        public int RateNextDayCopy2 { get; init; }
        
        [JsonPropertyName("2-Hour_c0")]
        public int Rate2HourOriginal { get; init; }
        [JsonPropertyName("2-Hour_c1")]
        public int Rate2HourCopy1 { get; init; }
        [JsonPropertyName("2-Hour_c2")]
        public int Rate2HourCopy2 { get; init; }
        
        /// <summary>
        /// For realtime, the suffixes are feed counts: 1f for one feed, 2f for two to four feeds,
        /// 5f for five feeds.
        /// </summary>
        [JsonPropertyName("Realtime_1f")]
        public int RateRealtime1Feed { get; init; }
        [JsonPropertyName("Realtime_2f")]
        public int RateRealtime2To4Feeds { get; init; }
        [JsonPropertyName("Realtime_5f")]
        public int RateRealtime5Feeds { get; init; }

        /// <summary>
        /// CategoryRate and TranscriptRateGroup take positional arguments. Categories must stay in
        /// the order 30-day, 14-day, 7-day, 3-day, next-day, 2-hour, realtime. Within each
        /// category, the three amounts fill the same three slots, so the realtime feed rates occupy
        /// the original, first-copy and second-copy positions.
        /// </summary>
        public Domain.Models.TranscriptRate.TranscriptRateGroup GetTranscriptRateGroup()
        {
            return new Domain.Models.TranscriptRate.TranscriptRateGroup(
            new CategoryRate(
                    Money.FromDenomination(Rate30DayOriginal),
                    Money.FromDenomination(Rate30DayCopy1),
                    Money.FromDenomination(Rate30DayCopy2)
                ),
                new CategoryRate(
                    Money.FromDenomination(Rate14DayOriginal),
                    Money.FromDenomination(Rate14DayCopy1),
                    Money.FromDenomination(Rate14DayCopy2)
                ),
                new CategoryRate(
                    Money.FromDenomination(Rate7DayOriginal),
                    Money.FromDenomination(Rate7DayCopy1),
                    Money.FromDenomination(Rate7DayCopy2)
                ),
                new CategoryRate(
                    Money.FromDenomination(Rate3DayOriginal),
                    Money.FromDenomination(Rate3DayCopy1),
                    Money.FromDenomination(Rate3DayCopy2)
                ),
                new CategoryRate(
                    Money.FromDenomination(RateNextDayOriginal),
                    Money.FromDenomination(RateNextDayCopy1),
                    Money.FromDenomination(RateNextDayCopy2)
                ),
                new CategoryRate(
                    Money.FromDenomination(Rate2HourOriginal),
                    Money.FromDenomination(Rate2HourCopy1),
                    Money.FromDenomination(Rate2HourCopy2)
                ),
                new CategoryRate(
                    Money.FromDenomination(RateRealtime1Feed),
                    Money.FromDenomination(RateRealtime2To4Feeds),
                    Money.FromDenomination(RateRealtime5Feeds)
                )
            );
        }
    }
}
