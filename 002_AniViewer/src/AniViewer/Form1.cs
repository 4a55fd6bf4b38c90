/*
 * Loads a zipped .ltn LED animation project and shows it as grids of colored buttons, with one tab
 * for the layout and one per scenario. The constructor calls load, which extracts three XML files
 * into the working directory, fills the dictionaries of LEDs, scenarios, channels and per-actuator
 * keyframes, deletes the files, then calls show to build the tab pages. The time spinner is the
 * shared clock. Play, Step, Zero and tab changes only change its value, and its ValueChanged
 * handler recolors the selected scenario's buttons from the keyframe at that exact time. Tab index
 * minus one selects the scenario, because tab zero is the layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace AniViewer
{
    /// <summary>
    /// Holds one LED's attributes from the project file; its button only carries the color and name
    /// that show copies onto the buttons it actually places.
    /// </summary>
    class Led
    {
        public int group { get; set; }
        public int pwm { get; set; }
        public int col { get; set; }
        public int row { get; set; }
        public int number { get; set; }
        public bool inverted { get; set; }
        public Button butt = new Button();

        /// <summary>
        /// Gives a fallback 20-pixel opaque red button; load overwrites the color and name from the
        /// file.
        /// </summary>
        public Led()
        {
            this.butt.Height = 20;
            this.butt.Width = 20;
            this.butt.Margin = new Padding(5);
            this.butt.BackColor = ColorTranslator.FromHtml("#FFFF0000");
        }
    }

    public partial class Form1 : Form
    {
        /// <summary>
        /// LEDs keyed by their id attribute; show looks up ids from 0 up to l_ledCount[1] minus
        /// one.
        /// </summary>
        private Dictionary<int, Led> l_ledSet = new Dictionary<int, Led>();
        /// <summary>
        /// Scenario id to its attributes; the tab text comes from the name.
        /// </summary>
        private Dictionary<int, Scenario> l_scenSet = new Dictionary<int, Scenario>();
        /// <summary>
        /// Scenario id to its channel id, which btnPlay_Click uses to find the cycle time.
        /// </summary>
        private Dictionary<int, String> l_scenChans = new Dictionary<int, String>();
        /// <summary>
        /// Scenario id to the actuator ids it drives; show places one button for each LED whose
        /// group matches.
        /// </summary>
        private Dictionary<int, List<int>> l_scenActs = new Dictionary<int, List<int>>();
        /// <summary>
        /// Channel id to cycle time, which play uses both as the delay in milliseconds and as the
        /// step added to the time.
        /// </summary>
        private Dictionary<String, int> l_chanCT = new Dictionary<String, int>();
        private Dictionary<String, int> l_chanWT = new Dictionary<String, int>();
        private Dictionary<String, List<int>> l_chanSet = new Dictionary<String, List<int>>();
        /// <summary>
        /// Two counts from the setting element; the second bounds the LED ids that show places.
        /// </summary>
        private int[] l_ledCount = new int[2];
        /// <summary>
        /// Occupied grid positions as four-digit strings, two digits for the row and then two for
        /// the column; show derives the grid bounds from them.
        /// </summary>
        private List<String> l_ocuPos = new List<String>();
        private int l_scenNumber = 0;
        private int l_noGroups = 1;
        /// <summary>
        /// Keyframes: scenario index (its order in the data file), then actuator id, then time
        /// mapped to a color and gradient value; the sorted inner map keeps times ascending.
        /// </summary>
        private Dictionary<int, Dictionary<int, SortedDictionary<double, Tuple<Color, int>>>> l_ledData = new Dictionary<int, Dictionary<int, SortedDictionary<double, Tuple<Color, int>>>>();
        private String fileName = null;
        /// <summary>
        /// Area in pixels that the LED grid is scaled to fit.
        /// </summary>
        private int maxX = 780;
        private int maxY = 380;

        public Form1()
        {
            InitializeComponent();
            // Runs before the form is shown, so the open dialog appears first; on cancel the form
            // opens with only the empty Layout tab.
            load();
        }

        private void load()
        {
            int i_led_id;
            string s_ch_id;
            int i_ct, i_wt;

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = "c:\\";
            dlg.Filter = "LTN project file (*.ltn)|*.ltn";
            dlg.FilterIndex = 0;
            dlg.RestoreDirectory = false;

            if(dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The filter alone does not stop a typed name with another extension, so such a
                // file is silently ignored.
                if (String.Equals(System.IO.Path.GetExtension(dlg.FileName), ".ltn", StringComparison.OrdinalIgnoreCase) == false)
                    return;

                fileName = dlg.FileName;
                // Bare file names, so they resolve against the current directory, where the
                // archive is extracted.
                string name_main = Path.GetFileNameWithoutExtension(fileName) + ".xml";
                string name_data = Path.GetFileNameWithoutExtension(fileName) + "_data.xml";
                string name_pos = Path.GetFileNameWithoutExtension(fileName) + "_pos.xml";

                // Extraction throws if a target file already exists, so leftovers from an earlier
                // run are removed first.
                if (File.Exists(name_main))
                    File.Delete(name_main);
                if (File.Exists(name_data))
                    File.Delete(name_data);
                if (File.Exists(name_pos))
                    File.Delete(name_pos);

                System.IO.Compression.ZipFile.ExtractToDirectory(fileName, Environment.CurrentDirectory);

                string scenpos;
                // Each line of the positions file is one occupied position string.
                using (StreamReader sr = new StreamReader(name_pos))
                {
                    while ((scenpos = sr.ReadLine()) != null)
                    {
                        l_ocuPos.Add(scenpos);
                    }
                }

                XmlDocument doc = new XmlDocument();
                // Stops the loader from fetching external DTDs or entities.
                doc.XmlResolver = null;
                doc.Load(name_main);

                XmlNodeList nodeslist = doc.GetElementsByTagName("setting");
                for (int i = 0; i < nodeslist.Count; ++i)
                {
                    // If there are several setting elements, only the last one's values remain.
                    l_ledCount[0] = Convert.ToInt32(nodeslist[i].Attributes["ledCount0"].Value);
                    l_ledCount[1] = Convert.ToInt32(nodeslist[i].Attributes["ledCount1"].Value);
                    l_scenNumber = Convert.ToInt32(nodeslist[i].Attributes["scenNumber"].Value);
                    l_noGroups = Convert.ToInt32(nodeslist[i].Attributes["noGroups"].Value);

                    foreach (XmlNode node in nodeslist[i])
                    {
                        // Positions listed in the main file are added to those read from the
                        // positions file.
                        foreach (XmlNode subnode in node)
                            l_ocuPos.Add(subnode.Attributes["pos"].Value);
                    }
                }

                nodeslist = doc.GetElementsByTagName("led");
                for (int i = 0; i < nodeslist.Count; ++i ) 
                {
                    Led led = new Led();
                    i_led_id = Convert.ToInt32(nodeslist[i].Attributes["id"].Value);
                    led.col = Convert.ToInt16(nodeslist[i].Attributes["column"].Value);
                    led.row = Convert.ToInt16(nodeslist[i].Attributes["row"].Value);
                    // The actuator attribute is stored as group, which ties the LED to scenarios
                    // and keyframes; the Int16 conversions throw on values outside the short
                    // range.
                    led.group = Convert.ToInt16(nodeslist[i].Attributes["actuator"].Value);
                    led.number = Convert.ToInt16(nodeslist[i].Attributes["number"].Value);
                    led.pwm = Convert.ToInt16(nodeslist[i].Attributes["pwm"].Value);
                    led.inverted = Convert.ToBoolean(nodeslist[i].Attributes["inverted"].Value);

                    // The bgd attribute is read as an '#AARRGGBB' string; see hexConverter.
                    byte[] col = hexConverter(nodeslist[i].Attributes["bgd"].Value);
                    led.butt.BackColor = Color.FromArgb(col[0], col[1], col[2], col[3]);
                    led.butt.Name = nodeslist[i].Attributes["name"].Value;
                    l_ledSet.Add(i_led_id, led);
                }

                nodeslist = doc.GetElementsByTagName("scenario");
                for(int i = 0; i < nodeslist.Count; ++i)
                {
                    Scenario scen = new Scenario();
                    List<int> l_actu = new List<int>();
                    // The scenario id keys all three scenario maps; later tab lookups subtract one
                    // from the tab index, so they match only when ids run 0, 1, 2 in file order.
                    i_led_id = Convert.ToInt16(nodeslist[i].Attributes["id"].Value);
                    scen.name = nodeslist[i].Attributes["name"].Value;
                    scen.decription = nodeslist[i].Attributes["description"].Value;
                    scen.priority = Convert.ToInt16(nodeslist[i].Attributes["priority"].Value);
                    s_ch_id = nodeslist[i].Attributes["channel"].Value;

                    foreach (XmlNode node in nodeslist[i])
                    {
                        // Grandchild elements carry the actuator ids this scenario uses.
                        foreach (XmlNode subnode in node)
                            l_actu.Add(Convert.ToInt16(subnode.Attributes["actuator_id"].Value));
                    }
                    
                    l_scenSet.Add(i_led_id, scen);
                    l_scenChans.Add(i_led_id, s_ch_id);
                    l_scenActs.Add(i_led_id, l_actu);
                }

                nodeslist = doc.GetElementsByTagName("channel");
                for(int i = 0; i < nodeslist.Count; ++i)
                {
                    List<int> l_act = new List<int>();
                    s_ch_id = nodeslist[i].Attributes["id"].Value;
                    i_ct = Convert.ToInt16(nodeslist[i].Attributes["cycle_time"].Value);
                    i_wt = Convert.ToInt16(nodeslist[i].Attributes["wait_time"].Value);

                    foreach (XmlNode node in nodeslist[i])
                    {
                        foreach (XmlNode subnode in node)
                            l_act.Add(Convert.ToInt16(subnode.Attributes["actuator_id"].Value));
                    }

                    l_chanCT.Add(s_ch_id, i_ct);
                    l_chanWT.Add(s_ch_id, i_wt);
                    l_chanSet.Add(s_ch_id, l_act);
                }

                //Here reading extradata

                doc.Load(name_data);
                nodeslist = doc.GetElementsByTagName("scenario");

                // time, values and grad hold the last three child texts. flp cycles through 0, 1
                // and 2 and is not reset for each node, so each node is expected to have exactly
                // three children in that order.
                string time = "";
                string values = "";
                string grad = "";
                int flp = 0;

                for(int i = 0; i < nodeslist.Count; ++i)
                {
                    // Scenarios in the data file are keyed by their position, not by an id
                    // attribute.
                    l_ledData.Add(i, new Dictionary<int, SortedDictionary<double, Tuple<Color, int>>>()); 
                    foreach (XmlNode node in nodeslist[i])
                    {
                        l_ledData[i].Add(Convert.ToInt32(node.Attributes["id"].Value), new SortedDictionary<double, Tuple<Color, int>>());
                        foreach(XmlNode subnode in node)
                        {
                            if(flp == 0)
                            {
                                time = subnode.InnerText; flp = 1;
                            }
                            else if (flp == 1)
                            {
                                values = subnode.InnerText; flp = 2;
                            }
                            else
                            {
                                grad = subnode.InnerText; flp = 0;
                            }
                        }

                        // Times and (color, gradient) pairs are matched by index, so res.Item2
                        // needs at least as many entries as there are times; a duplicate time
                        // makes Add throw.
                        Tuple<List<Double>, List<Tuple<Color, int>>> res = stringConv(time, values, grad);
                        int sc = 0;
                        foreach(double val in res.Item1)
                        {
                            l_ledData[i][Convert.ToInt32(node.Attributes["id"].Value)].Add(val, Tuple.Create(res.Item2[sc].Item1, res.Item2[sc].Item2));
                            sc++;
                        }
                    }
                }

                // Extracted files are deleted only after all parsing succeeds; a failure leaves
                // them to be cleared by the pre-delete on the next load.
                System.IO.File.Delete(name_main);
                System.IO.File.Delete(name_data);
                System.IO.File.Delete(name_pos);

                // show needs every map filled, including the time-zero keyframes.
                show();
            }
        }


        /// <summary>
        /// Splits three parallel token strings: ';' ends a token, and 'Z' ends the string and adds
        /// any pending token. For the time string "0;100;200Z", the resulting times are 0, 100 and
        /// 200.
        /// </summary>
        private Tuple<List<Double>, List<Tuple<Color, int>>> stringConv(String time, String values, String grad)
        {
            String tmp = "";
            var tim = new List<Double>();
            var scle = new List<Color>();
            var scgr = new List<int>();
            var res = new List<Tuple<Color, int>>();
            int j = 0;

            for (int i = 0; i < time.Length; ++i)
            {
                if (time[i] == 'Z')
                {
                    if (tmp.Length > 0)
                        tim.Add(Convert.ToDouble(tmp));
                    continue;
                }

                if (time[i] == ';')
                {                    
                    tim.Add(Convert.ToDouble(tmp));
                    tmp = "";
                    continue;
                }

                tmp = tmp + time[i].ToString();
            }
            tmp = "";

            for (int i = 0; i < values.Length; ++i)
            {
                if (values[i] == 'Z')
                {
                    if (tmp.Length > 0)
                    {
                        // Each color token is '#AARRGGBB' text, converted into ARGB bytes.
                        byte[] col = hexConverter(tmp);
                        scle.Add(Color.FromArgb(col[0], col[1], col[2], col[3]));
                    }
                    continue;
                }

                if (values[i] == ';')
                {
                    byte[] col = hexConverter(tmp);
                    scle.Add(Color.FromArgb(col[0], col[1], col[2], col[3]));
                    tmp = "";
                    continue;
                }

                tmp = tmp + values[i].ToString();
            }
            tmp = "";

            for (int i = 0; i < grad.Length; ++i)
            {
                if (grad[i] == 'Z')
                {
                    if (tmp.Length > 0)
                        scgr.Add(Convert.ToInt32(tmp));
                    continue;
                }

                if (grad[i] == ';')
                {
                    scgr.Add(Convert.ToInt32(tmp));
                    tmp = "";
                    continue;
                }

                tmp = tmp + grad[i].ToString();
            }

            // Each color is paired with the gradient at the same index, so colors [red, blue] with
            // gradients [0, 1] give (red, 0) and (blue, 1); fewer gradients than colors throws.
            foreach (Color col in scle)
            {
                res.Add(Tuple.Create(col, scgr[j]));
                j++;
            }


            return new Tuple<List<double>, List<Tuple<Color, int>>>(tim, res);
        }

        

        /// <summary>
        /// Builds the Layout grid from all LEDs, and one tab per scenario that holds only the LEDs
        /// of its actuators, each colored from its time-zero keyframe.
        /// </summary>
        private void show()
        {
            int buttonWidth = 0;
            int buttonHeight = 0;
            
            int colNum, rowNum, size;

            // Start values lie above any product or coordinate that two digits can give (99*99 =
            // 9801), so the first position replaces them.
            int min = 32567;
            int minx = 32567;
            int maxy = 0;
            int miny = 32567;
            int maxx = 0;

            int[] cr = new int[2];
            foreach (String pos in l_ocuPos)
            {
                // Characters become digits by subtracting '0', so "0412" gives y = 4 and x = 12.
                int y = (pos[0] - '0') * 10 + pos[1] - '0';
                int x = (pos[2] - '0') * 10 + pos[3] - '0';
                int s = x * y;

                if (s  < min)
                {
                    min = s;
                    cr[0] = x;
                    cr[1] = y;
                }

                if (y > maxy)
                    maxy = y;
                if (y < miny)
                    miny = y;
                if (x > maxx)
                    maxx = x;
                if (x < minx)
                    minx = x;
            }
               
            // The grid spans the bounding box of the occupied positions; columns 2 through 5 give
            // 4 columns.
            colNum = maxx - minx + 1;
            rowNum = maxy - miny + 1;
            TableLayoutPanel tablePanel = new TableLayoutPanel();

            tablePanel.ColumnCount = colNum;
            tablePanel.RowCount = rowNum;
            tablePanel.AutoSize = true;
            
            
            
            // Square cells use the smaller of the two fits. With 10 columns and 5 rows, the width
            // is 780/10-1 = 77 and the height is 380/5-1 = 75, so size is 75 and the grid is
            // anchored left with left padding (780-750)/2 = 15 to center it.
            buttonWidth = this.maxX / colNum - 1;
            buttonHeight = this.maxY / rowNum - 1;
            if (buttonWidth <= buttonHeight)
            {
                tablePanel.Anchor = AnchorStyles.Top;
                size = buttonWidth;
                int ver = (this.maxY - tablePanel.RowCount * size) / 2;
                tablePanel.Padding = new Padding(0, ver, 0, 0);
            }
            else
            {
                tablePanel.Anchor = AnchorStyles.Left;
                size = buttonHeight;
                int hor = (this.maxX - tablePanel.ColumnCount * size) / 2;
                tablePanel.Padding = new Padding(hor, 0, 0, 0);
            }
            
            tablePanel.Size = new System.Drawing.Size(774, 391);
            for (int i = 0; i < colNum; i++) tablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, size));
            for (int i = 0; i < rowNum; i++) tablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, size));

            layout.Controls.Add(tablePanel);

            // Only LED ids from 0 up to l_ledCount[1] minus one are placed.
            for(int i = 0; i < l_ledCount[1]; i++)
            {
                if(l_ledSet.ContainsKey(i))
                {
                    Button led = new Button();
                    // Five pixels smaller than the cell, to leave a gap.
                    led.Height = size - 5;
                    led.Width = size - 5;
                    led.BackColor = l_ledSet[i].butt.BackColor;
                    led.FlatStyle = FlatStyle.Flat;
                    led.Name = l_ledSet[i].butt.Name;
                    // Cell indexes are shifted by the minimum column and row so the grid starts at
                    // zero.
                    tablePanel.Controls.Add(led, l_ledSet[i].col - minx, l_ledSet[i].row - miny);
                }
            }

            // Tabs are appended after Layout, so tab index k+1 shows the scenario that comes kth
            // in key order.
            foreach (var scen in l_scenSet.Keys)
            {
                TabPage tab = new TabPage();
                tab.Text = l_scenSet[scen].name;
                tab.Location = new System.Drawing.Point(4, 22);
                tab.Padding = new Padding(3);
                tab.Size = new System.Drawing.Size(774, 391);
                tab.UseVisualStyleBackColor = true;
                tabControl1.Controls.Add(tab);

                TableLayoutPanel tlp = new TableLayoutPanel();
                tlp.Size = new System.Drawing.Size(774, 391);
                tlp.ColumnCount = colNum;
                tlp.RowCount = rowNum;
                tlp.AutoSize = true;
                // The name lets show and numTime_ValueChanged find this panel with Controls.Find;
                // it embeds the scenario id.
                tlp.Name = "scen" + scen;

                buttonWidth = this.maxX / colNum - 1;
                buttonHeight = this.maxY / rowNum - 1;
                if (buttonWidth <= buttonHeight)
                {
                    tlp.Anchor = AnchorStyles.Top;
                    size = buttonWidth;
                    int ver = (this.maxY - tlp.RowCount * size) / 2;
                    tlp.Padding = new Padding(0, ver, 0, 0);
                }
                else
                {
                    tlp.Anchor = AnchorStyles.Left;
                    size = buttonHeight;
                    int hor = (this.maxX - tlp.ColumnCount * size) / 2;
                    tlp.Padding = new Padding(hor, 0, 0, 0);
                }

                for (int i = 0; i < colNum; i++) tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, size));
                for (int i = 0; i < rowNum; i++) tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, size));


                
                tab.Controls.Add(tlp);
            }

            foreach(KeyValuePair<int, List<int>> pair in l_scenActs)
            {
                foreach(int act in pair.Value)
                {
                    for(int i = 0; i < l_ledCount[1]; i++)
                    {
                        if(l_ledSet.ContainsKey(i))
                        {
                            if(l_ledSet[i].group == act)
                            {
                                Button led = new Button();
                                led.Height = size - 5;
                                led.Width = size - 5;
                                led.Name = l_ledSet[i].butt.Name;
                                led.FlatStyle = FlatStyle.Flat;
                                // The keyframe at time 0 supplies the starting color, so every
                                // actuator a scenario lists needs a time-zero entry in that
                                // scenario's data, or this lookup throws.
                                Color col = l_ledData[pair.Key][act][0].Item1;
                                // Inverted LEDs flip only the alpha, so 200 becomes 55 and RGB is
                                // kept.
                                led.BackColor = l_ledSet[i].inverted ? Color.FromArgb(255 - col.A, col) : col;
                                // Searches all nested controls and takes the first match.
                                TableLayoutPanel ctrl = (TableLayoutPanel)this.Controls.Find("scen" + pair.Key, true)[0];
                                ctrl.Controls.Add(led, l_ledSet[i].col - minx, l_ledSet[i].row - miny);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts '#AARRGGBB' to four bytes A, R, G, B. The character at index i goes to digit
        /// slot i-1, so the '#' must come first; digits map through their char code minus 48, and
        /// uppercase A-F map to 10-15. For '#80FF0000', the bytes are 128, 255, 0, 0.
        /// </summary>
        public byte[] hexConverter(String str)
        {
            int[] col = new int[8];
            byte[] color = new byte[4];
            int sc = 0;

            for (int i = 0; i < str.Length; ++i)
            {
                if (str[i] == '#') continue;
                switch (str[i])
                {
                    case 'A':
                        col[i - 1] = 10;
                        break;
                    case 'B':
                        col[i - 1] = 11;
                        break;
                    case 'C':
                        col[i - 1] = 12;
                        break;
                    case 'D':
                        col[i - 1] = 13;
                        break;
                    case 'E':
                        col[i - 1] = 14;
                        break;
                    case 'F':
                        col[i - 1] = 15;
                        break;
                    default:
                        col[i - 1] = Convert.ToInt16(str[i]) - 48;
                        break;
                }
            }

            // Each pair of hex digits forms one byte: the high digit times 16 plus the low digit.
            for (int i = 0; i < color.Length; ++i)
            {
                color[i] = (byte)(col[sc] * 16 + col[sc + 1]);
                sc = sc + 2;
            }
            return color;
        }

        private void btnPlay_Click(object sender, EventArgs e)
        {
            int time = 0;
            int maxtime = 0;

            // Tab 0 is the layout, so only scenario tabs play; subtracting one gives the scenario
            // key.
            if(tabControl1.SelectedIndex > 0)
            {
                time = l_chanCT[l_scenChans[tabControl1.SelectedIndex - 1]];
                // Finds the latest keyframe time across all actuators in the scenario; fractional
                // times are truncated.
                foreach(int led in l_ledData[tabControl1.SelectedIndex - 1].Keys)
                {
                    foreach(double val in l_ledData[tabControl1.SelectedIndex - 1][led].Keys)
                    {
                        if (val > maxtime)
                            maxtime = (int)val;
                    }
                }

                play(time, maxtime);
            }
        }

        /// <summary>
        /// Advances the shared time by the cycle time after each delay, and every change fires
        /// numTime_ValueChanged, which recolors. With ct 100 and max 250, the values are 100, 200
        /// and 300, and the loop stops after 300. Keyframes show only when they fall on a multiple
        /// of ct.
        /// </summary>
        private async void play(int ct, int max)
        {
            // Disabling Play and the tabs prevents a second loop or a tab switch while this one
            // runs.
            btnPlay.Enabled = false;
            tabControl1.Enabled = false;
            lblStatus.Text = "Playing...";
            do
            {
                await Task.Delay(ct);
                // This change fires numTime_ValueChanged, which recolors the buttons.
                this.numTime.Value += ct;
                lblTimeValue.Text = Convert.ToString(this.numTime.Value);
            }while (this.numTime.Value <= max);
            // Resetting to zero triggers a recolor from the time-zero keyframes.
            this.numTime.Value = Decimal.Zero;
            lblTimeValue.Text = "0";
            tabControl1.Enabled = true;
            btnPlay.Enabled = true;
            lblStatus.Text = "";
        }

        /// <summary>
        /// Recolors the selected scenario's buttons when the current time has an exact keyframe for
        /// the LED's actuator; LEDs with no keyframe at this time keep their color.
        /// </summary>
        private void numTime_ValueChanged(object sender, EventArgs e)
        {
            if(tabControl1.SelectedIndex > 0)
            {
                // The Button cast in the foreach expects the panel to hold only LED buttons.
                foreach(Button led in ((TableLayoutPanel)this.Controls.Find("scen" + Convert.ToString(tabControl1.SelectedIndex - 1), true)[0]).Controls)
                {
                    // The LED is found by the number parsed from its button name, and its group
                    // then selects the actuator's keyframes.
                    if(l_ledData[tabControl1.SelectedIndex - 1][l_ledSet[getLedNumber(led)].group].ContainsKey((double)this.numTime.Value))
                    {
                        byte[] col = new byte[4];
                        col[0] = l_ledData[tabControl1.SelectedIndex - 1][l_ledSet[getLedNumber(led)].group][(double)this.numTime.Value].Item1.A;
                        col[1] = l_ledData[tabControl1.SelectedIndex - 1][l_ledSet[getLedNumber(led)].group][(double)this.numTime.Value].Item1.R;
                        col[2] = l_ledData[tabControl1.SelectedIndex - 1][l_ledSet[getLedNumber(led)].group][(double)this.numTime.Value].Item1.G;
                        col[3] = l_ledData[tabControl1.SelectedIndex - 1][l_ledSet[getLedNumber(led)].group][(double)this.numTime.Value].Item1.B;

                        // Inverted LEDs get an alpha of 255 minus the stored alpha.
                        if (l_ledSet[getLedNumber(led)].inverted)
                            led.BackColor = Color.FromArgb(255 - col[0], col[1], col[2], col[3]);
                        else
                            led.BackColor = Color.FromArgb(col[0], col[1], col[2], col[3]);
                    }
                }
            }
        }

        private void tabControl1_selectionChanged(object sender, EventArgs e)
        {
            // Setting zero on a non-zero value fires numTime_ValueChanged, so the newly shown
            // scenario starts from its time-zero colors.
            this.numTime.Value = Decimal.Zero;
            lblTimeValue.Text = "0";
        }

        /// <summary>
        /// Strips every 'led' from the name and parses the rest, so 'led12' gives 12; the result
        /// must be a key of l_ledSet.
        /// </summary>
        private int getLedNumber(Button led)
        {
            return Convert.ToInt16(Regex.Replace(led.Name, "led", ""));
        }

        /// <summary>
        /// Steps by one time unit rather than by a cycle time, and wraps to zero after the latest
        /// keyframe.
        /// </summary>
        private void btnStep_Click(object sender, EventArgs e)
        {
            int time = 0;
            int maxtime = 0;

            if (tabControl1.SelectedIndex > 0)
            {
                time = l_chanCT[l_scenChans[tabControl1.SelectedIndex - 1]];
                foreach (int led in l_ledData[tabControl1.SelectedIndex - 1].Keys)
                {
                    foreach (double val in l_ledData[tabControl1.SelectedIndex - 1][led].Keys)
                    {
                        if (val > maxtime)
                            maxtime = (int)val;
                    }
                }

                // Each change fires numTime_ValueChanged, which recolors only when a keyframe sits
                // exactly at the new integer time.
                this.numTime.Value++;
                lblTimeValue.Text = Convert.ToString(this.numTime.Value);

                if(this.numTime.Value > maxtime)
                {
                    this.numTime.Value = Decimal.Zero;
                    lblTimeValue.Text = "0";
                }
            }
        }

        /// <summary>
        /// Rewinds to time zero; the ValueChanged handler restores the time-zero colors.
        /// </summary>
        private void btnZero_Click(object sender, EventArgs e)
        {
            this.numTime.Value = Decimal.Zero;
            lblTimeValue.Text = "0";
        }
    }
}
