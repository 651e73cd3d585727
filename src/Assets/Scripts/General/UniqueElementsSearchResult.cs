/// <summary>
/// Immutable pair of an index and an untyped value, both set only by the constructor.
/// </summary>
public class UniqueElementsSearchResult
{
    public int Index { get; private set; }
    public object Value { get; private set; }

    public UniqueElementsSearchResult(int index, object value)
    {
        Index = index;
        Value = value;
    }
}
