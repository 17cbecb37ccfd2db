/*
 * Holds a fixed snapshot of a crash: an identifier, timestamps, OS and client versions, a machine
 * id and the exception text. The constructor fills all of these except the user's comment.
 * ToString renders the fields as labelled lines for display.
 */
using System;
using System.Text;

namespace ZALDERIX.UX.CrashReport.ViewModels;

public sealed class CrashReport
{
    public Guid Id { get; }
    public DateTimeOffset LocalTime { get; }
    public DateTimeOffset RunningSince { get; }
    public string OSVersion { get; }
    public string ClientVersion { get; }
    public Guid MachineId { get; }
    public bool IsDebug { get; }

    public string Exception { get; }
    /// <summary>
    /// Comment is the only settable member and stays null until something assigns it.
    /// </summary>
    public string Comment { get; set; }

    /// <summary>
    /// The constructor generates a new Id and reads the clock and OS version, so each instance
    /// describes the moment it was built. The exception is kept only as its ToString text.
    /// </summary>
    public CrashReport(DateTimeOffset runningSince, Version clientVersion, Exception exception, Guid machineId)
    {
        Id = Guid.NewGuid();
        LocalTime = DateTimeOffset.Now;
        RunningSince = runningSince;

        OSVersion = Environment.OSVersion.ToString();
        ClientVersion = clientVersion.ToString();

        MachineId = machineId;

        Exception = exception.ToString();

        // Don't send attached debugger status if we can't tell if it was debugging versus release
        IsDebug = false;
    }

    /// <summary>
    /// The "o" round-trip format keeps the UTC offset, for example
    /// 2000-01-02T03:04:05.0000000+01:00. Comment is not part of this text.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new();

        sb.AppendLine($"Id: {Id}");
        sb.AppendLine($"LocalTime: {LocalTime:o}");
        sb.AppendLine($"RunningSince: {RunningSince:o}");
        sb.AppendLine("OSVersion: " + OSVersion);
        sb.AppendLine("ClientVersion: " + ClientVersion);
        sb.AppendLine($"MachineId: {MachineId}");
        sb.AppendLine($"IsDebug: {IsDebug}");
        sb.AppendLine("Exception:");
        sb.AppendLine(Exception);

        return sb.ToString();
    }
}
