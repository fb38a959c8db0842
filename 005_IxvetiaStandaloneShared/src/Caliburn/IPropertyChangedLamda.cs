/*
 * Declares raising a property-change notification for a property picked out by a lambda
 * expression.
 */
using System;
using System.Linq.Expressions;

namespace Ixvetia.Standalone.Shared.Caliburn
{
    public interface IPropertyChangedLamda
    {
        void NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property);
    }
}
