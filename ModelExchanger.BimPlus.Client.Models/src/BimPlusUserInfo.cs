/*
 * Immutable pair of a user's Guid and email address, set once by the constructor.
 */
using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    public sealed class BimPlusUserInfo
    {
        public BimPlusUserInfo(Guid userId, string email)
        {
            UserId = userId;
            Email = email;
        }

        public Guid UserId { get; }
        public string Email { get; }
    }
}
