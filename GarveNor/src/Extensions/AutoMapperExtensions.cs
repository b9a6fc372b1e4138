using System;
using System.Collections.Generic;
using AutoMapper;
using GarveNor.CodeContracts;
using GarveNor.Mappers;

namespace GarveNor.Extensions
{
  /// <summary>
  /// The objects already mapped in one operation travel with the mapping as an
  /// <see cref="IReferenceDictionary"/> under the "ReferenceDictionary" item; these helpers read
  /// and fill it.
  /// </summary>
  public static class AutoMapperExtensions
  {
    internal const string ReferenceDictionaryKey = "ReferenceDictionary";

    public static T GetReferenceObject<T>(this ResolutionContext context, string nameOfObject) where T : IHasName
      => context.GetReferenceDictionary().GetReferenceObject<T>(nameOfObject);

    public static T SafeGetReferenceObject<T>(this ResolutionContext context, string nameOfObject) where T : IHasName
      => context.GetReferenceDictionary().SafeGetReferenceObject<T>(nameOfObject);

    public static T GetDerivedReferenceObject<T>(this ResolutionContext context, string nameOfObject) where T : IHasName
      => context.GetReferenceDictionary().GetDerivedReferenceObject<T>(nameOfObject);

    public static IReadOnlyList<T> GetItemsFor<T>(this ResolutionContext context, IEnumerable<string> names) where T : IHasName
      => context.GetReferenceDictionary().GetItemsFor<T>(names);

    public static IReadOnlyList<IHasName> GetAllItems(this ResolutionContext context)
      => context.GetReferenceDictionary().GetAllItems();

    public static void AddItemToDictionary<T>(this ResolutionContext context, T item) where T : IHasName
      => context.GetReferenceDictionary().AddItem(item);

    /// <summary>
    /// Options for a nested Map call that get a copy of this context's mapped objects; a nested
    /// map otherwise starts without them.
    /// </summary>
    public static Action<IMappingOperationOptions> CopyReferenceDictionary(this ResolutionContext context)
    {
      var items = context.GetAllItems();
      return options => options.SetReferenceDictionary(items);
    }

    /// <summary>
    /// Gives the mapping a new reference dictionary holding the given items.
    /// </summary>
    public static void SetReferenceDictionary(this IMappingOperationOptions options, IEnumerable<IHasName> items)
    {
      Guard.IsNotNull(items, nameof(items));

      var referenceDictionary = new ReferenceDictionary();
      foreach (var item in items)
      {
        referenceDictionary.AddItem(item);
      }

      options.Items[ReferenceDictionaryKey] = referenceDictionary;
    }

    /// <summary>
    /// Adds every mapped destination to the reference dictionary, under its name or the key given.
    /// </summary>
    public static IMappingExpression<TSource, TDestination> AddDestinationItemToDictionary<TSource, TDestination>(
      this IMappingExpression<TSource, TDestination> expression, Func<TDestination, string> keyExpression = null)
      where TDestination : IHasName
    {
      return expression.AfterMap((source, destination, context) => context.GetReferenceDictionary().AddItem(destination, keyExpression));
    }

    /// <summary>
    /// Destination members without a matching source member are left alone instead of failing
    /// configuration validation; matching members are still mapped.
    /// </summary>
    public static IMappingExpression<TSource, TDestination> IgnoreAllUnmapped<TSource, TDestination>(
      this IMappingExpression<TSource, TDestination> expression)
    {
      return expression.ValidateMemberList(MemberList.None);
    }

    /// <summary>
    /// Maps no destination member unless the source meets the condition.
    /// </summary>
    public static IMappingExpression<TSource, TDestination> PreCondition<TSource, TDestination>(
      this IMappingExpression<TSource, TDestination> expression, Func<TSource, bool> condition)
    {
      expression.ForAllMembers(options => options.PreCondition(condition));
      return expression;
    }

    private static IReferenceDictionary GetReferenceDictionary(this ResolutionContext context)
    {
      if (context.Items.TryGetValue(ReferenceDictionaryKey, out var referenceDictionary) && referenceDictionary is IReferenceDictionary dictionary)
      {
        return dictionary;
      }

      throw new InvalidOperationException($"The mapping was not given an {nameof(IReferenceDictionary)} under the '{ReferenceDictionaryKey}' item.");
    }
  }
}
