using System;
using System.Collections.Generic;
using System.Linq;
using TelneVo.Library;

namespace TelneVo.Data
{
    /// <summary>
    /// ValueChanged handling for many registers, bits or cells at once.
    /// </summary>
    public static class INotifyValueChangedExtension
    {
        /// <summary>
        /// A tap over all the sources: suspending it suspends each source's own tap, so their
        /// ValueChanged events are held back until it is resumed.
        /// </summary>
        public static Tap ValueChangedEventTap(this IEnumerable<INotifyValueChanged> sources)
        {
            var taps = sources.Select(_source => _source.ValueChangedEventTap).ToArray();
            return new Tap(sources, (_sender, _e) => taps.ForEach(_tap => _tap.Suspend()), (_sender, _e) => taps.ForEach(_tap => _tap.Resume()));
        }

        public static void DiscardPendingValueChangedEvent(this IEnumerable<INotifyValueChanged> sources)
        {
            sources.ForEach(_source => _source.DiscardPendingValueChanged());
        }

        public static void NotifyValueChanged(this IEnumerable<INotifyValueChanged> sources)
        {
            sources.ForEach(_source => _source.NotifyValueChanged());
        }

        public static void AddValueChangedListener(this IEnumerable<INotifyValueChanged> sources, EventHandler handler)
        {
            sources.ForEach(_source => _source.ValueChanged += handler);
        }
    }
}
