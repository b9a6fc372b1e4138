/*
 * Read-only flags for what the user may do in one project; all five are set once in the
 * constructor and have no setters, so a rights object never changes after it is built.
 */
namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// Immutable set of the signed-in user's rights in one project.
    /// </summary>
    public sealed class BimPlusApiRights
    {
        /// <summary>
        /// All five arguments are bools in the same order as the properties, so swapping two of
        /// them still compiles.
        /// </summary>
        public BimPlusApiRights(bool projectAdmin, bool projectDelete, bool projectEdit, bool modelsCreate, bool modelsViewAll)
        {
            ProjectAdmin = projectAdmin;
            ProjectDelete = projectDelete;
            ProjectEdit = projectEdit;
            ModelsCreate = modelsCreate;
            ModelsViewAll = modelsViewAll;
        }

        public bool ProjectAdmin { get; }
        public bool ProjectDelete { get; }
        public bool ProjectEdit { get; }
        public bool ModelsCreate { get; }
        public bool ModelsViewAll { get; }
    }
}
