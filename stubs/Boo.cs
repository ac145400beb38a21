// The script-conversion runtime helpers that the converted scripts call (Boo.Lang.Runtime and
// UnityScript.Lang): string concatenation and the built-in parseInt.
namespace Boo.Lang
{
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
        public static string op_Addition(string lhs, object rhs) => lhs + rhs;
    }
}

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static int parseInt(int value) => value;

        // Truncates toward zero.
        public static int parseInt(float value) => checked((int)value);
    }
}
