using System;
using System.Reflection;

namespace TalriTec.EventModel
{
    /// <summary>
    /// Refers to a subscriber's delegate: strongly when the subscriber asks to be kept alive, else weakly, so that a
    /// subscriber nothing else holds (a destroyed view model) is collected and its subscription ends.
    /// </summary>
    public class DelegateReference : IDelegateReference
    {
        private readonly Delegate delegate_;
        private readonly WeakReference target_;
        private readonly MethodInfo method_;
        private readonly Type delegateType_;

        public DelegateReference(Delegate @delegate, bool keepReferenceAlive)
        {
            if (@delegate == null)
            {
                throw new ArgumentNullException("delegate");
            }
            // A static method has no target to lose, so it is kept strongly whatever was asked.
            if (keepReferenceAlive || @delegate.Target == null)
            {
                delegate_ = @delegate;
                return;
            }
            target_ = new WeakReference(@delegate.Target);
            method_ = @delegate.Method;
            delegateType_ = @delegate.GetType();
        }

        /// <summary>
        /// The delegate, or null once its target was collected.
        /// </summary>
        public Delegate Target
        {
            get
            {
                if (delegate_ != null)
                {
                    return delegate_;
                }
                object target = target_.Target;
                // A new delegate is built on each read, equal to the one given.
                return target == null ? null : Delegate.CreateDelegate(delegateType_, target, method_);
            }
        }
    }
}
