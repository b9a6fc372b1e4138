using ModelExchanger.AdvanceDesign.DataAccess.Contracts;
using ModelExchanger.AdvanceDesign.DataAccess.Models;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations
{
    /// <summary>
    /// A common configuration for <see cref="IAdvanceDesignObjectConfiguration"/> objects.
    /// </summary>
    /// <typeparam name="TObject">The type of export object.</typeparam>
    /// <seealso cref="IAdvanceDesignObjectConfiguration" />
    /// <seealso cref="AdvanceDesignObjectConfiguration{TObject}" />
    public abstract class AdvanceDesignObjectCommonConfiguration<TObject> : AdvanceDesignObjectConfiguration<TObject>
        where TObject : AdvanceDesignModuleObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdvanceDesignObjectCommonConfiguration{TObject}"/> class.
        /// </summary>
        public AdvanceDesignObjectCommonConfiguration()
        {
            // Name always comes from the first column, index 0, unless a subclass maps it again.
            Property(advanceDesignObject => advanceDesignObject.Name).HasPosition(0);
        }
    }
}
