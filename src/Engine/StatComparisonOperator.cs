namespace BravoNor.Engine
{
    /// <summary>
    /// How a stat is compared with a designer's value: the stat on the left.
    /// </summary>
    public enum StatComparisonOperator
    {
        Equal,
        NotEqual,
        LessThan,
        LessThanOrEqual,
        GreaterThan,
        GreaterThanOrEqual
    }
}
