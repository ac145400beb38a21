// The script-conversion runtime helper that the converted scripts call (UnityScript.Lang): the
// built-in parseInt.
namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        // Truncates toward zero.
        public static int parseInt(float value) => checked((int)value);
    }
}
