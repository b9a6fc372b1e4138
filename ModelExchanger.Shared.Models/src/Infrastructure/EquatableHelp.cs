/*
 * Helpers that equality implementations build on. They cover the reference shortcut, exact-type
 * checks before a caller's comparator runs, and null and count checks for sequences and sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.Shared.Models.Infrastructure
{
    public static class EquatableHelp
    {
        /// <summary>
        /// A null other is never treated as the same reference, even when obj is null too.
        /// </summary>
        public static bool CheckObjectReference(this object obj, object other)
        {
            if(other == null)
                return false;

            return ReferenceEquals(obj, other);
        }

        /// <summary>
        /// obj must be non-null, because it is dereferenced for GetType once the reference and null
        /// checks pass.
        /// </summary>
        public static bool EqualsHelp<T>(this object obj, object other, Func<T, bool> comparator) where T : class
        {
            if (CheckObjectReference(obj, other))
                return true;
            if (other == null)
                return false;
            // Runtime types must match exactly, so a derived instance never equals a base instance
            // here.
            if (obj.GetType() != other.GetType())
                return false;

            return comparator((T)other);
        }

        public static bool EqualIEnumerable<T>(this IEnumerable<T> obj, IEnumerable<T> other)
        {
            if (obj == null && other == null)
                return true;
            if (obj == null || other == null)
                return false;
            // Count() may enumerate each sequence in full to get its length.
            if(obj.Count() != other.Count())
                return false;

            // Only nulls and counts are checked here: every caller compares the elements itself
            // afterwards, some of them within a tolerance that an exact comparison would defeat.
            return true;
        }

        public static bool EqualISet<T>(this ISet<T> obj, ISet<T> other)
        {
            if (obj == null && other == null)
                return true;
            if (obj == null || other == null)
                return false;
            if (obj.Count() != other.Count())
                return false;

            // The counts are checked first, so SetEquals runs only on sets of the same size.
            return obj.SetEquals(other);
        }
    }
}
