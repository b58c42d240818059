/*
 * Extension helpers that find neighbouring device elements by address arithmetic and pass a
 * connection-status change on to many elements. Sibling positions are counted in words: a distance
 * is multiplied by the element's WordLength, and the result is looked up by address in its
 * Siblings collection. The byte variant also scales by BytePerWord. The range helpers are built on
 * Sibling, so they share its rule that offset 0 is the source itself.
 */
using System;
using System.Collections.Generic;
using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Data
{
    public static class ProgramDataDeviceElementExtension
    {
        /// <summary>
        /// True when DistanceTo yields -1, so which neighbour counts as next depends on the sign
        /// convention of DistanceTo; IsPreviousSiblingOf is the +1 counterpart.
        /// </summary>
        public static bool IsNextSiblingOf<TParent, TSelf>(this ProgramData.DeviceElementAccessable<TParent, TSelf> source, TSelf destination)
            where TParent : ProgramData.DeviceElement<TParent>, IComparable
            where TSelf : ProgramData.DeviceElementAccessable<TParent, TSelf>
            => source.DistanceTo(destination) == -1;

        public static bool IsPreviousSiblingOf<TParent, TSelf>(this ProgramData.DeviceElementAccessable<TParent, TSelf> source, TSelf destination)
            where TParent : ProgramData.DeviceElement<TParent>, IComparable
            where TSelf : ProgramData.DeviceElementAccessable<TParent, TSelf>
            => source.DistanceTo(destination) == +1;

        public static TSelf Sibling<TParent, TSelf>(this ProgramData.DeviceElementAccessable<TParent, TSelf> source, int distance)
            where TParent : ProgramData.DeviceElement<TParent>, IComparable
            where TSelf : ProgramData.DeviceElementAccessable<TParent, TSelf>
        {
            // Example: WordLength 2, Address 10 and distance 3 look up address 16; whatever
            // AtAddress returns for that address is passed through.
            var wordLen = source.WordLength;
            return source.Siblings.AtAddress(source.Address + distance * wordLen);
        }

        public static IEnumerable<TSelf> Siblings<TParent, TSelf>(this ProgramData.DeviceElementAccessable<TParent, TSelf> source, int count)
            where TParent : ProgramData.DeviceElement<TParent>, IComparable
            where TSelf : ProgramData.DeviceElementAccessable<TParent, TSelf>
        {
            for (var i = 0; i < count; i++)
            {
                yield return source.Sibling<TParent, TSelf>(i);
            }
        }

        public static IEnumerable<TSelf> Siblings<TParent, TSelf>(this ProgramData.DeviceElementAccessable<TParent, TSelf> source, ProgramData.DeviceElementAccessable<TParent, TSelf> target)
            where TParent : ProgramData.DeviceElement<TParent>, IComparable
            where TSelf : ProgramData.DeviceElementAccessable<TParent, TSelf>
        {
            // The count is DistanceTo plus one so that both ends are included: a distance of 2
            // yields offsets 0, 1 and 2, and any negative distance yields nothing.
            return source.Siblings<TParent, TSelf>(source.DistanceTo(target) + 1);
        }

        public static int ByteDistanceTo<TParent, TSelf>(this ProgramData.DeviceElementAccessable<TParent, TSelf> source, TSelf destination)
            where TParent : ProgramData.DeviceElement<TParent>, IComparable
            where TSelf : ProgramData.DeviceElementAccessable<TParent, TSelf>
        {
            var wordDist = source.DistanceTo(destination);
            // Example: a distance of 3 words with BytePerWord 2 and WordLength 1 gives 6 bytes;
            // the result keeps the sign of the word distance.
            var wordByteLen = source.BytePerWord * source.WordLength;
            return wordDist * wordByteLen;
        }

        public static void HandleCmodCommConnectionStatusChanged(this IEnumerable<ProgramData.DeviceElement> sources, CmodComm cmodcomm)
        {
            foreach (var source in sources) source.HandleCmodCommConnectionStatusChanged(cmodcomm);
        }
    }
}
