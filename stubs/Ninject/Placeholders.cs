// Stand-in for Ninject namespaces the game only imports (Parameters, Activation, Resolvers, Util); see README.
namespace Ninject.Parameters
{
    internal interface IParameter
    {
    }
}

namespace Ninject.Activation
{
    internal interface IContext
    {
    }
}

namespace Ninject.Planning.Bindings.Resolvers
{
    internal interface IBindingResolver
    {
    }
}

namespace Ninject.Util
{
    internal static class Placeholder
    {
    }
}
