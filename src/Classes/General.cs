using System;

/// <summary>
/// Helpers that pages across the program share.
/// </summary>
public partial class General
{
    // India keeps one offset all year: UTC+05:30.
    public static DateTime ConvertUTCTimeToIndianTime()
    {
        return DateTime.UtcNow.AddMinutes(330);
    }
}
