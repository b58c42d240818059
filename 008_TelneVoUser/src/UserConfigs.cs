namespace TelneVo.User
{
    public sealed class UserConfigs
    {
        /// <summary>
        /// Created once by the static constructor and shared process-wide.
        /// </summary>
        public static UserConfigCollection Current { get; private set; }
        static UserConfigs() { Current = new UserConfigCollection(); }
    }
}
