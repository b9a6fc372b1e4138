/*
 * Checks method arguments through extension methods: each check throws when its condition fails,
 * and most of them return the checked value so the call can be chained or used in an assignment.
 * The string, file, directory and stream checks call IsNotNullOrWhiteSpace or IsNotNull first.
 * Missing input therefore fails with a null or empty argument exception before Directory, File or
 * the stream is queried. IsNaturalNumber reuses IsInRange, and the int IsGreaterThan reuses the
 * double overload. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace GarveNor.CodeContracts
{
    /// <summary>
    /// Argument checks that throw on failure and otherwise return the checked value so they can be
    /// used inline.
    /// </summary>
    public static class Guard
    {
        public static bool IsTrue<Tex>(this bool test, string error) where Tex : Exception, new()
        {
            // When test is true, the method returns true and builds no exception. When it is
            // false, the exception type is chosen by the caller through Tex and carries error as
            // its message.
            if (!test)
            {
                // Tex needs a public constructor taking one string, else Activator throws
                // MissingMethodException.
                var e = (Tex) Activator.CreateInstance(typeof(Tex), error);
                throw e;
            }

            return test;
        }

        /// <summary>
        /// When paramName is omitted it stays null, and the thrown ArgumentNullException then has
        /// no parameter name.
        /// </summary>
        public static T IsNotNull<T>(this T param, string paramName = null)
        {
            // For value types this is never true, so non-nullable structs always pass.
            if (param == null)
            {
                throw new ArgumentNullException(paramName);
            }

            return param;
        }

        public static Type IsEnum(this Type param, string paramName)
        {
            if (!param.IsEnum)
            {
                throw new InvalidEnumArgumentException("Type must be an enum: " + paramName);
            }

            return param;
        }

        public static T IsInRange<T>(this T value, T min, T max, string paramName) where T : IComparable<T>
        {
            // Both bounds are inclusive; a value equal to min or max passes.
            if (value.CompareTo(min) < 0 || value.CompareTo(max) > 0)
            {
                // Example: IsInRange(11, 1, 10, "n") throws with the message "n must have a value
                // between 1 and 10 inclusive", while 1 and 10 both pass.
                throw new ArgumentOutOfRangeException(paramName,
                    string.Format("{0} must have a value between {1} and {2} inclusive.", paramName, min, max));
            }

            return value;
        }
   
        public static IEnumerable<T> HasNElementsInRange<T>(this IEnumerable<T> items, int minimum, int maximum, string paramName, string message = null)
        {
            // Count() enumerates the whole sequence, and a lazy sequence will be enumerated again
            // by the caller.
            int count = items.Count();
            // Both limits are inclusive, so a range of 2 to 2 accepts exactly two items.
            if (count < minimum || count > maximum)
            {
                throw new ArgumentException(
                    message ?? string.Format("{0} must have at least {1} and {2} items.", paramName, minimum, maximum),
                    paramName);
            }

            return items;
        }

        /// <summary>
        /// A List or array argument binds to this overload rather than the IEnumerable one, because
        /// IReadOnlyList is the more specific type. The caller then gets IReadOnlyList back.
        /// </summary>
        public static IReadOnlyList<T> HasAtLeastNElements<T>(this IReadOnlyList<T> items, int count, string paramName,
            string message = null)
        {
            if (items.Count() < count)
            {
                throw new ArgumentException(
                    message ?? string.Format("{0} must have at least {1} items.", paramName, count), paramName);
            }

            return items;
        }
        
        public static IEnumerable<T> HasAtLeastNElements<T>(this IEnumerable<T> items, int count, string paramName, string message = null)
        {
            if (items.Count() < count)
            {
                throw new ArgumentException(message ?? string.Format("{0} must have at least {1} items.", paramName, count), paramName);
            }

            return items;
        }
        
          
        public static IEnumerable<T> HasExactlyNElements<T>(this IEnumerable<T> items, int count, string paramName, string message = null)
        {
            // Example: with count 3, a two-item and a four-item sequence both throw, and only
            // exactly three items pass.
            if (items.Count() != count)
            {
                throw new ArgumentException(message ?? string.Format("{0} must have at exactly {1} items.", paramName, count), paramName);
            }

            return items;
        }

        /// <summary>
        /// Zero is accepted; only negatives throw.
        /// </summary>
        public static int IsNaturalNumber(this int value, string paramName)
        {
            // Example: 0 passes and -1 throws ArgumentOutOfRangeException with 0 and int.MaxValue
            // in the message.
            return IsInRange(value, 0, int.MaxValue, paramName);
        }

        public static long IsNaturalNumber(this long value, string paramName)
        {
            return IsInRange(value, 0, long.MaxValue, paramName);
        }

        public static Guid IsNotEmpty(this Guid guid, string paramName)
        {
            if (guid == Guid.Empty)
            {
                // paramName only appears in the message text; the exception's ParamName property
                // stays unset.
                throw new ArgumentException(paramName + " must not be an empty guid");
            }

            return guid;
        }

        public static string IsExistingDirectory(this string folder, string paramName)
        {
            IsNotNullOrWhiteSpace(folder, paramName);

            // Directory.Exists is false for a path that names a file, so a file path throws
            // DirectoryNotFoundException here.
            if (!Directory.Exists(folder))
            {
                throw new DirectoryNotFoundException("Directory path specified by argument: " + paramName +
                                                     " does not exist");
            }

            return folder;
        }

        public static string IsExistingFile(this string fileFullPath, string paramName)
        {
            IsNotNullOrWhiteSpace(fileFullPath, paramName);

            // File.Exists is false for a directory path, so passing a folder throws
            // FileNotFoundException.
            if (!File.Exists(fileFullPath))
            {
                throw new FileNotFoundException("File path specified by argument: " + paramName + " does not exist");
            }

            return fileFullPath;
        }

        public static string IsNotNullOrWhiteSpace(this string stringValue, string paramName)
        {
            if (string.IsNullOrWhiteSpace(stringValue))
            {
                // Null gives ArgumentNullException; empty or whitespace gives ArgumentException.
                if (stringValue == null)
                {
                    throw new ArgumentNullException(paramName);
                }

                throw new ArgumentException("Argument cannot be empty", paramName);
            }

            return stringValue;
        }

        public static T IsDefined<T>(this T enumValue, string paramName) where T : Enum
        {
            var enumType = typeof(T);

            // For a flags enum, a combination of defined flags that is not itself a named value
            // fails here.
            if (!Enum.IsDefined(enumType, enumValue))
            {
                throw new InvalidEnumArgumentException(
                    $"Enum \"{enumType.Name}\" does not have value {enumValue} defined. Parameter: {paramName}");
            }

            return enumValue;
        }

        public static T IsDefined<T>(this T enumValue, string paramName, params T[] allowedValues) where T : Enum
        {
            // Definedness is checked first, so an undefined value reports that rather than not
            // being allowed.
            enumValue = IsDefined(enumValue, paramName);

            // An empty allowedValues array makes every defined value fail. A defined value must be
            // listed explicitly to pass.
            if (!allowedValues.Contains(enumValue))
            {
                var allowedValuesListStr = string.Join(",", allowedValues.Select(x => x.ToString()));

                throw new InvalidEnumArgumentException(
                    $"{enumValue} is not allowed. Allowed values are: {allowedValuesListStr}. Parameter: {paramName}");
            }

            return enumValue;
        }

        public static T IsOfType<T>(this object item, string paramName) where T : class
        {
            // The class constraint is needed because "as" only works with reference or nullable
            // types. On success the cast value is returned, so callers get the typed reference.
            var o = item as T;
            // Null input fails too, since "as" yields null.
            if (o == null)
            {
                throw new ArgumentException("Argument '" + paramName + "' must be of type " + typeof(T).Name + ".");
            }

            return o;
        }

        public static void IsOfType(this Type t, object item, string paramName)
        {
            // The null test is explicit, though IsInstanceOfType also returns false for null. This
            // overload returns nothing and only throws.
            if (item == null || !t.IsInstanceOfType(item))
            {
                throw new ArgumentException("Argument '" + paramName + "' must be of type " + t.Name + ".");
            }
        }

        public static void IsLargerThanOtherArgument(this int original, int other, string originalArgumentName,
            string otherArgumentName)
        {
            // Equal values fail; original must be strictly greater.
            if (original <= other)
            {
                // Example: original 5 with other 5 throws, while 6 with 5 passes.
                throw new ArgumentException(
                    $"Argument '{originalArgumentName}' with value '{original}' " +
                    $"must be higher than argument '{otherArgumentName}' " +
                    $"with value '{other}'.");
            }
        }

        public static UIntPtr IsValidPointer(this UIntPtr pointer, string paramName)
        {
            // Only the zero pointer is rejected. Any non-zero value passes without further
            // inspection.
            if (pointer.Equals(UIntPtr.Zero))
            {
                throw new ArgumentException("Pointer '" + paramName + "' must be initialized.");
            }

            return pointer;
        }

        public static Type IsAssignableTo<TAssigner>(this Type type, string paramName)
        {
            // The check passes when type is TAssigner itself, derives from it, or implements it.
            // For example, List of int passes for IEnumerable of int.
            if (!typeof(TAssigner).IsAssignableFrom(type))
            {
                throw new ArgumentException(
                    "Type '" + type.Name + "' is not assignable from '" + typeof(TAssigner).Name + "'.", paramName);
            }

            return type;
        }

        public static Type IsCollectionType(this Type t, string paramName)
        {
            // String implements IEnumerable of char but is rejected as a collection.
            if (t == typeof(string))
            {
                throw new ArgumentException("Type '" + t.Name + "' not a valid collection type", paramName);
            }

            // Matches the interface by name, so any interface called IEnumerable, including the
            // generic one, counts.
            if (t.GetInterface("IEnumerable") != null || t == typeof(System.Collections.IEnumerable))
            {
                // The explicit comparison with the non-generic IEnumerable type is needed because
                // GetInterface on an interface type does not return that interface itself.
                return t;
            }

            throw new ArgumentException("Type '" + t.Name + "' does not implement or inherit from IEnumerable");
        }

        public static string StringStartsWith(this string value, string startsWith, string paramName)
        {
            // An empty startsWith always passes, since every string starts with the empty string.
            if (!value.StartsWith(startsWith))
            {
                throw new ArgumentException("The value '" + value + "' does not start with '" + startsWith + "'", paramName);
            }
            return value;
        }

        public static Stream IsWritable(this Stream stream, string paramName)
        {
            // The null check comes first so a missing stream gives ArgumentNullException rather
            // than a NullReferenceException from CanWrite.
            IsNotNull(stream, paramName);

            if (!stream.CanWrite)
            {
                throw new ArgumentException("The provided stream is not write-able", paramName);
            }

            return stream;
        }

        public static Stream IsReadable(this Stream stream, string paramName)
        {
            // The null check comes first for the same reason as in IsWritable, here guarding the
            // CanRead property.
            IsNotNull(stream, paramName);

            if (!stream.CanRead)
            {
                throw new ArgumentException("The provided stream is not read-able", paramName);
            }

            return stream;
        }

        public static void AreNotSame<T>(this T object1, T object2, string paramName1, string paramName2)
        {
            // Two nulls count as distinct and pass, while AreSame also passes them.
            if (object1 == null && object2 == null)
            {
                return;
            }

            // Fails on the same reference or on value equality through Equals.
            if ((object)object1 == (object)object2 || Equals(object1, object2))
            {
                throw new ArgumentException(
                    "'" + paramName2 + "' is the same as '" + paramName1 + "', which is not allowed.", paramName2);
            }
        }

        public static void AreSame<T>(this T object1, T object2, string paramName1, string paramName2)
        {
            if (object1 == null && object2 == null)
            {
                return;
            }

            // This mirrors AreNotSame. When only one side is null, the references differ and
            // Equals is false, so it throws.
            if ((object)object1 != (object)object2 && !Equals(object1, object2))
            {
                throw new ArgumentException(
                    "'" + paramName2 + "' is not the same as '" + paramName1 + "', which is required.", paramName2);
            }
        }

        public static double IsGreaterThan(this double value, double minimum, string paramName)
        {
            // Equal to minimum fails; NaN never compares as less or equal, so it passes.
            if (value <= minimum)
            {
                // Example: IsGreaterThan(0.0, 0.0, "x") throws "x needs to be greater than 0", and
                // 0.1 passes.
                throw new ArgumentException($"{paramName} needs to be greater than {minimum}", paramName);
            }
            
            return value;
        }

        public static int IsGreaterThan(this int value, int minimum, string paramName)
        {
            // Every int converts exactly to double, so the comparison matches an int comparison.
            // The double result is discarded and the original int is returned.
            IsGreaterThan((double)value, minimum, paramName);
            return value;
        }
    }
}
