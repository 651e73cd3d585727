/// <summary>
/// Pairs a value with its integer weight for RandomWithProbability.
/// </summary>
public class ObjectWithProbability<T>
{
    public T Value { get; private set; }
    public int Weight { get; private set; }

    public ObjectWithProbability(T value, int weight)
    {
        Value = value;
        Weight = weight;
    }
}
