namespace JalvoVio
{
    // Merges two saved game states that differ (the one in the cloud and the one being saved) into the state to keep.
    public delegate string ConflictResolver(string newerSnapshot, string olderSnapshot);
}
