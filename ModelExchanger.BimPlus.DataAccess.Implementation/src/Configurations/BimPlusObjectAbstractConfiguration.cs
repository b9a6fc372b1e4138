/*
 * Base configuration for models that implement IBimPlusObject: it maps Name and Id to fixed
 * content attribute ids before the derived constructor runs. A derived class, such as the
 * deleted-object configuration, then adds its type and element type on top.
 */
using System;
using System.Linq.Expressions;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations
{
    public abstract class BimPlusObjectAbstractConfiguration<T> : BimPlusObjectConfiguration<T> where T : class, IBimPlusObject
    {
        protected BimPlusObjectAbstractConfiguration()
        {
            // The property lambdas are built by hand from the interface getters, because T is only
            // known to implement IBimPlusObject.
            var objectParameter = Expression.Parameter(typeof(T), "x");
            Property(Expression.Lambda<Func<T, string>>(Expression.Property(objectParameter, typeof(IBimPlusObject).GetMethod("get_Name")), objectParameter))
                .HasContentAttributeId(MapperConstants.Name);
            objectParameter = Expression.Parameter(typeof(T), "x");
            // A fresh parameter is used for the second lambda; each object read without an id gets
            // a Guid of its own.
            Property(Expression.Lambda<Func<T, Guid>>(Expression.Property(objectParameter, typeof(IBimPlusObject).GetMethod("get_Id")), objectParameter))
                .HasContentAttributeId(MapperConstants.AdmId).HasDefaultValue(Guid.NewGuid);
        }
    }
}
