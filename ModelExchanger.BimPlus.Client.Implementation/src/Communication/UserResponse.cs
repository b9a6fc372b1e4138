using System;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// The signed-in user.
    /// </summary>
    internal sealed class UserResponse
    {
        public Guid Id { get; set; }
        public string Email { get; set; }
    }
}
