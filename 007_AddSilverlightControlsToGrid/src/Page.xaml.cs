/*
 * Builds a small sign-in form in code inside FormLayoutGrid, which InitializeComponent loads from
 * XAML. The constructor first adds two columns and four rows, then places the controls in those
 * cells. Row 0 holds a user name label and text box, and row 1 a password label and password box.
 * Row 2 holds a Sign-in button in the second column, and row 3 an empty label across both columns.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace AddSilverlightControlsToGrid
{
    public partial class Page : UserControl
    {
        public Page()
        {
            // Required to initialize variables
            InitializeComponent();

            GenerateColumnsForGridControl();

            AddControlsToGrid();
        }

        private void GenerateColumnsForGridControl()
        {
            ColumnDefinition column = new ColumnDefinition();
            // Auto sizes the first column to its widest label, while the second column is fixed at
            // 150 pixels for the inputs.
            column.Width = GridLength.Auto;
            this.FormLayoutGrid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(150, GridUnitType.Pixel);
            this.FormLayoutGrid.ColumnDefinitions.Add(column);


            RowDefinition row = new RowDefinition();
            // The single-argument GridLength constructor gives a pixel size, so all four rows are
            // 50 pixels high whether or not GridUnitType.Pixel is written.
            row.Height = new GridLength(50);
            this.FormLayoutGrid.RowDefinitions.Add(row);

            row = new RowDefinition();
            row.Height = new GridLength(50);
            this.FormLayoutGrid.RowDefinitions.Add(row);

            row = new RowDefinition();
            row.Height = new GridLength(50, GridUnitType.Pixel);
            this.FormLayoutGrid.RowDefinitions.Add(row);

            row = new RowDefinition();
            row.Height = new GridLength(50);
            this.FormLayoutGrid.RowDefinitions.Add(row);
        }

        private void AddControlsToGrid()
        {
            TextBlock label = new TextBlock();
            label.Text = "User Name: ";
            label.VerticalAlignment = VerticalAlignment.Center;
            this.FormLayoutGrid.Children.Add(label);

            // Grid.SetRow and SetColumn set attached properties, so this method calls them both
            // before and after adding a child.
            Grid.SetRow(label, 0);
            Grid.SetColumn(label, 0);

            TextBox textBox = new   TextBox();
            // Each input is 30 pixels high inside a 50-pixel row.
            textBox.Height = 30;
            Grid.SetRow(textBox, 0);
            Grid.SetColumn(textBox, 1);
            this.FormLayoutGrid.Children.Add(textBox);

            label = new TextBlock();
            label.Text = "Password: ";
            label.VerticalAlignment = VerticalAlignment.Center;
            
            this.FormLayoutGrid.Children.Add(label);

            Grid.SetRow(label, 1);
            Grid.SetColumn(label, 0);

            PasswordBox passwordBox = new PasswordBox();
            passwordBox.Height = 30;
            this.FormLayoutGrid.Children.Add(passwordBox);

            Grid.SetRow(passwordBox, 1);
            Grid.SetColumn(passwordBox, 1);
                        
            Button button = new Button();
            button.Content = "Sign-in";
            button.Height = 30;
            this.FormLayoutGrid.Children.Add(button);

            // The button sits only in column 1, under the inputs, which leaves column 0 of row 2
            // empty.
            Grid.SetRow(button, 2);
            Grid.SetColumn(button, 1);

            // This label gets no text here, and spanning both columns of row 3 gives it the full
            // width of the form.
            label = new TextBlock();
            label.VerticalAlignment = VerticalAlignment.Center;
            
            this.FormLayoutGrid.Children.Add(label);

            Grid.SetRow(label, 3);
            Grid.SetColumnSpan(label, 2);
       
            
        }
    }
}
