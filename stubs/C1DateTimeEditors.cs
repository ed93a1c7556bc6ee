// Stand-in for the ComponentOne WPF date and time editors (C1.WPF.DateTimeEditors.4), which no
// registry serves. It holds only what MainWindow uses, built from plain WPF controls.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Calendar = System.Windows.Controls.Calendar;

namespace C1.WPF
{
    /// <summary>
    /// In this stub, C1MaskedTextBox is a plain TextBox with nothing added, so it applies no input
    /// mask, unlike the ComponentOne control, which restricts and formats typed text by its Mask
    /// property.
    /// </summary>
    public class C1MaskedTextBox : TextBox
    {
    }
}

namespace C1.WPF.DateTimeEditors
{
    internal static class EditMenu
    {
        /// <summary>
        /// The edit menu of both editors, set on the editor and on its text box so that a right-click
        /// opens this menu and not the text box's own.
        /// </summary>
        internal static void Attach(Control editor, C1MaskedTextBox text)
        {
            var menu = new ContextMenu();
            foreach (var command in new[] { ApplicationCommands.Undo, ApplicationCommands.Redo,
                ApplicationCommands.Cut, ApplicationCommands.Copy, ApplicationCommands.Paste })
            {
                menu.Items.Add(new MenuItem { Command = command, CommandTarget = text });
            }
            editor.ContextMenu = menu;
            text.ContextMenu = menu;
        }
    }

    public class C1DatePicker : ContentControl
    {
        private readonly C1MaskedTextBox text = new C1MaskedTextBox();
        private readonly Calendar calendar = new Calendar();
        private readonly Popup popup = new Popup { StaysOpen = false };
        private DateTime? date;

        public C1DatePicker()
        {
            Focusable = false;
            var button = new Button { Content = "...", Focusable = false };
            button.Click += delegate { IsDropDownOpen = true; };
            popup.Child = calendar;
            popup.Opened += delegate { calendar.MoveFocus(new TraversalRequest(FocusNavigationDirection.First)); };
            calendar.SelectedDatesChanged += delegate
            {
                if (calendar.SelectedDate.HasValue)
                    text.Text = calendar.SelectedDate.Value.ToString(CustomFormat, CultureInfo.InvariantCulture);
            };
            // Bubbling, so that MainWindow's PreviewKeyDown still sees the drop-down open.
            AddHandler(KeyDownEvent, new KeyEventHandler(OnKeyDown), true);

            var panel = new DockPanel();
            DockPanel.SetDock(button, Dock.Right);
            panel.Children.Add(button);
            panel.Children.Add(popup);
            panel.Children.Add(text);
            Content = panel;
            EditMenu.Attach(this, text);
        }

        public string CustomFormat { get; set; }

        public bool IsDropDownOpen
        {
            get { return popup.IsOpen; }
            set { popup.IsOpen = value; }
        }

        public void FinalizeEditing()
        {
            DateTime typed;
            if (DateTime.TryParseExact(text.Text, CustomFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out typed))
                date = typed;
            text.Text = date.HasValue ? date.Value.ToString(CustomFormat, CultureInfo.InvariantCulture) : string.Empty;
            calendar.SelectedDate = date;
        }

        public override string ToString()
        {
            return text.Text;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && IsDropDownOpen)
            {
                calendar.SelectedDate = calendar.SelectedDate ?? calendar.DisplayDate;
                IsDropDownOpen = false;
                text.Focus();
                e.Handled = true;
            }
        }
    }

    public class C1TimeEditor : ContentControl
    {
        private readonly C1MaskedTextBox text = new C1MaskedTextBox();

        public C1TimeEditor()
        {
            Focusable = false;
            text.LostKeyboardFocus += delegate
            {
                DateTime time;
                if (DateTime.TryParse(text.Text, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out time))
                    text.Text = time.ToString(CustomFormat, CultureInfo.InvariantCulture);
            };
            Content = text;
            EditMenu.Attach(this, text);
        }

        public string CustomFormat { get; set; }
    }
}
