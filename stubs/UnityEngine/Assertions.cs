// Stand-in for UnityEngine.Assertions (Assert): a failed assertion logs an error, as Unity does by default (Unity is not rebuilt; see README).
namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsTrue(bool condition, string message = null) { if (!condition) Fail("IsTrue", message); }
        public static void IsFalse(bool condition, string message = null) { if (condition) Fail("IsFalse", message); }
        public static void IsNotNull(object value, string message = null) { if (IsNull(value)) Fail("IsNotNull", message); }
        public static void IsNull(object value, string message = null) { if (!IsNull(value)) Fail("IsNull", message); }

        public static void AreEqual<T>(T expected, T actual, string message = null)
        {
            if (!System.Collections.Generic.EqualityComparer<T>.Default.Equals(expected, actual))
                Fail("AreEqual (" + expected + " != " + actual + ")", message);
        }

        private static bool IsNull(object value) { return value == null || (value is Object o && o == null); }

        private static void Fail(string what, string message) { Debug.LogError("Assertion failed: " + what + (message != null ? " " + message : "")); }
    }
}
