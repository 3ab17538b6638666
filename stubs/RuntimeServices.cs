// Stand-in for Boo's runtime: the two RuntimeServices members the scripts call.
using System;

namespace Boo.Lang.Runtime;

public static class RuntimeServices
{
    public static object Coerce(object value, Type toType) => toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);

    public static string op_Addition(string lhs, object rhs) => lhs + rhs;
}
