/*
 * Validates one spreadsheet row that describes a rigid-member connection. The constructor reads
 * the import configuration for the row type. It then registers a whole-object rule that splits the
 * reference columns using each column's configured separator and passes the pieces to one of three
 * connection checks: node first, then 1D members, then 2D members. Each check reports problems
 * through the shared FluentValidation context as failures that carry a property name and an error
 * code. Shared type and constraint rules follow, along with one resistance rule for each
 * translation and rotation axis.
 */
using System;
using System.Linq;
using GarveNor;
using GarveNor.CodeContracts;
using GarveNor.FluentConfiguration;
using GarveNor.Mappers;
using GarveNor.FluentValidation;
using FluentValidation;
using FluentValidation.Results;
using FluentValidation.Validators;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.StructuralElements
{
    /// <summary>
    /// Each failure's property name is a plain string such as "Node" or "Edges", and its error code
    /// is either "NotNullValidator" for a missing value or "ERR_VALUE_NOT_ALLOWED" for a disallowed
    /// one.
    /// </summary>
    public sealed class ExcelRelConnectsRigidMemberValidator : ExcelBaseValidator<ExcelRelConnectsRigidMember>
    {
        /// <summary>
        /// Templates with placeholders are filled through string.Format, with the kind of object
        /// being connected to, such as "node" or "1D member".
        /// </summary>
        private const string SingleMember2DAllowedWhenConnectingWithMessage =
            "Only a single 2D member can be provided when connecting with a {0}.";

        private const string RequiredTypesWhenConnectingWithMessage = "{0} must be provided when connecting with a {1}.";

        private const string AnyNodeOr1DMemberOr2DMemberIsRequiredMessage =
            "You must provide a node, 1D member or 2D member with edge or internal edge, two 1D members or two 2D members with edge or internal edge.";

        private const string EdgeOrInternalEdgeNotProvidedMessage =
            "You must provide an edge or internal edge of the provided 2D member.";

        private const string OnlyOneAllowedMessage = "You can only provide a single {0} when connecting with a {1}.";
        private const string Maximum2AllowedMessage = "You can only provide a maximum of two {0}.";
        private const string DuplicateNotAllowedMessage = "You must provide two different {0}.";

        private const string NoValueAllowedWhenTwoExistsMessage =
            "You can not provide a value for {0} when there are already two {1}.";

        /// <summary>
        /// Set once in the constructor and read only by GetSeparator. It may hold null, which
        /// GetSeparator handles through its null-conditional chain.
        /// </summary>
        private readonly IExcelObjectConfiguration configuration;

        public ExcelRelConnectsRigidMemberValidator(IEnumMapper enumMapper,
            IExcelObjectConfigurator objectConfigurator) : base(enumMapper)
        {
            // The guard runs before GetConfiguration is called on objectConfigurator.
            Guard.IsNotNull(objectConfigurator, nameof(objectConfigurator));
            
            configuration =
                objectConfigurator.GetConfiguration(typeof(ExcelRelConnectsRigidMember));

            // A single custom rule over the whole row lets the checks compare several columns at
            // once and attach failures to any of them, rather than to one property.
            RuleFor(x => x)
                .Custom((instance, ctx) =>
                    {
                        string node = instance.Node;
                        // A null, empty or whitespace-only cell becomes an empty array, so Length
                        // 0 means "not provided". Split keeps empty pieces, so "A;" gives two
                        // entries, "A" and "".
                        string[] members2D = string.IsNullOrWhiteSpace(instance.Members2D)
                            ? new string[] { }
                            : instance.Members2D.Split(GetSeparator(nameof(instance.Members2D)));
                        string[] edges = string.IsNullOrWhiteSpace(instance.Edges)
                            ? new string[] { }
                            : instance.Edges.Split(GetSeparator(nameof(instance.Edges)));
                        string[] internalEdges = string.IsNullOrWhiteSpace(instance.InternalEdges)
                            ? new string[] { }
                            : instance.InternalEdges.Split(GetSeparator(nameof(instance.InternalEdges)));
                        string[] members1D = string.IsNullOrWhiteSpace(instance.Members1D)
                            ? new string[] { }
                            : instance.Members1D.Split(GetSeparator(nameof(instance.Members1D)));

                        // A node is a single reference and is not split. Only its presence matters
                        // here.
                        bool hasValueNode = !string.IsNullOrWhiteSpace(node);
                        bool hasValueMember2D = members2D.Length > 0;
                        bool hasValueMember1D = members1D.Length > 0;

                        // With no node, no 2D member and no 1D member, the same message is
                        // attached to all three columns so each one is flagged. The return skips
                        // the connection checks, which would only add noise.
                        if (!hasValueNode && !hasValueMember2D && !hasValueMember1D)
                        {
                            ctx.AddFailure(new ValidationFailure("Node", AnyNodeOr1DMemberOr2DMemberIsRequiredMessage)
                                { ErrorCode = "NotNullValidator" });
                            ctx.AddFailure(new ValidationFailure("Members2D",
                                    AnyNodeOr1DMemberOr2DMemberIsRequiredMessage)
                                { ErrorCode = "NotNullValidator" });
                            ctx.AddFailure(new ValidationFailure("Members1D",
                                    AnyNodeOr1DMemberOr2DMemberIsRequiredMessage)
                                { ErrorCode = "NotNullValidator" });
                            return;
                        }

                        // The order of these branches sets the priority. A filled node always
                        // wins. 1D members are checked only when the node is empty, and 2D members
                        // only when both others are empty. Each branch returns, so exactly one
                        // check runs per row.
                        if (hasValueNode)
                        {
                            ValidatePossibleConnectionsWithNode(members2D, edges, internalEdges, members1D, ctx);
                            return;
                        }

                        if (hasValueMember1D)
                        {
                            ValidatePossibleConnectionsWith1DMember(node, members2D, edges, internalEdges, members1D,
                                ctx);
                            return;
                        }

                        if (hasValueMember2D)
                        {
                            ValidatePossibleConnectionsWith2DMember(node, members2D, edges, internalEdges, members1D,
                                ctx);
                            return;
                        }
                    }
                );

            // The row type and the nullable Pressure and RotationalStiffnessPerLength types are
            // passed as type arguments to the shared extension rules, together with the enum
            // mapper held by the base validator.
            this.ValidateTypes<ExcelRelConnectsRigidMember, Pressure?, RotationalStiffnessPerLength?>(EnumMapper);
            this.ValidateConstraint<ExcelRelConnectsRigidMember, Pressure?, RotationalStiffnessPerLength?>(EnumMapper);

            // The lambda maps the axis type cell to a constraint type through the enum mapper and
            // asks whether a resistance is needed. The callback given to Validate writes null into
            // the model's resistance property, so this rule can change the row as well as judge
            // it. The remaining five axes repeat this pattern with their own type and resistance
            // properties.
            RuleFor(model => model.TranslationXResistance).SetValidator(
                CreateRequiredWhenValidator((model, mapper) =>
                    model.TranslationXType.GetConstraintType(mapper).NeededResistance()
                        .Validate(() => model.TranslationXResistance = null)));

            RuleFor(model => model.TranslationYResistance).SetValidator(
                CreateRequiredWhenValidator((model, mapper) =>
                    model.TranslationYType.GetConstraintType(mapper).NeededResistance()
                        .Validate(() => model.TranslationYResistance = null)));

            RuleFor(model => model.TranslationZResistance).SetValidator(
                CreateRequiredWhenValidator((model, mapper) =>
                    model.TranslationZType.GetConstraintType(mapper).NeededResistance()
                        .Validate(() => model.TranslationZResistance = null)));

            RuleFor(model => model.RotationXResistance).SetValidator(
                CreateRequiredWhenValidator((model, mapper) =>
                    model.RotationXType.GetConstraintType(mapper).NeededResistance()
                        .Validate(() => model.RotationXResistance = null)));

            RuleFor(model => model.RotationYResistance).SetValidator(
                CreateRequiredWhenValidator((model, mapper) =>
                    model.RotationYType.GetConstraintType(mapper).NeededResistance()
                        .Validate(() => model.RotationYResistance = null)));

            RuleFor(model => model.RotationZResistance).SetValidator(
                CreateRequiredWhenValidator((model, mapper) =>
                    model.RotationZType.GetConstraintType(mapper).NeededResistance()
                        .Validate(() => model.RotationZResistance = null)));
        }

        /// <summary>
        /// Handles a node connection: the node must be joined to exactly one 1D member, or to
        /// exactly one 2D member identified by exactly one edge or exactly one internal edge.
        /// </summary>
        private void ValidatePossibleConnectionsWithNode(string[] members2D, string[] edges, string[] internalEdges,
            string[] members1D, ValidationContext<ExcelRelConnectsRigidMember> ctx)
        {
            bool hasValueMembers2D = members2D.Length > 0;
            bool hasValueEdges = edges.Length > 0;
            bool hasValueInternalEdges = internalEdges.Length > 0;
            bool hasValueMembers1D = members1D.Length > 0;
            
            // Both groups filled and both groups empty fail alike. For example, Members1D "B1"
            // with Members2D "P1" puts the same failure on both columns.
            if (hasValueMembers1D && hasValueMembers2D || 
                !hasValueMembers1D && !hasValueMembers2D)
            {
                ctx.AddFailure(new ValidationFailure("Members1D",
                        string.Format(RequiredTypesWhenConnectingWithMessage,
                            "a 1D member or a 2D member with edge or internal edge", "node"))
                    { ErrorCode = "NotNullValidator" });
                ctx.AddFailure(new ValidationFailure("Members2D",
                        string.Format(RequiredTypesWhenConnectingWithMessage,
                            "a 1D member or a 2D member with edge or internal edge", "node"))
                    { ErrorCode = "NotNullValidator" });
            }

            // The edge checks apply only when a 2D member is given, since edges identify a side of
            // that member.
            if (hasValueMembers2D)
            {
                if (members2D.Length > 1)
                    ctx.AddFailure(new ValidationFailure("Members2D",
                            string.Format(SingleMember2DAllowedWhenConnectingWithMessage, "node"))
                        { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });

                // Exactly one of the two edge columns must be filled. Edges "E1" with
                // InternalEdges "I1" fails, and so do two empty columns.
                if (!hasValueEdges && 
                    !hasValueInternalEdges || 
                    hasValueEdges && 
                    hasValueInternalEdges)
                {
                    ctx.AddFailure(new ValidationFailure("Edges", EdgeOrInternalEdgeNotProvidedMessage)
                        { ErrorCode = "NotNullValidator" });
                    ctx.AddFailure(new ValidationFailure("InternalEdges", EdgeOrInternalEdgeNotProvidedMessage)
                        { ErrorCode = "NotNullValidator" });
                }

                // Reported separately from the either-or test, so "E1;E2" with no internal edge
                // passes that test but fails here.
                if (hasValueEdges && edges.Length > 1)
                    ctx.AddFailure(new ValidationFailure("Edges",
                            string.Format(OnlyOneAllowedMessage, "edge", "node"))
                        { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });

                if (hasValueInternalEdges && internalEdges.Length > 1)
                    ctx.AddFailure(new ValidationFailure("InternalEdges",
                            string.Format(OnlyOneAllowedMessage, "internal edge", "node"))
                        { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });
            }


            // Checked outside the 2D block, so two 1D members are reported even when a 2D member
            // was also given.
            if (hasValueMembers1D && members1D.Length > 1)
                ctx.AddFailure(new ValidationFailure("Members1D",
                        string.Format(OnlyOneAllowedMessage, "1D member", "node"))
                    { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });
        }

        /// <summary>
        /// Handles a 1D-member connection, which is reached only when the node column is empty. Two
        /// 1D members form a complete connection by themselves. One 1D member needs a node or a
        /// single 2D member with one edge.
        /// </summary>
        private void ValidatePossibleConnectionsWith1DMember(string node, string[] members2D, string[] edges,
            string[] internalEdges, string[] members1D, ValidationContext<ExcelRelConnectsRigidMember> ctx)
        {
            bool hasValueNode = !string.IsNullOrWhiteSpace(node);
            bool hasValueMembers2D = members2D.Length > 0;
            bool hasValueEdges = edges.Length > 0;
            bool hasValueInternalEdges = internalEdges.Length > 0;

            // There is no return after this failure, so three or more members continue into the
            // single-member checks below.
            if (members1D.Length > 2)
                ctx.AddFailure(new ValidationFailure("Members1D",
                        string.Format(Maximum2AllowedMessage, "1D members"))
                    { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });

            // With exactly two members, the pair is treated as the whole connection and nothing
            // else may be filled. The return skips the single-member rules.
            if (members1D.Length == 2)
            {
                // Distinct uses ordinal string equality, so "B1;B1" collapses to one value and
                // fails, while "b1;B1" counts as two different members.
                if (members1D.Distinct().Count() == 1)
                    ctx.AddFailure(new ValidationFailure("Members1D",
                            string.Format(DuplicateNotAllowedMessage, "1D members"))
                        { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });

                if (hasValueMembers2D)
                    ctx.AddFailure(new ValidationFailure("Members2D",
                            string.Format(NoValueAllowedWhenTwoExistsMessage, "2D members", "1D members"))
                        { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });

                if (hasValueNode)
                    ctx.AddFailure(new ValidationFailure("Node",
                            string.Format(NoValueAllowedWhenTwoExistsMessage, "Node", "1D members"))
                        { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });

                return;
            }

            // Exactly one partner is required. Both empty and both filled are flagged on Node and
            // Members2D together.
            if (!hasValueNode && !hasValueMembers2D || hasValueNode && hasValueMembers2D)
            {
                ctx.AddFailure(new ValidationFailure("Node",
                        string.Format(RequiredTypesWhenConnectingWithMessage,
                            "A node or one 2D member with edge or internal edge", "1D member"))
                    { ErrorCode = "NotNullValidator" });
                ctx.AddFailure(new ValidationFailure("Members2D",
                        string.Format(RequiredTypesWhenConnectingWithMessage,
                            "A node or one 2D member with edge or internal edge", "1D member"))
                    { ErrorCode = "NotNullValidator" });
            }

            // These rules are the same as in the node case, with "1D member" in place of "node" in
            // the messages.
            if (hasValueMembers2D)
            {
                if (members2D.Length > 1)
                    ctx.AddFailure(new ValidationFailure("Members2D",
                            string.Format(SingleMember2DAllowedWhenConnectingWithMessage, "1D member"))
                        { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });

                // The same either-or rule for the two edge columns as in the node check.
                if (hasValueEdges && hasValueInternalEdges || !hasValueEdges && !hasValueInternalEdges)
                {
                    ctx.AddFailure(new ValidationFailure("Edges", EdgeOrInternalEdgeNotProvidedMessage)
                        { ErrorCode = "NotNullValidator" });
                    ctx.AddFailure(new ValidationFailure("InternalEdges", EdgeOrInternalEdgeNotProvidedMessage)
                        { ErrorCode = "NotNullValidator" });
                }

                if (hasValueEdges && edges.Length > 1)
                    ctx.AddFailure(new ValidationFailure("Edges",
                            string.Format(OnlyOneAllowedMessage, "edge", "1D member"))
                        { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });

                if (hasValueInternalEdges && internalEdges.Length > 1)
                    ctx.AddFailure(new ValidationFailure("InternalEdges",
                            string.Format(OnlyOneAllowedMessage, "internal edge", "1D member"))
                        { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });
            }
        }
        
        /// <summary>
        /// Handles 2D-member connections, which are reached only when the node and 1D member
        /// columns are empty. Two different 2D members are joined through two edges drawn from the
        /// edge columns, in any mix.
        /// </summary>
        private void ValidatePossibleConnectionsWith2DMember(string node, string[] members2D, string[] edges,
            string[] internalEdges, string[] members1D, ValidationContext<ExcelRelConnectsRigidMember> ctx)
        {
            bool hasValueEdges = edges.Length > 0;
            bool hasValueInternalEdges = internalEdges.Length > 0;
            bool hasValueNode = !string.IsNullOrWhiteSpace(node);
            bool hasValueMember1D = members1D.Length > 0;

            // More than two members gets this failure only, because the later branches test for
            // exactly two and exactly one.
            if (members2D.Length > 2)
                ctx.AddFailure(new ValidationFailure("Members2D",
                        string.Format(Maximum2AllowedMessage, "2D members"))
                    { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });

            if (members2D.Length == 2)
            {
                // "P1;P1" collapses to one distinct value and is reported as a duplicate.
                if (members2D.Distinct().Count() == 1)
                    ctx.AddFailure(new ValidationFailure("Members2D",
                            string.Format(DuplicateNotAllowedMessage, "2D members"))
                        { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });

                // This nesting means the failure is added only when both edge columns are empty.
                if (!hasValueEdges)
                {
                    if (!hasValueInternalEdges)
                    {
                        ctx.AddFailure(new ValidationFailure("Edges", EdgeOrInternalEdgeNotProvidedMessage)
                            { ErrorCode = "NotNullValidator" });
                        ctx.AddFailure(new ValidationFailure("InternalEdges", EdgeOrInternalEdgeNotProvidedMessage)
                            { ErrorCode = "NotNullValidator" });
                    }
                }

                // This flags a mix that goes over two in total, such as edges "E1;E2" with
                // internal edge "I1", on both columns.
                if (edges.Length >= 2 && hasValueInternalEdges || 
                    internalEdges.Length >= 2 && hasValueEdges)
                {
                    ctx.AddFailure(new ValidationFailure("Edges",
                            "You can only provide two edges or two internal edges or one of each.")
                        { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });
                    ctx.AddFailure(new ValidationFailure("InternalEdges",
                            "You can only provide two edges or two internal edges or one of each.")
                        { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });
                }

                // This flags exactly one edge reference in total, such as internal edge "I1"
                // alone, so a second one is requested. One edge plus one internal edge passes both
                // this test and the one above.
                if (!hasValueEdges && internalEdges.Length == 1 || 
                    edges.Length == 1 && !hasValueInternalEdges)
                {
                    ctx.AddFailure(new ValidationFailure("Edges",
                            "You must provide an edge or an additional internal edge.")
                        { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });
                    ctx.AddFailure(new ValidationFailure("InternalEdges",
                            "You must provide an edge or an additional internal edge.")
                        { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });
                }

                // Returning here keeps the single-member rule below from also running for a pair.
                return;
            }

            if (members2D.Length == 1)
            {
                if (!hasValueNode || !hasValueMember1D)
                    ctx.AddFailure(new ValidationFailure("Members2D",
                            "You must provide another 2D member or a node or a 1D member")
                        { ErrorCode = "NotNullValidator" });
            }
        }

        /// <summary>
        /// Looks up the column by its property name in the row configuration and returns its
        /// separator. It falls back to ';' when the configuration, its property list or the
        /// matching entry is missing. SingleOrDefault throws if two entries share the same name.
        /// For example, with no configuration "B1;B2" splits into "B1" and "B2".
        /// </summary>
        private char GetSeparator(string name)
        {
            return configuration?.Properties
                       ?.SingleOrDefault(x => x.PropertyName == name)?.ReferencesSeparator ?? ';';
        }
    }
}
