// Stand-ins for the Boo and UnityScript runtimes that Unity's UnityScript compiler linked against:
// Boo's string + (concatenation with the value's invariant text), unboxing, and UnityScript's
// dynamic Array with its enumerator helper.
using System.Collections;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string left, object right) => left + System.Convert.ToString(right, CultureInfo.InvariantCulture);
        public static int UnboxInt32(object value) => System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
    }
}

namespace UnityScript.Lang
{
    public class Array : ArrayList
    {
    }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object collection) => ((IEnumerable)collection).GetEnumerator();
    }
}
