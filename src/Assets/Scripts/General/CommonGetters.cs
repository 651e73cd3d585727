/*
 * A fixed UTC date in the past, rebuilt on each read.
 */
using System;

public static class CommonGetters
{
    public static DateTime OldDate
    {
        get { return new DateTime(1990, 1, 1, 0, 0, 0, DateTimeKind.Utc); }
    }
}
