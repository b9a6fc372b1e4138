using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// A project of a team, with what the signed-in user may do in it.
    /// </summary>
    public class BimPlusApiProject
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public BimPlusApiRights Rights { get; set; }
    }
}
