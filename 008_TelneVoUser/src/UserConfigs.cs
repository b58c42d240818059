/*
 * Holds the process-wide collection, created once by the static constructor, along with a shortcut
 * to its execution parameters.
 */
namespace TelneVo.User
{
    public sealed class UserConfigs
    {
        public static UserConfigCollection Current { get; private set; }
        public static UserConfigExecParams ExecParams => Current.ExecParams;
        static UserConfigs() { Current = new UserConfigCollection(); }
    }
}
