using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Linq;
using lightani.Properties;


namespace lightani
{
    /// <summary>
    /// Interaction logic for Options.xaml
    /// </summary>
    public partial class Options : Window
    {
        //Hardware potential limitatios
        const int maxNumberOfRowsNCols = 200;
        /// <summary>
        /// These are the upper bounds for the save checks; maxLedSize also caps Intensity.
        /// </summary>
        const int maxLedSize = 100;
        const int maxGridSize = 110;

        //Functions
        Functs fun = new Functs();

        public Options()
        {
            InitializeComponent();
            // Filling the color boxes fires their TextChanged handlers, which paint the preview
            // rectangles, so load has to run after InitializeComponent.
            load();
        }
            
        /// <summary>
        /// NUMERIC ONLY TEXTBOX
        /// </summary>


        private void NumericTextbox(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true drops the typed text, so only input that isTextNumber
            // accepts reaches the box.
            e.Handled = (!fun.isTextNumber(e.Text)); //validates based on what the user typed
        }

        private void hexaTextBox(object sender, TextCompositionEventArgs e)
        {
            // The color fields use the same filter, with isTextHex.
            e.Handled = (!fun.isTextHex(e.Text));
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            //Check if the value is empty
            if (tboxColumns.Text == "")
            {
                // Fields are checked top to bottom; the first failure shows its message and
                // returns, so nothing is saved until every check passes.
                MessageBox.Show("Please set the number of Columns"); //if yes, showcase message
                return;  //terminate current method
            }
            //Check if the max value is kept
            if (toInt(tboxColumns.Text) < 1 || toInt(tboxColumns.Text) > maxNumberOfRowsNCols)
            {
                // Text that does not parse comes back from toInt as int.MaxValue, which fails the
                // upper bound.
                MessageBox.Show("Please set the correct value for number of Columns (max " + maxNumberOfRowsNCols + ")");
                return;  //terminate current method
            }
            //Check if the value is empty
            if (tboxRows.Text == "")
            {
                MessageBox.Show("Please set the number of Rows"); //if yes, showcase message
                return;  //terminate current method
            }
            //Check if the max value is kept
            if (toInt(tboxRows.Text) < 1 || toInt(tboxRows.Text) > maxNumberOfRowsNCols)
            {
                MessageBox.Show("Please set the correct value for number of Rows (max " + maxNumberOfRowsNCols + ")");
                return;  //terminate current method
            }
            //Check if the value is empty
            if (tboxLedHeight.Text == "")
            {
                MessageBox.Show("Please set the LED height"); //if yes, showcase message
                return;  //terminate current method
            }
            //Check if the max value is kept
            if (toInt(tboxLedHeight.Text) < 1 || toInt(tboxLedHeight.Text) > maxLedSize)
            {
                MessageBox.Show("Please set the correct value for LED height (max " + maxLedSize + ")");
                return;  //terminate current method
            }
            //Check if the value is empty
            if (tboxLedWidth.Text == "")
            {
                MessageBox.Show("Please set the LED width"); //if yes, showcase message
                return;  //terminate current method
            }
            //Check if the max value is kept
            if (toInt(tboxLedWidth.Text) < 1 || toInt(tboxLedWidth.Text) > maxLedSize)
            {
                MessageBox.Show("Please set the correct value for LED width (max " + maxLedSize + ")");
                return;  //terminate current method
            }
            //Check if the value is empty
            if (tboxGridHeight.Text == "")
            {
                MessageBox.Show("Please set the Grid height"); //if yes, showcase message
                return;  //terminate current method
            }
            //Check if the max value is kept and greater than LED size
            if (toInt(tboxGridHeight.Text) < toInt(tboxLedHeight.Text)+10)
            {
                // LED height is already in 1-100 here, so adding 10 cannot overflow. At the LED
                // maximum of 100 the grid needs 110, exactly maxGridSize, so both limits can be
                // met together.
                MessageBox.Show("Grid height must be at least +10 LED height");
                return;  //terminate current method
            }
            if (toInt(tboxGridHeight.Text) < 1 || toInt(tboxGridHeight.Text) > maxGridSize)
            {
                MessageBox.Show("Please set the correct value for Grid height (max " + maxGridSize + ")");
                return;  //terminate current method
            }
            //Check if the value is empty
            if (tboxGridWidth.Text == "")
            {
                MessageBox.Show("Please set the Grid width"); //if yes, showcase message
                return;  //terminate current method
            }
            //Check if the max value is kept and greater than LED size
            if (toInt(tboxGridWidth.Text) < toInt(tboxLedWidth.Text) + 10)
            {
                // This is the same rule as for height: an LED width of 40 needs a grid width of at
                // least 50.
                MessageBox.Show("Grid width must be at least +10 LED width");
                return;  //terminate current method
            }
            if (toInt(tboxGridWidth.Text) < 1 || toInt(tboxGridWidth.Text) > maxGridSize)
            {
                MessageBox.Show("Please set the correct value for Grid width (max " + maxGridSize + ")");
                return;  //terminate current method
            }
            //Check if the value is empty
            if (tboxColorA.Text == "")
            {
                MessageBox.Show("Please set the Color A"); //if yes, showcase message
                return;  //terminate current method
            }
            if (tboxColorA.Text.Count() != 6)
            {
                // Only the length is checked; six characters give one hex pair each for red, green
                // and blue.
                MessageBox.Show("Wrong format of Color A (e.g. FFFFFF)");
                return;
            }
            //Check if the value is empty
            if (tboxColorB.Text == "")
            {
                MessageBox.Show("Please set the Color B"); //if yes, showcase message
                return;  //terminate current method
            }
            if (tboxColorB.Text.Count() != 6)
            {
                MessageBox.Show("Wrong format of Color B (e.g. FFFFFF)");
                return;
            }
            //Check if the value is empty
            if (tboxColorC.Text == "")
            {
                MessageBox.Show("Please set the Color C"); //if yes, showcase message
                return;  //terminate current method
            }
            if (tboxColorC.Text.Count() != 6)
            {
                MessageBox.Show("Wrong format of Color C (e.g. FFFFFF)");
                return;
            }
            //Check if the value is empty
            if (tboxNameA.Text == "")
            {
                MessageBox.Show("Please set the name of Color A"); //if yes, showcase message
                return;  //terminate current method
            }
            if (tboxNameA.Text.Count() > 25)
            {
                MessageBox.Show("Color A name too long (max 25 characters)");
                return;
            }
            //Check if the value is empty
            if (tboxNameB.Text == "")
            {
                MessageBox.Show("Please set the name of Color B"); //if yes, showcase message
                return;  //terminate current method
            }
            if (tboxNameB.Text.Count() > 25)
            {
                MessageBox.Show("Color B name too long (max 25 characters)");
                return;
            }
            //Check if the value is empty
            if (tboxNameC.Text == "")
            {
                MessageBox.Show("Please set the name of Color C"); //if yes, showcase message
                return;  //terminate current method
            }
            if (tboxNameC.Text.Count() > 25)
            {
                MessageBox.Show("Color C name too long (max 25 characters)");
                return;
            }
            //Check if the value is empty
            if (tboxScenarioPriority.Text == "")
            {
                MessageBox.Show("Please set the Scenario priority"); //if yes, showcase message
                return;  //terminate current method
            }
            if (toInt(tboxScenarioPriority.Text) > 255 || toInt(tboxScenarioPriority.Text) < 0)
            {
                // 0-255 is the range of one byte.
                MessageBox.Show("Scenario priority is not withing its range (0-255)");
                return;
            }
            //Check if the value is empty
            if (tboxCycleTime.Text == "")
            {
                MessageBox.Show("Please set the Cycle time"); //if yes, showcase message
                return;  //terminate current method
            }
            if (toInt(tboxCycleTime.Text) > 255 || toInt(tboxCycleTime.Text) < 1)
            {
                // Unlike priority, cycle time refuses zero.
                MessageBox.Show("Cycle time is not withing its range (1-255)");
                return;
            }
            //Check if the value is empty
            if (tboxGradient.Text == "")
            {
                MessageBox.Show("Please set the Gradient"); //if yes, showcase message
                return;  //terminate current method
            }
            if (toInt(tboxGradient.Text) > 65535 || toInt(tboxGradient.Text) < 0)
            {
                // 0-65535 is the range of an unsigned 16-bit value.
                MessageBox.Show("Gradient is not withing its range (0-65535)");
                return;
            }
            //Check if the value is empty
            if (tboxIntensity.Text == "")
            {
                MessageBox.Show("Please set the Intensity"); //if yes, showcase message
                return;  //terminate current method
            }
            if (toInt(tboxIntensity.Text) > maxLedSize || toInt(tboxIntensity.Text) < 0)
            {
                // The bound is maxLedSize, so the 0-100 in the message only holds while that
                // constant is 100.
                MessageBox.Show("Intensity is not withing its range (0-100)");
                return;
            }

            //Save the set of values
            save();
        }

        //Value of a numeric field; text that is no int is out of every range
        int toInt(string text)
        {
            // TryParse fails on empty text and on numbers too large for an int, such as
            // 99999999999; both become int.MaxValue and fail every upper bound check.
            return int.TryParse(text, out int value) ? value : int.MaxValue;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }


        //Save the settings
        void save()
        {

            // save runs from btnSave_Click only after every check has passed, so each numeric box
            // holds text that already parsed.
            Settings.Default.columns = Convert.ToInt32(tboxColumns.Text);
            Settings.Default.rows = Convert.ToInt32(tboxRows.Text);
            Settings.Default.ledH = Convert.ToInt32(tboxLedHeight.Text);
            Settings.Default.ledW = Convert.ToInt32(tboxLedWidth.Text);
            Settings.Default.gridH = Convert.ToInt32(tboxGridHeight.Text);
            Settings.Default.gridW = Convert.ToInt32(tboxGridWidth.Text);
            Settings.Default.colAVal = tboxColorA.Text;
            Settings.Default.colBVal = tboxColorB.Text;
            Settings.Default.colCVal = tboxColorC.Text;
            Settings.Default.colAName = tboxNameA.Text;
            Settings.Default.colBName = tboxNameB.Text;
            Settings.Default.colCName = tboxNameC.Text;
            // If no radio button is checked, colDefault keeps its previous value.
            if (rbtnA.IsChecked == true) Settings.Default.colDefault = 0;
            if (rbtnB.IsChecked == true) Settings.Default.colDefault = 1;
            if (rbtnC.IsChecked == true) Settings.Default.colDefault = 2;
            Settings.Default.priority = Convert.ToInt32(tboxScenarioPriority.Text);
            Settings.Default.cycleTime = Convert.ToInt32(tboxCycleTime.Text);
            Settings.Default.gradient = Convert.ToInt32(tboxGradient.Text);
            // SelectedIndex is -1 when nothing is selected, and that -1 is what gets stored.
            Settings.Default.pwm = cboxPwm.SelectedIndex;
            Settings.Default.intensity = Convert.ToInt32(tboxIntensity.Text);


            // Save persists the user-scoped values so they are read back on the next start.
            Settings.Default.Save();

            // MainWindow reads these settings in its field initializers and constructor, so open
            // windows keep the old values.
            MessageBox.Show("Application must be restarted to apply the changes");

            //Exit window
            Close();
        }

        //Load saved settings
        void load()
        {
            //Default layout
            tboxColumns.Text = Convert.ToString(Settings.Default.columns);
            tboxRows.Text = Convert.ToString(Settings.Default.rows);
            tboxLedHeight.Text = Convert.ToString(Settings.Default.ledH);
            tboxLedWidth.Text = Convert.ToString(Settings.Default.ledW);
            tboxGridHeight.Text = Convert.ToString(Settings.Default.gridH);
            tboxGridWidth.Text = Convert.ToString(Settings.Default.gridW);
            //Default LED colors and names
            tboxColorA.Text = Settings.Default.colAVal;
            tboxColorB.Text = Settings.Default.colBVal;
            tboxColorC.Text = Settings.Default.colCVal;
            tboxNameA.Text = Settings.Default.colAName;
            tboxNameB.Text = Settings.Default.colBName;
            tboxNameC.Text = Settings.Default.colCName;
            tboxIntensity.Text = Convert.ToString(Settings.Default.intensity);

            // A colDefault outside 0-2 leaves the radio buttons unchanged.
            switch (Settings.Default.colDefault)
                {
                    case 0:
                          rbtnA.IsChecked = true;
                          rbtnB.IsChecked = false;
                          rbtnC.IsChecked = false;
                          break;
                    case 1:
                          rbtnA.IsChecked = false;
                          rbtnB.IsChecked = true;
                          rbtnC.IsChecked = false;
                          break;
                    case 2:
                          rbtnA.IsChecked = false;
                          rbtnB.IsChecked = false;
                          rbtnC.IsChecked = true;
                          break;
                } 

            
            //Other
            tboxScenarioPriority.Text = Convert.ToString(Settings.Default.priority);
            tboxCycleTime.Text = Convert.ToString(Settings.Default.cycleTime);
            tboxGradient.Text = Convert.ToString(Settings.Default.gradient);
            // A stored -1 leaves nothing selected.
            cboxPwm.SelectedIndex = Settings.Default.pwm;
        }


        //Select all text in textbox on focus
        private void tboxGotFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).SelectAll();
        }

        private void tboxColorA_TextChanged(object sender, TextChangedEventArgs e)
        {
            //Color selector
            byte[] color;
            // Until there are exactly six characters, the preview keeps its last color.
            if (tboxColorA.Text.Count() == 6)
            {
                //Do strings convertion + color display
                color = fun.hexConverterRgb(tboxColorA.Text);
                rtgColA.Fill = new SolidColorBrush(Color.FromRgb(color[0], color[1], color[2]));
            }
        }

        private void tboxColorB_TextChanged(object sender, TextChangedEventArgs e)
        {
            //Color selector
            byte[] color;
            if (tboxColorB.Text.Count() == 6)
            {
                //Do strings convertion + color display
                color = fun.hexConverterRgb(tboxColorB.Text);
                rtgColB.Fill = new SolidColorBrush(Color.FromRgb(color[0], color[1], color[2]));
            }
        }

        private void tboxColorC_TextChanged(object sender, TextChangedEventArgs e)
        {
            //Color selector
            byte[] color;
            if (tboxColorC.Text.Count() == 6)
            {
                //Do strings convertion + color display
                color = fun.hexConverterRgb(tboxColorC.Text);
                rtgColC.Fill = new SolidColorBrush(Color.FromRgb(color[0], color[1], color[2]));
            }
        }
    }
}
