/*
 * Base class that raises PropertyChanged for derived classes and can check property names in debug
 * builds.
 */
using System.ComponentModel;
using System.Diagnostics;

namespace TalriTec.Infrastructure
{
    public class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        public NotifyPropertyChangedBase()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;
        
        protected bool ThrowOnInvalidPropertyName { get; set; }

        /// <summary>
        /// Calls are compiled out unless the symbol Debug is defined. An unknown name throws only
        /// when ThrowOnInvalidPropertyName is set; otherwise nothing happens.
        /// </summary>
        [Conditional("Debug")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string name)
        {
            if (TypeDescriptor.GetProperties(this)[name] == null)
            {
                string message = "Invalid property name: " + name;

                if (this.ThrowOnInvalidPropertyName)
                {
                    throw new System.ArgumentException(message, name);
                }
            }
        } // VerifyPropertyName
        
        protected virtual void RaisePropertyChangedEvent(string propertyName)
        {
            // Reads the event once into a local, so a handler removed between the null check and
            // the call cannot cause a null invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        } // RaisePropertyChangedEvent
    } // NotifyPropertyChangedBase                
} // TalriTec.Infrastructure
