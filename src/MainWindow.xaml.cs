/*
 * Sets up a date field and a time field, and lets Return close the window once they hold a value;
 * right-click opens each field's context menu, and Undo and Redo are turned off.
 */
using System.Windows;
using System.Windows.Input;

namespace WpfApplication2
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        
        public MainWindow()
        {
            InitializeComponent();
            // Two-digit day and month, four-digit year; HH below is a 24-hour clock.
            this.startDate.CustomFormat = "dd/MM/yyyy";
            this.startTime.CustomFormat = "HH:mm:ss";
        }

        private void HandleCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Command == ApplicationCommands.Undo || e.Command == ApplicationCommands.Redo)
            {
                e.CanExecute = false;
                // Marking the query handled keeps the commands disabled; other commands pass
                // through.
                e.Handled = true;
            }
        }

        private void startDate_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While Alt is held, WPF reports Key.System in e.Key, so the real key is in
            // e.SystemKey.
            if (Keyboard.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.F)
                startDate.FinalizeEditing();

            // Return is ignored while the drop-down is open; editing is finalized before closing
            // to commit the typed value.
            if (e.Key == Key.Return && !startDate.IsDropDownOpen && !string.IsNullOrEmpty(startDate.ToString()))
            {
                startDate.FinalizeEditing();
                this.Close();
            }
        }

        private void startDate_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            startDate.ContextMenu.IsOpen = true;
            startDate.ContextMenu.PlacementTarget = startDate;
        }

        private void startTime_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            startTime.ContextMenu.IsOpen = true;
            startTime.ContextMenu.PlacementTarget = startTime;
        }

        private void startTime_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && !string.IsNullOrEmpty(((C1.WPF.C1MaskedTextBox)e.OriginalSource).Text))
            {
                this.Close();
            }
        }
    }
}
