/*
 * Reports progress of an operation, identified by a transaction Guid, as a percentage. Start gives
 * 0, Stop gives 100, and Progress passes the given value through unchanged.
 */
using System;
using GarveNor.CodeContracts;

namespace GarveNor.Events
{
  public sealed class ProgressEvent : BaseEvent
  {
    public ProgressEvent(Guid transactionId, double percentage)
    {
      TransactionId = transactionId;
      Percentage = percentage;
    }

    public Guid TransactionId { get; set; }

    public double Percentage { get; set; }

    public static ProgressEvent Start(Guid transactionId) => new ProgressEvent(transactionId, 0);
    public static ProgressEvent Stop(Guid transactionId) => new ProgressEvent(transactionId, 100);
    public static ProgressEvent Progress(Guid transactionId, double percentage) => new ProgressEvent(transactionId, percentage);
  }
}
