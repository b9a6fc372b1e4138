/*
 * Turns a lambda body such as x => x.Order.Lines[2].Price into a dotted path string or a list of
 * property parts. ParseExpression handles one node: it reports the member found through a callback
 * and returns the expression that member was read from. The callers loop until it returns null.
 * The walk starts at the last member, so both callers reverse their results to get root-first
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace GarveNor.Extensions
{
  public static class ExpressionExtensions
  {
    public static string GetExpressionPathAsString<T>(this Expression<T> expression)
    {
      var result = new List<string>();
      var e = expression.Body;
      while (e != null)
      {
        // For x.Order.Lines[2].Price the passes add "Price", then "Lines[2]", then "Order", then
        // reach x and stop, giving "Order.Lines[2].Price" after the reverse.
        e = ParseExpression(e, (memberExpression, isCollection, collectionIndex) =>
        {
          if (isCollection == true)
          {
            result.Add($"{memberExpression.Member.Name}[{collectionIndex}]");
          }
          else
          {
            result.Add(memberExpression.Member.Name);
          }
        });
      }
      result.Reverse();
      return string.Join(".", result);
    }

    public static List<ExpressionPartInfo> GetExpressionParts<T>(this Expression<T> expression)
    {
      var result = new List<ExpressionPartInfo>();
      var e = expression.Body;
      var count = 0;
      while (e != null)
      {
        // count is 0 only on the first pass, so IsTarget marks the final member the expression
        // selects; Property is null when that member is a field rather than a property.
        e = ParseExpression(e, (memberExpression, isCollection, collectionIndex) => { result.Add(new ExpressionPartInfo(memberExpression.Member as PropertyInfo) { IsTarget = count == 0, IsCollection = isCollection, CollectionIndex = collectionIndex }); });
        count++;
      }

      result.Reverse();
      return result;
    }

    private static Expression ParseExpression(Expression e, Action<MemberExpression, bool, int> callback)
    {
      if (e is MemberExpression memberExpression)
      {
        callback(memberExpression, false, -1);
        return memberExpression.Expression;
      }

      //collections detection
      if (e is BinaryExpression binaryExpression)
      {
        //this is a 'cast' reference to the item
        if (binaryExpression.Left is MemberExpression member)
        {
          //this is a reference to the object
          if (binaryExpression.Right is ConstantExpression constant)
          {
            // Array indexing such as x.Items[3] arrives as an ArrayIndex binary node whose right
            // side holds the constant index.
            callback(member, true, (int) constant.Value);
            return member.Expression;
          }
        }
      }
      else if (e is UnaryExpression unaryExpression)
      {
        //this is a reference to the object contained in the MemberExpression but we do not know the index
        if (unaryExpression.Operand is MemberExpression member)
        {
          // A unary node such as a Convert around a member is unwrapped, and the member is
          // reported as a plain part without an index.
          callback(member, false, -1);
          return member.Expression;
        }
      }
      else if (e is MethodCallExpression methodCallExpression)
      {
        //the MethodCallExpression calls the Item property getter
        // which is how we know this is a reference to an item by index
        if (methodCallExpression.Method.Name == "get_Item")
        {
          if (methodCallExpression.Arguments.Count == 1)
          {
            if (methodCallExpression.Arguments[0] is ConstantExpression constant && constant.Value is int)
            {
              if (methodCallExpression.Object is MemberExpression member)
              {
                // Only constant int indexes are recognised here, so an index taken from a variable
                // ends the walk at this node.
                callback(member, true, (int) constant.Value);
                return member.Expression;
              }

            }
          }
        }
      }

      // Any other node, including the lambda parameter itself, ends the walk.
      return null;
    }

    public sealed class ExpressionPartInfo
    {
      public ExpressionPartInfo(PropertyInfo property)
      {
        Property   = property;
        IsTarget = false;
      }

      public PropertyInfo Property { get; set; }

      public bool IsTarget { get; set; }

      public bool IsCollection { get; set; }

      public int CollectionIndex { get; set; }
    }
  }
}
