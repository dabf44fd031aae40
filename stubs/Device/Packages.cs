// Stand-in for the device's list of installed apps: empty unless a test adds a package.
using System.Collections.Generic;

namespace Device
{
    public static class Packages
    {
        public static readonly HashSet<string> Installed = new HashSet<string>();
    }
}
