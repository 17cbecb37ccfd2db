/*
 * Carries the logger that every matching call writes to, plus a current-time source.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;

namespace ZALDERIX.Services.Update.Channels;

public sealed record ChannelMappingInfoContext(ILogger<ChannelMappingInfoContext> Logger, Func<DateTimeOffset> CurrentTimeProvider);
