// Stand-in for Ninject's Ninject.IKernel, IInitializable (called once a new instance is injected), ActivationException and Ninject.Modules.INinjectModule (see README).
using System;
using Ninject.Syntax;

namespace Ninject
{
    public interface IKernel
    {
        IBindingToSyntax<T> Bind<T>();
        IBindingToSyntax<T> Rebind<T>();
        T Get<T>();
        void Inject(object instance);
    }

    public interface IInitializable
    {
        void Initialize();
    }

    public class ActivationException : Exception
    {
        public ActivationException(string message) : base(message)
        {
        }
    }
}

namespace Ninject.Modules
{
    public interface INinjectModule
    {
        void OnLoad(IKernel kernel);
    }
}
