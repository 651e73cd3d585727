/*
 * Returns the string to save when a newer and an older snapshot differ.
 */
namespace JalvoVio
{
    public delegate string ConflictResolver(string newerSnapshot, string olderSnapshot);
}
