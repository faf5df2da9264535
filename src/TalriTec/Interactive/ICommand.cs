/*
 * Command contract: run with a parameter, ask whether running is allowed, and announce changes to
 * that answer.
 */
using System;

namespace TalriTec.Interactive
{
  public interface ICommand
  {
    void Execute(object parameter);

    bool CanExecute(object parameter);

    event EventHandler CanExecuteChanged;
  }
}
