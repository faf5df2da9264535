/*
 * View model contract: property change notification plus a read-only display name.
 */
using System;
using System.ComponentModel;

namespace TalriTec.Mvvm
{
  public interface IViewModel : INotifyPropertyChanged
  {
    String DisplayName { get; }
  }
}
