using System;

/// <summary>
/// The current time in Beijing (UTC+8), taken from this machine's clock.
/// </summary>
public class NetTime
{
    public static DateTime GetBeijingTime()
    {
        return new DateTime(DateTime.UtcNow.AddHours(8).Ticks, DateTimeKind.Unspecified);
    }
}
