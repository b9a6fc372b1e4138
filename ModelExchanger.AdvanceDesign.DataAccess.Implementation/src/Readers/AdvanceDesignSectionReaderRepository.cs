using GarveNor.CodeContracts;
using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Interfaces;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Readers
{
    /// <summary>
    /// The repository that returns <see cref="IAdvanceDesignSectionReader"/> objects.
    /// </summary>
    /// <seealso cref="IAdvanceDesignSectionReaderRepository"/>
    public sealed class AdvanceDesignSectionReaderRepository : IAdvanceDesignSectionReaderRepository
    {
        private readonly IEnumerable<IAdvanceDesignSectionReader> readers;

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvanceDesignSectionReaderRepository"/> class.
        /// </summary>
        /// <param name="readers">The <see cref="IAdvanceDesignSectionReader"/> objects to use.</param>
        public AdvanceDesignSectionReaderRepository(IEnumerable<IAdvanceDesignSectionReader> readers)
        {
            this.readers = Guard.IsNotNull(readers, nameof(readers));
        }

        /// <summary>
        /// Gets a <see cref="IAdvanceDesignSectionReader"/> that will read the data from a sheet into
        /// the appropriate type.
        /// </summary>
        /// <param name="type">
        /// The type of <see cref="AdvanceDesignSectionType"/> that the returned
        /// <see cref="IAdvanceDesignSectionReader"/> will read.
        /// </param>
        /// <returns>
        /// The <see cref="IAdvanceDesignSectionReader"/> that can read the data of a <see cref="AdvanceDesignModel"/>
        /// for <paramref name="type"/>.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Thrown when <paramref name="type"/> does not match an <see cref="AdvanceDesignSectionType"/> value.
        /// </exception>
        public IAdvanceDesignSectionReader Get(AdvanceDesignSectionType type)
        {
            // Undefined enum values are rejected here, so the default branch below is reached only
            // if a value is added to the enum without a case.
            Guard.IsDefined(type, nameof(type));

            switch (type)
            {
                case AdvanceDesignSectionType.AdvanceDesignSection:
                    // Single throws when no reader of this type is registered or when more than
                    // one is, so exactly one of each must be injected.
                    return readers.Single(reader => reader is AdvanceDesignSectionReader);

                case AdvanceDesignSectionType.InformationSection:
                    return readers.Single(reader => reader is AdvanceDesignInformationSectionReader);

                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, "Invalid AdvanceDesignSectionType value.");
            }
        }
    }
}
