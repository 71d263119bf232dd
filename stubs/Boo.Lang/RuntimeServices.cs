// Stand-in for Boo's Boo.Lang.Runtime.RuntimeServices: the string and equality helpers compiled Boo code calls.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string left, string right)
        {
            return (left ?? "") + (right ?? "");
        }

        public static bool EqualityOperator(object left, object right)
        {
            if (left == null || right == null)
            {
                return left == right;
            }
            return left.Equals(right);
        }
    }
}
