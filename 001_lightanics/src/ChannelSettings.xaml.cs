/*
 * Builds one row per group counted by the main window, each with a label, a combo box of channel
 * names and a number box kept between 1 and 255. Channel names come from the main window's list,
 * or the single entry "None" when that list is empty. The main window's channel-to-actuators map
 * is turned around into a row-to-channel map, which each combo box updates when its selection
 * changes. Opening a drop-down reloads its items so names added through the naming dialog appear,
 * and the stored index restores the selection lost by that reload.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace lightani {
    public partial class ChannelSettings : Window {
        /// <summary>
        /// Selected index captured when a drop-down opens, put back if the reload leaves the box
        /// with no selection.
        /// </summary>
        int keeper;
        private int noChan = 1;
        private List<string> channels = new List<string>();
        /// <summary>
        /// Maps an actuator row index to the channel name chosen for it.
        /// </summary>
        private Dictionary<int, string> chanSet = new Dictionary<int, string>();
        /// <summary>
        /// The application's first window, read as the main window, whose channel list, selections
        /// and group count startUp uses.
        /// </summary>
        private MainWindow Form = Application.Current.Windows[0] as MainWindow;

        public ChannelSettings() {
            InitializeComponent();
            startUp();
        }

        /// <summary>
        /// Handles the New command the same way as the add-channel button, by opening the naming
        /// dialog.
        /// </summary>
        private void cmdNew(object sender, ExecutedRoutedEventArgs e) {
            e.Handled = true;
            setName();
        }

        public void startUp() {
            bool noChannels = true;
            if (Form.chanList.Count > 0) {
                channels = Form.chanList;
                noChannels = false;
            } else {
                channels.Add("None");
            }

            // selections kept by the main window
            foreach (KeyValuePair<string, List<int>> kvp in Form.chanSet)
                foreach (int act in kvp.Value)
                    chanSet[act] = kvp.Key;

            for (int a = 0; a < Form.noGroups; a++) {

                RowDefinition gridRow = new RowDefinition();
                gridRow.MinHeight = 30;
                gridRow.MaxHeight = 30;
                mainGrid.RowDefinitions.Add(gridRow);

                Label label = new Label();
                label.Content = "actuator " + a;
                label.HorizontalAlignment = HorizontalAlignment.Center;
                // Actuator a sits in grid row a + 2, so actuator 0 is in row 2.
                Grid.SetRow(label, (a + 2));
                Grid.SetColumn(label, 0);
                mainGrid.Children.Add(label);

                ComboBox CBox = new ComboBox();
                Grid.SetColumn(CBox, 1);
                Grid.SetRow(CBox, (a + 2));
                CBox.ItemsSource = channels;
                CBox.HorizontalContentAlignment = HorizontalAlignment.Center;
                CBox.VerticalContentAlignment = VerticalAlignment.Center;
                // Reuses a stored selection only when real channels exist; otherwise the row gets
                // the first entry and is recorded with it.
                if (noChannels == false && chanSet.ContainsKey(a))
                    CBox.SelectedItem = chanSet[a];
                else {
                    CBox.SelectedItem = channels[0];
                    chanSet.Add(a, channels[0]);
                }
                // The row index is kept in the name, so getCBoxNumber turns "cbox3" back into 3.
                CBox.Name = "cbox" + a;
                CBox.DropDownOpened += new EventHandler(refresh);
                CBox.SelectionChanged += new SelectionChangedEventHandler(comboBox_SelectionChanged);
                mainGrid.Children.Add(CBox);

                TextBox txt = new TextBox();
                Grid.SetColumn(txt, 2);
                Grid.SetRow(txt, (a + 2));
                txt.HorizontalContentAlignment = HorizontalAlignment.Center;
                txt.VerticalContentAlignment = VerticalAlignment.Center;
                txt.PreviewTextInput += new TextCompositionEventHandler(NumericTextbox);
                txt.TextChanged += new TextChangedEventHandler(textChanged);
                txt.GotFocus += new RoutedEventHandler(tboxGotFocus);
                txt.Text = "255";
                mainGrid.Children.Add(txt);

            }
        }

        void tboxGotFocus(object sender, RoutedEventArgs e) {
            (sender as TextBox).SelectAll();
        }

        /// <summary>
        /// An empty box is left alone so the user can clear it; "300" or non-numeric text becomes
        /// "255", and "0" becomes "1".
        /// </summary>
        void textChanged(object sender, TextChangedEventArgs e) {
            TextBox txt = sender as TextBox;

            if (txt.Text != "") {
                if (!int.TryParse(txt.Text, out int number) || number > 255)
                    txt.Text = "255";
                if (Convert.ToInt32(txt.Text) < 1)
                    txt.Text = "1";
            }
        }

        private void NumericTextbox(object sender, TextCompositionEventArgs e) {
            // Rejects typed input whose last character is not a digit.
            if (!char.IsDigit(e.Text, (e.Text.Length - 1))) {
                e.Handled = true;
            }
        }

        private int getCBoxNumber(ComboBox cbox) {
            // Removes "cbox" from the name and parses the rest as a 16-bit number.
            return Convert.ToInt16(System.Text.RegularExpressions.Regex.Replace(cbox.Name, "cbox", ""));
        }

        public void addChannel(string name) {
            channels.Add(name);
            noChan++;
        }

        public void setName() {
            SetName window = new SetName();
            window.Owner = this;
            window.ShowDialog();
        }

        private void btnAddChannel_click(object sender, RoutedEventArgs e) {
            setName();
        }

        void refresh(object sender, EventArgs e) {
            ComboBox cbox = sender as ComboBox;
            keeper = cbox.SelectedIndex;
            // Clearing and resetting ItemsSource makes the box show the current list, but it also
            // drops the selection, which comboBox_SelectionChanged restores from keeper.
            cbox.ItemsSource = null;
            cbox.ItemsSource = channels;
        }

        void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            ComboBox cbox = sender as ComboBox;

            // A selection of -1 comes from the reload in refresh, so the index saved there is put
            // back.
            if (cbox.SelectedIndex == -1)
                cbox.SelectedIndex = keeper;
            int i = getCBoxNumber(cbox);

            chanSet[i] = Convert.ToString(cbox.SelectedItem);
        }

        private void save(object sender, RoutedEventArgs e) {
            // Only closes the window; the choices stay in this window's chanSet.
            Close();
        }
    }
}
