/*
 * Turns a whole stream into a model. It opens the shared wrapper and reads one section at a time.
 * For each section whose path the configurator maps to a type, the reader registered for that
 * configuration's section type builds objects, which are merged into the running model. Sections
 * with no mapped type are still consumed, so the loop always advances.
 */
namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Readers
{
    using ModelExchanger.AdvanceDesign.DataAccess.Contracts;
    using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Interfaces;
    using ModelExchanger.AdvanceDesign.DataAccess.Models;
    using System.IO;
    using static GarveNor.CodeContracts.Guard;

    /// <summary>
    /// <see cref="IAdvanceDesignFileReader"/> implementation.
    /// </summary>
    public sealed class AdvanceDesignFileReader : IAdvanceDesignFileReader
    {
        private readonly IAdvanceDesignSectionReaderRepository readerRepository;
        private readonly IAdvanceDesignWrapper wrapper;

        private readonly IAdvanceDesignObjectConfigurator objectConfigurator;
        private readonly IAdvanceDesignModelService modelService;

        public AdvanceDesignFileReader(
            IAdvanceDesignSectionReaderRepository readerRepository,
            IAdvanceDesignWrapper wrapper,
            IAdvanceDesignObjectConfigurator objectConfigurator,
            IAdvanceDesignModelService modelService)
        {
            this.readerRepository = readerRepository.IsNotNull(nameof(readerRepository));
            this.wrapper = wrapper.IsNotNull(nameof(wrapper));

            this.objectConfigurator = objectConfigurator.IsNotNull(nameof(objectConfigurator));
            this.modelService = modelService.IsNotNull(nameof(modelService));
        }

        /// <inheritdoc/>
        public AdvanceDesignModel Read(Stream stream)
        {
            stream.IsReadable(nameof(stream));

            this.wrapper.Open(stream);

            // Starting from an empty model means a stream with no imported sections returns no
            // objects and no validation results.
            AdvanceDesignModel model = new AdvanceDesignModel(new Models.Interfaces.IAdvanceDesignObject[0], new GarveNor.FluentValidation.ValidationResult[0]);
            while (!this.wrapper.EndOfStream)
            {
                this.wrapper.ReadSection();

                // The lookup key is the full dotted path, such as "A.X", not only the last header
                // name.
                System.Type configType = this.objectConfigurator.GetTypeFromSection(this.wrapper.CurrentSection);
                if (configType != null)
                {
                    model = this.Read(configType, model);
                }
            }

            return model;
        }

        private AdvanceDesignModel Read(System.Type type, AdvanceDesignModel model)
        {
            Contracts.IAdvanceDesignObjectConfiguration config = this.objectConfigurator.GetConfiguration(type);
            // Configurations with Import turned off leave the model unchanged.
            if (!config.Import)
            {
                return model;
            }

            IAdvanceDesignSectionReader sectionReader = this.readerRepository.Get(config.SectionType);

            // Reading happens only when the current path and the configured section match exactly,
            // by ordinal comparison.
            if (this.wrapper.CurrentSection.Equals(config.Section))
            {
                model = this.modelService.Merge(model, sectionReader.Read(this.wrapper, type));
            }

            return model;
        }
    }
}
