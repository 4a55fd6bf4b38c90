/*
 * A WPF dialog for editing which actuators belong to each named channel, along with each channel's
 * cycle time and wait time. It works on copies of the main window's channel list and
 * channel-to-actuator map. The right list holds actuators not assigned to any channel, and the
 * left list holds those of the channel picked in the combo box. Moving items between the lists
 * edits the local map. Wait times and new channels are written straight into the main window's
 * dictionaries. Save rescales the stored LED timings when a channel's cycle time changes, updates
 * the time slider, returns the lists through getChannelSet and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Controls;

namespace lightani
{
    /// <summary>
    /// Interaction logic for SetChannel.xaml
    /// </summary>
    public partial class SetChannel : Window
    {
        /// <summary>
        /// Form is the first open window cast to MainWindow, and every later Form access relies on
        /// that cast having succeeded.
        /// </summary>
        MainWindow Form = Application.Current.Windows[0] as MainWindow;
        Functs fun = new Functs();
        /// <summary>
        /// noChan is counted up in addChannel, and keeper holds the combo index saved by refresh so
        /// channelChanged can restore it.
        /// </summary>
        int noChan = 1;
        int keeper;
        /// <summary>
        /// channels is the local channel list, acts holds every actuator label, lBox holds the
        /// selected channel's actuators and rBox holds the unassigned pool shared by all channels.
        /// </summary>
        List<String> channels = new List<string>();
        List<String> acts = new List<string>();
        List<String> lBox = new List<string>();
        List<String> rBox = new List<string>();
        /// <summary>
        /// Local copy of channel name to actuator numbers, pushed back to the main window only in
        /// save.
        /// </summary>
        Dictionary<string, List<int>> chanSet = new Dictionary<string, List<int>>();
        /// <summary>
        /// Scratch buffer for save, filled and cleared once per actuator while its timings are
        /// rescaled.
        /// </summary>
        SortedDictionary<double, Tuple<System.Windows.Media.Color, int>> t_ledData = new SortedDictionary<double, Tuple<System.Windows.Media.Color, int>>();

        // FUNCTIONS
        public SetChannel()
        {
            InitializeComponent();
            startUp();
            // PreviewKeyDown is hooked on the window so the shortcuts fire even while a child
            // control has focus.
            PreviewKeyDown += pressedKey;
        }

        private void pressedKey(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
            if (e.Key == Key.Return)
            {
                // Enter saves and closes. The dummy sender and args are not read by save.
                save(new object(), new RoutedEventArgs());
            }
            if (e.Key == Key.OemPlus)
            {
                addChannel_click(new object(), new RoutedEventArgs());
            }
        }

        // when opened starts up the program, grabbing previously set params
        private void startUp()
        {
            // The move buttons stay disabled until enableButtons finds both a channel and a list
            // selection.
            gridBtns.IsEnabled = false;

            // Labels are numbered from zero. For example, noGroups 3 gives "actuator 0" to
            // "actuator 2". The right box starts with all of them.
            for (int i = 0; i < Form.noGroups; i++)
            {
                acts.Add("actuator " + i);
                rBox.Add("actuator " + i);
            }

            channels.Clear();
            foreach (string channel in Form.chanList)
            {
                channels.Add(channel);
            }

            chanSet.Clear();
            foreach (KeyValuePair<string, List<int>> kvp in Form.chanSet)
            {
                // Each key gets a new list, so moving actuators here does not change the main
                // window's lists before save.
                chanSet.Add(kvp.Key, new List<int>());
                foreach (int a in kvp.Value)
                {
                    chanSet[kvp.Key].Add(a);
                }
            }

            cboxChannel.ItemsSource = channels;
            cboxChannel.SelectedIndex = 0;

           // This must run after chanSet is copied, because it strips from rBox every actuator
           // already assigned.
           setListsStartUp();

            lboxRight.ItemsSource = rBox;
            textBox.Text = Convert.ToString(Properties.Settings.Default.cycleTime);
        }

        // correct right box after importing
        private void setListsStartUp()
        {
            // An actuator in any channel leaves the right box, so the right box is one pool of
            // unassigned actuators rather than a per-channel list.
            foreach (KeyValuePair<string, List<int>> kvp in chanSet)
            {
                foreach (int number in kvp.Value)
                {
                    rBox.Remove("actuator " + number);
                }
            }
        }

        // on channel chagne, sets the available actuators list
        private void setLists(string chan)
        {
            List<int> temporary;
            // The left box is rebuilt in acts order from the channel's numbers. rBox is left
            // unchanged because it does not depend on the channel.
            lBox.Clear();
            if (chanSet.TryGetValue(chan, out temporary))
            {
                // updates the box to add previously added actuators
                int k;
                foreach (string act in acts)
                {
                    k = fun.getActNumber(act);
                    if (temporary.Contains(k))
                    {
                        lBox.Add("actuator " + k);
                    }
                }
            }

            // Resetting ItemsSource to null and back makes the ListBox re-read a plain List, which
            // raises no change notifications of its own.
            lboxLeft.ItemsSource = null;
            lboxLeft.ItemsSource = lBox;
            lboxRight.ItemsSource = null;
            lboxRight.ItemsSource = rBox;
        }

        // when add channel clicked, opens new window to chose the channel name
        public void setName()
        {
            SetName next = new SetName();
            next.Owner = this;
            next.ShowDialog();
        }

        // add channel click, asks for the new channel name
        private void addChannel_click(object sender, RoutedEventArgs e)
        {
            setName();
        }

        // when textbox is clicked, select all the text
        private void tboxGotFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = (sender as TextBox);
            tb.SelectAll();
        }

        // checks textbox text is between 1 and 255
        private void textChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb.Text != "")
            {
                // Text that does not parse, or is above 255, becomes "255" and text below 1
                // becomes "1". Setting Text raises this handler again, and that second pass
                // accepts the value. For example, "300" becomes "255" and "0" becomes "1".
                if (!int.TryParse(tb.Text, out int number) || number > 255)
                {
                    tb.Text = "255";
                }
                // After the step above, Text always holds a parseable number, so the conversion
                // gets a number.
                if (Convert.ToInt32(tb.Text) < 1)
                {
                    tb.Text = "1";
                }
            }
        }

        // checks wait time textbox - not negative
        private void waitTimeChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb.Text != "")
            {
                if (!int.TryParse(tb.Text, out int number) || number < 0)
                {
                    tb.Text = "0";
                }
                // The wait time goes into Form.chanWT on every edit rather than on save, so
                // closing with Escape keeps it.
                if (cboxChannel.SelectedItem != null)
                {
                    if (Form.chanWT.ContainsKey((String)cboxChannel.SelectedItem))
                    {
                        Form.chanWT.Remove((String)cboxChannel.SelectedItem);
                    }
                    Form.chanWT.Add((String)cboxChannel.SelectedItem, Convert.ToInt32(tb.Text));
                }
            }
        }

        // allow only numbers in the textbox
        private void NumericTextbox(object sender, TextCompositionEventArgs e)
        {
            // Only the last character of the composed input is tested. Any non-digit is swallowed
            // before it reaches the box.
            if (!char.IsDigit(e.Text, e.Text.Length - 1))
            {
                e.Handled = true;
            }
        }

        // adds channel after receiving the name, does all necessary checks
        public void addChannel(string name)
        {
            // A duplicate name only shows a message and changes nothing.
            if (channels.Contains(name))
            {
                MessageBox.Show("Channel already exists");
            }
            else
            {
                channels.Add(name);
                chanSet.Add(name, new List<int>());
                // A new channel gets the default cycle time and a zero wait time in the main
                // window straight away, even if the dialog is later closed without saving.
                Form.chanCT[name] = Properties.Settings.Default.cycleTime;
                Form.chanWT[name] = 0;
                noChan++;
            }
        }

        // when channel in the dropdown is changed clears the boxes and sets a new one
        private void channelChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            // Rebinding in refresh clears the selection to -1. Restoring keeper raises this
            // handler again, which then takes the else branch.
            if (cb.SelectedIndex == -1)
            {
                cb.SelectedIndex = keeper;
            }
            else
            {
                enableButtons();
                setLists((String)cb.SelectedItem);
            }
            if (cboxChannel.SelectedItem != null)
            {
                if (Form.chanCT.ContainsKey((String)cboxChannel.SelectedItem))
                {
                    // The channel's stored cycle time is shown if it has one, otherwise the main
                    // window's default text is shown.
                    textBox.Text = Convert.ToString(Form.chanCT[(String)cboxChannel.SelectedItem]);
                }
                else
                {
                    textBox.Text = Form.defaultCycleTime;
                }

                if (Form.chanWT.ContainsKey((String)cboxChannel.SelectedItem))
                {
                    tboxWaitTime.Text = Convert.ToString(Form.chanWT[(String)cboxChannel.SelectedItem]);
                }
                else
                {
                    tboxWaitTime.Text = "0";
                }
            }
        }

        // refreshes the channel boxes
        private void refresh(object sender, EventArgs e)
        {
            ComboBox cb = (sender as ComboBox);
            // The index is kept before rebinding, because clearing ItemsSource drops the
            // selection. Rebinding is what makes names added by addChannel appear in the combo
            // box.
            keeper = cb.SelectedIndex;
            cb.ItemsSource = null;
            cb.ItemsSource = channels;
        }

        // refresh the boxes
        private void refreshBoxes()
        {
            lboxLeft.ItemsSource = null;
            lboxLeft.ItemsSource = lBox;
            lboxRight.ItemsSource = null;
            lboxRight.ItemsSource = rBox;
        }

        // on button press moves actuator right
        private void clickRight(object sender, RoutedEventArgs e)
        {
            List<int> temporary;
            if (lboxLeft.SelectedItem != null)
            {
                String selected = (String)lboxLeft.SelectedItem;
                // Moving right returns the label to the pool and removes its number from the
                // channel's list in chanSet.
                lBox.Remove(selected);
                rBox.Add(selected);

                sort();

                if (chanSet.TryGetValue((String)cboxChannel.SelectedItem, out temporary) && temporary.Contains(fun.getActNumber(selected)))
                {
                    chanSet[(String)cboxChannel.SelectedItem].Remove(fun.getActNumber(selected));
                }
                // The first remaining item is selected so the button can be pressed again without
                // picking another item.
                lboxLeft.SelectedIndex = 0;
            }
        }

        // on button press moves actuator left
        private void clickLeft(object sender, RoutedEventArgs e)
        {
            if (lboxRight.SelectedItem != null)
            {
                String selected = (String)lboxRight.SelectedItem;
                rBox.Remove(selected);
                lBox.Add(selected);

                sort();
                // The actuator number joins the selected channel's list. Both copied and newly
                // added channels have an entry in chanSet.
                chanSet[(String)cboxChannel.SelectedItem].Add(fun.getActNumber(selected));
                lboxRight.SelectedIndex = 0;
            }
        }

        // sorts the lists in ascending order
        private void sort()
        {
            // A SortDescription on Content is added to each list's view on every call.
            lboxLeft.Items.SortDescriptions.Add(new SortDescription("Content", ListSortDirection.Ascending));
            lboxRight.Items.SortDescriptions.Add(new SortDescription("Content", ListSortDirection.Ascending));
        }

        // actuator list selection changed - activate buttons
        private void boxChange(object sender, SelectionChangedEventArgs e)
        {
            enableButtons();
        }

        // enables button if needed, else disabled
        private void enableButtons()
        {
            // The channel named "None" counts as no channel, so the move buttons stay disabled for
            // it.
            if ((String)cboxChannel.SelectedItem != "None" && cboxChannel.SelectedIndex != -1)
            {
                if (lboxLeft.SelectedIndex != -1 || lboxRight.SelectedIndex != -1)
                {
                    gridBtns.IsEnabled = true;
                    return;
                }
            }
            gridBtns.IsEnabled = false;
        }

        // save button click, saves changes
        private void save(object sender, RoutedEventArgs e)
        {
            // saves chanSet to main chanSet

            int[] maxim = { 0, 0 };
            if ((String)cboxChannel.SelectedItem != "None" && cboxChannel.SelectedItem != null)
            {
                // An empty cycle time aborts the save and leaves the window open.
                if (textBox.Text == "")
                {
                    MessageBox.Show("Please set the Cycle time");
                    return;
                }
                // channel already has a cycle time
                if (Form.chanCT.ContainsKey((String)cboxChannel.SelectedItem))
                {
                    // scales the currect timing to the new ones
                    int c;
                    String s = (String)cboxChannel.SelectedItem;
                    // scenChans maps a scenario key to a channel name. Each scenario that uses
                    // this channel has its timings rescaled.
                    foreach (KeyValuePair<int, String> entry in Form.scenChans)
                    {
                        if (entry.Value == s)
                        {
                            c = entry.Key;
                            // This walks a copy of the main window's actuator list for the
                            // channel, so the rescale uses the old assignment, not the local
                            // edits.
                            foreach (int act in new List<int>(Form.chanSet[s]))
                            {
                                if (Form.ledData[c].ContainsKey(act))
                                {
                                    foreach (KeyValuePair<double, Tuple<Color, int>> entry2 in Form.ledData[c][act])
                                    {
                                        // Entries are buffered before Clear so the dictionary can
                                        // be refilled under new keys.
                                        t_ledData.Add(entry2.Key, entry2.Value);
                                    }
                                    Form.ledData[c][act].Clear();
                                    foreach (KeyValuePair<double, Tuple<Color, int>> entry2 in t_ledData)
                                    {
                                        // Each time keeps its share of the cycle. For example, 500
                                        // with an old cycle of 1000 and a new cycle of 2000
                                        // becomes 1000.
                                        double newTime = entry2.Key / Form.chanCT[s] * Convert.ToInt32(textBox.Text);
                                        Form.ledData[c][act].Add(newTime, entry2.Value);
                                    }
                                    t_ledData.Clear();
                                    // The largest rescaled time across actuators, truncated to
                                    // int, is kept with its actuator number.
                                    if (Form.ledData[entry.Key][act].Keys.Count > 0 && Form.ledData[entry.Key][act].Keys.Max() > maxim[0])
                                    {
                                        maxim[0] = (int)Form.ledData[entry.Key][act].Keys.Max();
                                        maxim[1] = act;
                                    }
                                }
                            }
                        }
                    }
                    // The old entry is removed first because Add throws on an existing key.
                    Form.chanCT.Remove((String)cboxChannel.SelectedItem);
                }
                Form.chanCT.Add((String)cboxChannel.SelectedItem, Convert.ToInt32(textBox.Text));

                // changes the time slider
                if (Form.tabControl.SelectedIndex > 0 && Form.scenChans[Form.tabControl.SelectedIndex - 1] == (String)cboxChannel.SelectedItem)
                {
                    // This applies only when the open tab shows this channel. Tab 0 has no
                    // scenario, so tab i maps to scenChans[i - 1]. The maximum stays 0 if the
                    // channel had no earlier cycle time or no LED data.
                    Form.sldTime.Maximum = maxim[0];
                    Form.sldTime.TickFrequency = Form.chanCT[Form.scenChans[Form.tabControl.SelectedIndex - 1]];
                    Form.sldTime.Value = 0;
                }
            }

            // The local list and map go back to the main window, including when the selected
            // channel was "None" or no channel was selected.
            Form.getChannelSet(channels, chanSet);
            this.Close();
        }
    }
}
