// Stand-in for Boo's runtime (Boo.Lang.dll, served by no package registry): only the ToBool that the
// scripts call, with Boo's truthiness (null, false, zero and the empty string are false).
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static bool ToBool(object value) => value switch
        {
            null => false,
            bool b => b,
            string s => s.Length > 0,
            IConvertible number => number.ToDouble(null) != 0,
            _ => true
        };
    }
}
