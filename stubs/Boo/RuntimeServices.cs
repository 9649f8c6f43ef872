// Stand-in for Boo's runtime (Boo.Lang.Runtime.RuntimeServices), which the converted scripts call for
// "+": a string joined with any value, as Boo's string addition does.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
        public static string op_Addition(string lhs, object rhs) => lhs + rhs;
    }
}
