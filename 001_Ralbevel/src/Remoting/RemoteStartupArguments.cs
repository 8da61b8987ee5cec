/*
 * Stores a startup flag and arguments in static properties. Because the class derives from
 * MarshalByRefObject, Apply can be called through a remoting proxy, and it overwrites both values
 * in the process hosting the object.
 */
namespace Remoting
{
    using System;
    using System.Security.Permissions;
    
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    [Serializable]
    internal class RemoteStartupArguments : MarshalByRefObject
    {
        public static bool StartupFlag { get; internal set; }
        public static String[] Arguments { get; internal set; }

        public void Apply(bool startupFlag, String[] arguments)
        {
            StartupFlag = startupFlag;
            Arguments = arguments;
        }
    }
}
