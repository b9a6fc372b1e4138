/*
 * Flattens an exception chain into one string for display, starting with the outer message and
 * then walking down through the inner exceptions.
 */
using System;
using System.Text;

namespace ModelExchanger.Tools.GUI.Extensions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Gets all exception messages as a concated string
        /// </summary>
        /// <param name="e">Exception</param>
        public static string GetMessages(this Exception e)
        {
            // A null exception yields an empty string instead of throwing.
            if (e == null)
            {
                return string.Empty;
            }
            
            var errorStringBuilder = new StringBuilder(e.Message);

            var exception = e.InnerException;
            while (exception != null)
            {
                // Each inner message gets a "--> " prefix and ends with a line break.
                errorStringBuilder.AppendLine("--> " + exception.Message);
                exception = exception.InnerException;
            }

            return errorStringBuilder.ToString();
        }
    }
}
