/// <summary>
/// Supplies the current GumStatsInfo on request.
/// </summary>
public interface IGumStatsProvider
{
    GumStatsInfo GetGumStats();
}
