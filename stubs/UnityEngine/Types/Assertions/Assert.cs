// Stand-in for UnityEngine.Assertions.Assert: checks that throw AssertionException on failure, as in development builds.
namespace UnityEngine.Assertions
{
    /// <summary>
    /// These checks always run; Unity's Assert calls are removed from builds that lack
    /// UNITY_ASSERTIONS.
    /// </summary>
    public static class Assert
    {
        public static void IsTrue(bool condition, string message = null)
        {
            if (!condition)
            {
                throw new AssertionException("Assertion failed. Value was False", message);
            }
        }

        public static void IsNotNull(object value, string message = null)
        {
            if (value == null || (value is Object o && o == null))
            {
                throw new AssertionException("Assertion failed. Value was Null", message);
            }
        }
    }
}
