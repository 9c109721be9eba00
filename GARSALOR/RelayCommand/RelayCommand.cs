/*
 * Turns a required execute delegate and an optional can-execute predicate into a WPF ICommand that
 * bound controls can invoke.
 */
using System;
using System.Windows.Input;

namespace GARSALOR.RelayCommand
{
  public class RelayCommand : ICommand
  {
    private readonly Action<object> _execute;
    private readonly Predicate<object> _canExecute;

    public RelayCommand(Action<object> execute,
       Predicate<object> canExecute)
    {
      if (execute == null)
        throw new ArgumentNullException("execute");
      _execute = execute;
      _canExecute = canExecute;
    }

    public RelayCommand(Action<object> execute) : this(execute, null)
    {}

    public event EventHandler CanExecuteChanged
    {
      // Subscribers go to CommandManager.RequerySuggested, so WPF re-queries CanExecute on its own
      // input and focus changes.
      add { CommandManager.RequerySuggested += value; }
      remove { CommandManager.RequerySuggested -= value; }
    }

    public bool CanExecute(object parameter)
    {
      // With no predicate, the command is always enabled.
      return _canExecute == null ? true : _canExecute(parameter);
    }

    public void Execute(object parameter)
    {
      _execute(parameter);
    }
  }
}
