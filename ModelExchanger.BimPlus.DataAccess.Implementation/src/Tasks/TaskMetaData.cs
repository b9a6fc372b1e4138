using System;
using System.Threading;
using System.Threading.Tasks;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Tasks
{
    /// <summary>
    ///     Defines a task for asynchronous processing of BIM+ DataAccess Service. Use it,
    ///     to define and parameterize the task.
    /// </summary>
    public sealed class TaskMetaData<TResult>
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="TaskMetaData{TResult}"/> class.
        /// </summary>
        /// <param name="typeOfObjectBeingProcessed">Defines the type of the objects being processed.</param>
        /// <param name="amountOfObjectsBeingProcessed">Defines the amount of objects being processed.</param>
        /// <param name="taskToExecute">Defines the task.</param>
        public TaskMetaData(Type typeOfObjectBeingProcessed,
                            int amountOfObjectsBeingProcessed,
                            Func<CancellationToken, Task<TResult>> taskToExecute)
        {
            // The delegate is stored rather than run, so nothing executes until a caller invokes
            // it with its own cancellation token.
            Task = taskToExecute;
            TypeOfObjectBeingProcessed = typeOfObjectBeingProcessed;
            // The count is used only for the description in ToString and is not checked against
            // what the task actually processes.
            AmountOfObjectsBeingProcess = amountOfObjectsBeingProcessed;
        }

        /// <summary>
        ///     Gets the task.
        /// </summary>
        public Func<CancellationToken, Task<TResult>> Task { get; }

        /// <summary>
        ///     Gets the type of the objects being processed.
        /// </summary>
        public Type TypeOfObjectBeingProcessed { get; }

        /// <summary>
        ///     Gets the amount of object being processed.
        /// </summary>
        public int AmountOfObjectsBeingProcess { get; }

        /// <summary>
        ///     Gets a string that represents this instance.
        /// </summary>
        /// <returns>A string that represents this instance.</returns>
        public override string ToString()
        {
            // Reads the Name of the stored type, so it needs a non-null type; the constructor does
            // not check this.
            return $"Task processing {AmountOfObjectsBeingProcess} '{TypeOfObjectBeingProcessed.Name}' objects.";
        }
    }
}
