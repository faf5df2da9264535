using Ninject;

namespace Zallanex.Infrastructure
{
    /// <summary>
    /// The service locator: the kernel the start scene builds, and a shortcut to resolve from it.
    /// </summary>
    public static class NiftyInsert
    {
        public static IKernel Container { get; set; }

        /// <summary>
        /// Throws a NullReferenceException until Container is assigned; both setup services assign
        /// it in SetupIoC.
        /// </summary>
        public static T Get<T>()
        {
            return Container.Get<T>();
        }
    }
}
