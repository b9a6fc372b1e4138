/*
 * Checks that a colour validator, attached to each collection item through a nested validator,
 * clears a whitespace-only colour to null and still reports the model as valid.
 */
using System.Collections.Generic;
using FluentValidation;
using GarveNor.FluentValidation;
using GarveNor.FluentValidation.Validators;
using Xunit;

namespace ModelExchanger.Tests.GarveNor
{
    public class ColorFormatValidatorTests
    {
        private class Member
        {
            public string Color { get; set; }
        }

        private class Model
        {
            public List<Member> Members { get; set; }
        }

        private class MemberValidator : AbstractValidator<Member>
        {
            public MemberValidator() => RuleFor(m => m.Color).SetValidator(new ColorFormatValidator());
        }

        private class ModelValidator : AbstractValidator<Model>
        {
            public ModelValidator() => RuleForEach(m => m.Members).SetValidator(new MemberValidator());
        }

        [Fact]
        public void BlankColourOfACollectionItemIsClearedAndPasses()
        {
            // A single space counts as blank; the later assertion on member.Color shows the
            // validator writes the cleared value back to this same item.
            var member = new Member { Color = " " };

            Assert.True(new ModelValidator().Validate(new Model { Members = new List<Member> { member } }).IsValid);
            Assert.Null(member.Color);
        }
    }
}
