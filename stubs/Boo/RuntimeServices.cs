// Stand-in for UnityScript's runtime (Boo.Lang.Runtime), which NuGet does not serve: the three
// helpers that the compiled scripts call. Not the Boo runtime: a plain replacement.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // A string joined with a value, as UnityScript's + does.
        public static string op_Addition(string lhs, object rhs)
        {
            return lhs + Convert.ToString(rhs, CultureInfo.InvariantCulture);
        }

        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
        }

        public static bool EqualityOperator(object lhs, object rhs)
        {
            return Equals(lhs, rhs);
        }
    }
}
