/*
 * Tracks whether a spreadsheet row is valid and whether it is empty. Statuses for parts of a row
 * can be folded together into one.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Readers.Infrastructure
{
    internal sealed class RowStatus
    {
        public RowStatus(bool isValid = true, bool isEmpty = false)
        {
            this.IsValid = isValid;
            this.IsEmpty = isEmpty;
        }

        public bool IsValid { get; private set; }

        public bool IsEmpty { get; private set; }

        /// <summary>
        /// Combines with logical AND on both flags: one invalid part makes the whole row invalid,
        /// and the row counts as empty only while every merged part is empty.
        /// </summary>
        public void ModifyValues(RowStatus otherStatus)
        {
            this.IsValid = this.IsValid && otherStatus.IsValid;
            this.IsEmpty = this.IsEmpty && otherStatus.IsEmpty;
        }
    }
}
