/*
 * Small interfaces for parent, children and sibling relations, and LINQ helpers that test and
 * filter objects by their Parent or flatten their Children.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelneVo.Library
{
    public interface IHasChildren
    {
        int NumberOfChildren { get; }
    }

    public interface IHasChildren<out T>
    {
        IEnumerable<T> Children { get; }
    }

    public interface IHasParent<out T>
    {
        T Parent { get; }
    }

    public interface IHasSiblings<out T>
    {
        IEnumerable<T> Siblings { get; }
    }

    public static class FamilyRelationsExtension
    {
        /// <summary>
        /// True only for a positive count; zero or negative gives false.
        /// </summary>
        public static bool HasChildren(this IHasChildren source) => source.NumberOfChildren > 0;

        /// <summary>
        /// The children of all the sources, in order.
        /// </summary>
        public static IEnumerable<T> Children<T>(this IEnumerable<IHasChildren<T>> sources)
            => sources.SelectMany(_source => _source.Children);

        /// <summary>
        /// Static object.Equals honours an overridden Equals, and two null parents count as equal.
        /// </summary>
        public static bool IsChildOf<P>(this IHasParent<P> child, P parent) => Equals(child.Parent, parent);

        /// <summary>
        /// False for an empty set of parents.
        /// </summary>
        public static bool IsChildOfAny<P>(this IHasParent<P> child, IEnumerable<P> parents)
            => parents.Any(_parent => child.IsChildOf(_parent));

        /// <summary>
        /// Deferred: the filter runs when the result is enumerated.
        /// </summary>
        public static IEnumerable<C> ChildrenOf<C, P>(this IEnumerable<C> children, P parent) where C : IHasParent<P>
            => children.Where(_child => _child.IsChildOf(parent));

        /// <summary>
        /// True when every child has this parent.
        /// </summary>
        public static bool SameParent<C, P>(this IEnumerable<C> children, P parent) where C : IHasParent<P>
            => children.All(_child => _child.IsChildOf(parent));
    }
}

// 007 names this namespace in a using; nothing from it is used.
namespace TelneVo.Library.CustomForm { }
