// Stand-in for the VISA abstraction layer's list of installed VISA libraries, which
// GenericInstrument matches a "VISA=" option against. The names come from the environment
// variable VISA_LIBRARIES, separated by ';'; unset, there are none.
using System;

public static class AbsIO
{
    public static string[] Libraries
    {
        get
        {
            string setting = Environment.GetEnvironmentVariable("VISA_LIBRARIES") ?? "";
            return setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
