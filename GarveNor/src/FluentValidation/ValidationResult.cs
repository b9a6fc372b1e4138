/*
 * Holds the validation messages found for one identified object at one severity, and turns a list
 * of such results into a text report. Format nests the output three levels deep: by severity, then
 * by the identifier's ObjectGrouping, then by ObjectName, or ObjectIdentifier when ObjectName is
 * null. Each message line is indented under its node.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using GarveNor.CodeContracts;

namespace GarveNor.FluentValidation
{
	public sealed class ValidationResult
	{
		public IObjectIdentifier Identifier { get; }
		public IReadOnlyCollection<IValidationMessage> ValidationResults { get; }
		public ValidationMessageSeverity Severity { get; }

		public ValidationResult(IObjectIdentifier identifier, IReadOnlyCollection<IValidationMessage> validationMessages, ValidationMessageSeverity severity = ValidationMessageSeverity.Error)
		{
			Guard.IsNotNull(validationMessages, nameof(validationMessages));
			Guard.IsDefined(severity, nameof(severity));

			ValidationResults = validationMessages;
			Severity = severity;
			Identifier = identifier;
		}

		/// <summary>
		/// Wraps the single message in a one-element array, so both constructors store the same
		/// shape.
		/// </summary>
		public ValidationResult(IObjectIdentifier identifier, IValidationMessage validationMessage, ValidationMessageSeverity severity = ValidationMessageSeverity.Error)
			: this(identifier, new[] {validationMessage}, severity) { }

		public override string ToString()
		{
			// Each message becomes "-> message", and the lines are joined with newlines under the
			// grouping and "- name:" lines.
			string[] validationMessagesJoined = ValidationResults.Select(x => "-> " + x.DefaultErrorMessage)
																 .ToArray();

			string aggregatedMessages = string.Join(Environment.NewLine, validationMessagesJoined);

			return $"{Identifier.ObjectGrouping}" + Environment.NewLine + $"- {Identifier.ObjectName}:" + Environment.NewLine + aggregatedMessages;
		}

		public static string Format(IReadOnlyList<ValidationResult> validationResults)
		{
			StringBuilder formattedResults = new StringBuilder();

			// Severity sections are sorted by the enum's underlying value; grouping and name
			// blocks keep the order in which they first appear in the input.
			IOrderedEnumerable<KeyValuePair<ValidationMessageSeverity, IEnumerable<IGrouping<string, ValidationResult>>>> groupedValidationResults =
				validationResults
					.GroupBy(x => x.Severity)
					.ToDictionary(x => x.Key, y => y.GroupBy(z => z.Identifier.ObjectGrouping))
					.OrderBy(x => x.Key);

			// Empty input gives an empty string with no headers.
			if (!groupedValidationResults.Any())
				return string.Empty;

			foreach (var validationCategoryResults in groupedValidationResults)
			{
				// For example, Error gives the header line "[ERROR]".
				formattedResults.AppendLine("[" + validationCategoryResults.Key.ToString().ToUpper() + "]");
				var categoryResults = validationCategoryResults.Value;

				foreach (var fileResults in categoryResults)
				{
					formattedResults.AppendLine(fileResults.Key); // filename
					// Results for the same object name within one grouping merge into one block,
					// even when they come from different ValidationResult instances.
					var groupedFileResults = fileResults.GroupBy(x => x.Identifier.ObjectName ?? x.Identifier.ObjectIdentifier)
														.ToArray();

					foreach (var messageNode in groupedFileResults) // type
					{
						formattedResults.AppendLine("\t- " + messageNode.Key + ":"); // name of the model node

						IEnumerable<string> messages = messageNode.SelectMany(x => x.ValidationResults)
																  .Select(x => x.DefaultErrorMessage);
						foreach (string message in messages) // error messages
						{
							formattedResults.AppendLine("\t\t -> " + message);
						}
					}
				}

				// A blank line closes each severity section.
				formattedResults.AppendLine();
			}

			return formattedResults.ToString();
		}
	}
}
