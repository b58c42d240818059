/*
 * Filters hideable items: public means not Secret, and visible means public or the current user's
 * engineering mode is on.
 */
using System.Collections.Generic;
using System.Linq;
using TelneVo.User;

namespace TelneVo.Data
{
    public static class HideableExtension
    {
        public static bool IsPublic<T>(this T source) where T : IHideable
        {
            return !source.Secret;
        }

        public static IEnumerable<T> Public<T>(this IEnumerable<T> sources) where T : IHideable
        {
            return sources.Where(_source => _source.IsPublic());
        }

        public static bool IsVisible<T>(this T source) where T : IHideable
        {
            return source.IsPublic() || UserConfigs.Current.ExecParams.EngMode;
        }

        public static IEnumerable<T> Visible<T>(this IEnumerable<T> sources) where T : IHideable
        {
            // EngMode is checked once, when this is called; in engineering mode the sequence comes
            // back unfiltered, otherwise items are filtered lazily.
            return UserConfigs.Current.ExecParams.EngMode ? sources : sources.Public();
        }
    }
}
