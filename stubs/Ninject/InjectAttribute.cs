// Stand-in for Ninject's Ninject.InjectAttribute (marks constructors and properties to inject; see README).
using System;

namespace Ninject
{
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class InjectAttribute : Attribute
    {
    }
}
