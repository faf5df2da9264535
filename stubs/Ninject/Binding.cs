// Stand-in for Ninject's Ninject.Planning.Bindings.IBinding and the fluent Ninject.Syntax interfaces (see README).
using System;
using Ninject.Planning.Bindings;

namespace Ninject.Planning.Bindings
{
    public interface IBinding
    {
        Type Service { get; }
        bool IsConditional { get; }
        bool IsImplicit { get; }
    }

    internal class Binding : IBinding
    {
        public Binding(Type service, bool isImplicit)
        {
            Service = service;
            Implementation = service;
            IsImplicit = isImplicit;
        }

        public Type Service { get; private set; }
        /// <summary>
        /// Always false here, since this stub has no When conditions; Ninject's binding is
        /// conditional once a condition is set.
        /// </summary>
        public bool IsConditional { get { return false; } }
        public bool IsImplicit { get; private set; }
        public Type Implementation { get; set; }
        public bool IsConstant { get; set; }
        public bool IsSingleton { get; set; }
        public object Instance { get; set; }
        public bool HasInstance { get; set; }
    }
}

namespace Ninject.Syntax
{
    public interface IBindingToSyntax<T>
    {
        IBindingWhenInNamedWithOrOnSyntax<T> To<TImplementation>() where TImplementation : T;
        IBindingWhenInNamedWithOrOnSyntax<T> ToSelf();
        IBindingWhenInNamedWithOrOnSyntax<T> ToConstant(T value);
    }

    public interface IBindingWhenInNamedWithOrOnSyntax<T>
    {
        /// <summary>
        /// Returns nothing in this stub, so nothing can be chained after it; Ninject's
        /// InSingletonScope returns the next fluent syntax.
        /// </summary>
        void InSingletonScope();
    }

    internal class BindingBuilder<T> : IBindingToSyntax<T>, IBindingWhenInNamedWithOrOnSyntax<T>
    {
        readonly Binding binding_;

        public BindingBuilder(Binding binding)
        {
            binding_ = binding;
        }

        public IBindingWhenInNamedWithOrOnSyntax<T> To<TImplementation>() where TImplementation : T
        {
            binding_.Implementation = typeof(TImplementation);
            return this;
        }

        public IBindingWhenInNamedWithOrOnSyntax<T> ToSelf()
        {
            binding_.Implementation = typeof(T);
            return this;
        }

        public IBindingWhenInNamedWithOrOnSyntax<T> ToConstant(T value)
        {
            binding_.IsConstant = true;
            binding_.Instance = value;
            binding_.HasInstance = true;
            return this;
        }

        public void InSingletonScope()
        {
            binding_.IsSingleton = true;
        }
    }
}
