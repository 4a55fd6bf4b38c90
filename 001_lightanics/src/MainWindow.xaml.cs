/*
 * Main editing window of the LED animation editor, holding a whole project as a set of
 * dictionaries and counters. Opening a project replaces every one of these fields at once from
 * LoadProject's out parameters, then rebuilds the layout grid and the scenario tabs. Export
 * receives the same fields unchanged, so whatever Open or the dialogs leave in them is what gets
 * written. The channel and options dialogs run modally with this window as Owner, and
 * getChannelSet lets another window swap in a new channel list and channel set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AniViewer;
using lightani.Properties;

namespace lightani
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        // defaults from the options
        public int ledHeight = Settings.Default.ledH;
        /// <summary>
        /// Field initializers read the settings once, when the window is constructed, so later
        /// changes to the settings don't reach these fields in an existing window.
        /// </summary>
        public int ledWidth = Settings.Default.ledW;
        /// <summary>
        /// Not set here; the constructor builds it from the default colour setting.
        /// </summary>
        public Brush ledColor;
        /// <summary>
        /// Kept as text, e.g. the default cycleTime of 100 becomes "100".
        /// </summary>
        public string defaultCycleTime = Convert.ToString(Settings.Default.cycleTime);

        // the project, as LoadProject gives it and Export takes it
        Dictionary<int, Led> ledSet = new Dictionary<int, Led>();
        Dictionary<int, Scenario> scenSet = new Dictionary<int, Scenario>();
        public Dictionary<int, string> scenChans = new Dictionary<int, string>();
        Dictionary<int, List<int>> scenActs = new Dictionary<int, List<int>>();
        public Dictionary<string, int> chanCT = new Dictionary<string, int>();
        public Dictionary<string, int> chanWT = new Dictionary<string, int>();
        public Dictionary<string, List<int>> chanSet = new Dictionary<string, List<int>>();
        int[] ledCount = new int[2];
        List<string> ocuPos = new List<string>();
        int scenNumber = 0;
        public int noGroups = 1;
        /// <summary>
        /// The innermost SortedDictionary keeps its double keys in ascending order, so iterating it
        /// visits entries from the smallest key up.
        /// </summary>
        public Dictionary<int, Dictionary<int, SortedDictionary<double, Tuple<Color, int>>>> ledData = new Dictionary<int, Dictionary<int, SortedDictionary<double, Tuple<Color, int>>>>();
        /// <summary>
        /// Stays null until a project is opened, so an export before any open passes null together
        /// with the empty initial collections.
        /// </summary>
        string fileName = null;
        public List<string> chanList = new List<string>();

        public MainWindow()
        {
            InitializeComponent();

            // colDefault indexes this three-entry array, so a value outside 0 to 2 throws. With
            // the defaults (colDefault 0, colAVal "FF0000"), hexConverterRgb gives FF, 00, 00 and
            // the brush is red.
            string[] colors = { Settings.Default.colAVal, Settings.Default.colBVal, Settings.Default.colCVal };
            byte[] rgb = new Functs().hexConverterRgb(colors[Settings.Default.colDefault]);
            ledColor = new SolidColorBrush(Color.FromRgb(rgb[0], rgb[1], rgb[2]));
        }

        // keeps the channels saved in SetChannel
        public void getChannelSet(List<string> channels, Dictionary<string, List<int>> chanSet)
        {
            // Both are reference assignments, so later changes the caller makes to these
            // collections show up here.
            chanList = channels;
            this.chanSet = chanSet;
        }

        // opens a project, shows its LEDs in the layout grid and a tab per scenario
        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            // Everything is loaded into locals first, so a cancelled load leaves the current
            // project untouched.
            new LoadProject().load(out var l_ledSet, out var l_scenSet, out var l_scenChans, out var l_scenActs, out var l_chanCT, out var l_chanWT,
                out var l_chanSet, out var l_ledCount, out var l_ocuPos, out var l_scenNumber, out var l_noGroups, out var l_ledData, out var l_fileName);
            // LoadProject signals "nothing opened" with a null file name.
            if (l_fileName == null)
                return;
            ledSet = l_ledSet; scenSet = l_scenSet; scenChans = l_scenChans; scenActs = l_scenActs; chanCT = l_chanCT; chanWT = l_chanWT;
            chanSet = l_chanSet; ledCount = l_ledCount; ocuPos = l_ocuPos; scenNumber = l_scenNumber; noGroups = l_noGroups; ledData = l_ledData;
            fileName = l_fileName;
            // Rebuilt from the loaded channel set, replacing any list stored earlier by
            // getChannelSet.
            chanList = new List<string>(chanSet.Keys);

            // The grid is at least the configured size and grows to fit the farthest LED. With 10
            // columns set and an LED at col 12, columns becomes 13.
            int columns = Settings.Default.columns;
            int rows = Settings.Default.rows;
            foreach (Led led in ledSet.Values)
            {
                columns = Math.Max(columns, led.col + 1);
                rows = Math.Max(rows, led.row + 1);
            }

            // Cleared first, so opening a second project doesn't stack its definitions and buttons
            // on top of the first.
            gridLayout.Children.Clear();
            gridLayout.ColumnDefinitions.Clear();
            gridLayout.RowDefinitions.Clear();
            for (int i = 0; i < columns; i++)
                gridLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(Settings.Default.gridW) });
            for (int i = 0; i < rows; i++)
                gridLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(Settings.Default.gridH) });
            foreach (Led led in ledSet.Values)
                gridLayout.Children.Add(led.butt);

            // Keeps tab 0 and drops the scenario tabs left from a previous project.
            while (tabControl.Items.Count > 1)
                tabControl.Items.RemoveAt(1);
            // Tabs follow ascending scenario id, not the dictionary's enumeration order.
            foreach (int id in scenSet.Keys.OrderBy(k => k))
                tabControl.Items.Add(new TabItem { Header = scenSet[id].name });
        }

        // writes the data and structure XML files into a chosen folder
        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            new Export().exportProject(ledSet, scenChans, scenSet, scenActs, chanSet, chanCT, chanWT, ledCount, ocuPos, scenNumber, noGroups, ledData, fileName);
        }

        private void btnChannels_Click(object sender, RoutedEventArgs e)
        {
            // Owner is set so the dialog can reach this window; SetName, for example, casts its
            // Owner to call back.
            SetChannel next = new SetChannel();
            next.Owner = this;
            next.ShowDialog();
        }

        private void btnOptions_Click(object sender, RoutedEventArgs e)
        {
            Options next = new Options();
            next.Owner = this;
            next.ShowDialog();
        }
    }
}
