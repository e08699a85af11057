// Stand-in for the Boo runtime's RuntimeServices: the string addition that UnityScript code compiled to C# calls.
namespace Boo.Lang.Runtime
{
public static class RuntimeServices
{
    /// <summary>
    /// Joins the text and the object's text, as Boo's string + object does.
    /// </summary>
    public static string op_Addition(string lhs, object rhs)
    {
        return lhs + rhs;
    }
}
}
