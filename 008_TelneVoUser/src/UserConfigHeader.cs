/*
 * Header section whose format version check passes unless FORMAT VERSION is missing from the
 * defaults or is loaded with another value.
 */
using TelneVo.Library;
using TelneVo.User.Properties;
namespace TelneVo.User
{
    public class UserConfigHeader : UserConfig
    {
        public new const string Key = "HEADER";
        internal UserConfigHeader(UserConfigCollection parent) : base(parent, Key) { }
        public bool CheckFormatVersion() => !IsDefOverridden("FORMAT VERSION");
    }
}
