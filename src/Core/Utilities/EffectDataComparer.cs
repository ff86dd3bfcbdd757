using System.Reflection;
using BravoNor.Engine;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Compares a number the effect carries (its field named Field, such as DamageEffect's
    /// DamageAmount) with Value; an effect without that field does not match.
    /// </summary>
    public class EffectDataComparer : EffectComparer
    {
        public string Field;
        public StatComparisonOperator ComparisonOperator;
        public int Value;

        public bool Matches(Effect effect)
        {
            FieldInfo field = effect.GetType().GetField(Field ?? string.Empty);
            return field != null && field.FieldType == typeof(int) && ComparisonOperator.Compare((int)field.GetValue(effect), Value);
        }
    }
}
