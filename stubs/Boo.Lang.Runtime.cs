// Stand-in for Boo's runtime (Boo.Lang), which no registry serves: only what the converted scripts call.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Boo's + with a string on either side: concatenation.
        public static string op_Addition(object lhs, object rhs)
        {
            return string.Concat(lhs, rhs);
        }
    }
}
