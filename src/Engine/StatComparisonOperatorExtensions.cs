/*
 * Evaluates a StatComparisonOperator with the entity's stat on the left and the configured value
 * on the right, the form every comparison query uses.
 */
namespace BravoNor.Engine
{
    public static class StatComparisonOperatorExtensions
    {
        /// <summary>
        /// Whether stat compares to value as the operator says; GreaterThan with 3 and 2 is true.
        /// </summary>
        public static bool Compare(this StatComparisonOperator comparisonOperator, int stat, int value)
        {
            switch (comparisonOperator)
            {
                case StatComparisonOperator.NotEqual:
                    return stat != value;
                case StatComparisonOperator.LessThan:
                    return stat < value;
                case StatComparisonOperator.LessThanOrEqual:
                    return stat <= value;
                case StatComparisonOperator.GreaterThan:
                    return stat > value;
                case StatComparisonOperator.GreaterThanOrEqual:
                    return stat >= value;
                // Equal lands here, as does any int cast to the enum outside its named values:
                // (StatComparisonOperator)9 with stat 4 and value 4 returns true.
                default:
                    return stat == value;
            }
        }
    }
}
