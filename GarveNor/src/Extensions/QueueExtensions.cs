/*
 * Moves all items of another queue, in order, onto this queue's end, emptying the other.
 */
using System.Collections.Generic;

namespace GarveNor.Extensions
{
  public static class QueueExtensions
  {
    public static void Merge<T>(this Queue<T> queue, Queue<T> other)
    {
      while (other.Count > 0)
      {
        queue.Enqueue(other.Dequeue());
      }
    }
  }
}
