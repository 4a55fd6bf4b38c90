/*
 * Reads a saved .ltn project, a zip archive picked in a file dialog, and returns its contents
 * through out parameters. load extracts the archive into the current directory and then reads
 * three entries named after the project: a line list of occupied positions, a main XML with
 * settings, LEDs, scenarios and channels, and a data XML with timed colour keyframes per LED,
 * whose delimited strings stringConv parses. The extracted files are deleted before extraction and
 * again after reading, so only the archive remains on disk.
 */
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Controls;
using System.Xml;
using System.IO;
using System.IO.Compression;
using System;
using System.Windows;

using System.Windows.Forms;
using AniViewer;

namespace lightani
{
    class LoadProject
    {
        XmlDocument doc = new XmlDocument();

        //Output variables
        Dictionary<int, Led> l_ledSet = new Dictionary<int, Led>();
        Dictionary<int, Scenario> l_scenSet = new Dictionary<int, Scenario>();
        Dictionary<int, string> l_scenChans = new Dictionary<int, string>();
        Dictionary<int, List<int>> l_scenActs = new Dictionary<int, List<int>>();
        Dictionary<string, int> l_chanCT = new Dictionary<string, int>();
        Dictionary<string, int> l_chanWT = new Dictionary<string, int>();
        Dictionary<string, List<int>> l_chanSet = new Dictionary<string, List<int>>();

        /// <summary>
        /// Every out parameter gets an empty or default value first, so a cancelled dialog or a
        /// non-.ltn pick returns empty collections, zero counts, one group and a null fileName. The
        /// steps must run in this order, because extraction creates the files that the later reads
        /// open.
        /// </summary>
        public void load(out Dictionary<int, Led> l_ledSet, out Dictionary<int, Scenario> l_scenSet, out Dictionary<int, string> l_scenChans,
            out Dictionary<int, List<int>> l_scenActs, out Dictionary<string, int> l_chanCT, out Dictionary<string, int> l_chanWT, 
            out Dictionary<string, List<int>> l_chanSet, out int[] l_ledCount, out List<string> l_ocuPos, out int l_scenNumber, out int l_noGroups,
            out Dictionary<int, Dictionary<int, SortedDictionary<double, Tuple<System.Windows.Media.Color, int>>>> l_ledData, out string fileName)
        {

            //Initialize out variables
            l_ledSet = new Dictionary<int, Led>();
            l_scenSet = new Dictionary<int, Scenario>();
            l_scenChans = new Dictionary<int, string>();
            l_scenActs = new Dictionary<int, List<int>>();
            l_chanCT = new Dictionary<string, int>();
            l_chanWT = new Dictionary<string, int>();
            l_chanSet = new Dictionary<string, List<int>>();
            l_ledCount = new int[2];
            l_ocuPos = new List<string>();
            l_scenNumber = 0;
            l_noGroups = 1;
            l_ledData = new Dictionary<int, Dictionary<int, SortedDictionary<double, Tuple<System.Windows.Media.Color, int>>>>();
            fileName = null;

            String xmlFileName;
            String ledDataFile;
            String ocupationFile;

            int id;
            //Tüm marka tanımlamaları için geçici olacak renk Objesi
            BrushConverter bc = new BrushConverter();

            //Scenario settings variables
            string line, channelname, time, color, grad;
            int cycle, waittime;

            //Load file functions
            OpenFileDialog loadFileDialog = new OpenFileDialog();


            //Load XML file to project.
            loadFileDialog.InitialDirectory = "c:\\";
            loadFileDialog.Filter = "LTN project file (*.ltn)|*.ltn";

            loadFileDialog.FilterIndex = 0;
            loadFileDialog.RestoreDirectory = false;

            // The extension test ignores case, so "Project.LTN" is accepted.
            if (loadFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK &&
           String.Equals(Path.GetExtension(loadFileDialog.FileName), ".ltn", StringComparison.OrdinalIgnoreCase))
            {
                fileName = loadFileDialog.FileName;

                // These names carry no directory, so they resolve against the current directory,
                // the same place the archive is extracted to.
                xmlFileName = Path.GetFileNameWithoutExtension(loadFileDialog.FileName) + ".xml";
                ledDataFile = Path.GetFileNameWithoutExtension(loadFileDialog.FileName) + "_data.xml";
                ocupationFile = Path.GetFileNameWithoutExtension(loadFileDialog.FileName) + "_pos.xml";

                // ExtractToDirectory throws IOException when a target file already exists, so
                // leftovers from an earlier load are removed first.
                if (File.Exists(xmlFileName))
                {
                    File.Delete(xmlFileName);
                }

                if (File.Exists(ledDataFile))
                {
                    File.Delete(ledDataFile);
                }

                if (File.Exists(ocupationFile))
                {
                    File.Delete(ocupationFile);
                }

                ZipFile.ExtractToDirectory(loadFileDialog.FileName, Environment.CurrentDirectory);

                //Read occupation file
                using (StreamReader sr = new StreamReader(ocupationFile))
                {
                    while ((line = sr.ReadLine())!= null)
                    {
                        l_ocuPos.Add(line);
                    }
                }

                //Load Led variables from xml file
                doc = new XmlDocument();
                doc.Load(xmlFileName);
                XmlNodeList list = doc.GetElementsByTagName("setting");

                //Read led count first
                for (int i = 0; i < list.Count; i++)
                {
                    l_ledCount[0] = Convert.ToInt32(list[i].Attributes["ledCount0"].Value);
                    l_ledCount[1] = Convert.ToInt32(list[i].Attributes["ledCount1"].Value);

                    l_scenNumber = Convert.ToInt32(list[i].Attributes["scenNumber"].Value);

                    l_noGroups = Convert.ToInt32(list[i].Attributes["noGroups"].Value);

                    // Each grandchild of a setting element must carry a pos attribute; when one is
                    // missing, the indexer returns null and reading Value throws
                    // NullReferenceException.
                    foreach(XmlNode node in list[i])
                    {
                        foreach(XmlNode node2 in node)
                        {
                            l_ocuPos.Add(node2.Attributes["pos"].Value);
                        }
                        
                    }
                }

                //Read led list.
                list = doc.GetElementsByTagName("led");
                for (int i = 0; i < list.Count; i++)
                {
                    // Numeric attributes go through Convert.ToInt16, so their values must fit in
                    // -32768..32767. Setting Grid.Column and Grid.Row places the button once it is
                    // added to a Grid. Dictionary.Add throws on a repeated id.
                    Led current = new Led();
                    id = Convert.ToInt32(list[i].Attributes["id"].Value);
                    current.col = Convert.ToInt16(list[i].Attributes["column"].Value);
                    current.row = Convert.ToInt16(list[i].Attributes["row"].Value);
                    current.group = Convert.ToInt16(list[i].Attributes["actuator"].Value);
                    current.number = Convert.ToInt16(list[i].Attributes["number"].Value);
                    current.pwm = Convert.ToInt16(list[i].Attributes["pwm"].Value);
                    current.inverted = Convert.ToBoolean(list[i].Attributes["inverted"].Value);
                    current.butt.Background = (Brush)bc.ConvertFromString(list[i].Attributes["bgd"].Value);
                    current.butt.Name = list[i].Attributes["name"].Value;
                    current.butt.SetValue(Grid.ColumnProperty, current.col);
                    current.butt.SetValue(Grid.RowProperty, current.row);

                    l_ledSet.Add(id, current);

                }

                //Scenario tags
                list = doc.GetElementsByTagName("scenario");
                for (int i = 0; i < list.Count; i++)
                {
                    Scenario current = new Scenario();
                    List<int> ledList = new List<int>();
                    // A scenario's data, channel name and actuator list are stored under the same
                    // id in three dictionaries, and the actuator ids come from the children of
                    // every child element of the scenario.
                    id = Convert.ToInt16(list[i].Attributes["id"].Value);
                    current.name = list[i].Attributes["name"].Value;

                    current.decription = list[i].Attributes["description"].Value;
                    current.priority = Convert.ToInt16(list[i].Attributes["priority"].Value);

                    channelname = list[i].Attributes["channel"].Value;
                    foreach (XmlNode node in list[i])
                    {
                        foreach (XmlNode node2 in node)
                        {
                            ledList.Add(Convert.ToInt16(node2.Attributes["actuator_id"].Value));
                        }
                    }

                    l_scenSet.Add(id, current);
                    l_scenChans.Add(id, channelname);
                    l_scenActs.Add(id, ledList);

                }

                //Channel tags
                list = doc.GetElementsByTagName("channel");
                // Channels are keyed by their string id, the same kind of value stored per
                // scenario in l_scenChans; cycle time, wait time and actuator list go into three
                // dictionaries under that key.
                for (int i = 0; i < list.Count; i++)
                {
                    List<int> ledList = new List<int>();
                    channelname = list[i].Attributes["id"].Value;
                    cycle = Convert.ToInt16(list[i].Attributes["cycle_time"].Value);
                    waittime = Convert.ToInt16(list[i].Attributes["wait_time"].Value);
                    foreach (XmlNode node in list[i])
                    {
                        foreach (XmlNode node2 in node)
                        {
                            ledList.Add(Convert.ToInt16(node2.Attributes["actuator_id"].Value));
                        }
                    }

                    l_chanCT.Add(channelname, cycle);
                    l_chanWT.Add(channelname, waittime);
                    l_chanSet.Add(channelname, ledList);

                }

                //Now read the ledData file
                doc.Load(ledDataFile);
                list = doc.GetElementsByTagName("scenario");

                time = "";
                color = "";
                grad = "";
                // idx cycles 0,1,2 over an LED element's children, taking the first as the time
                // list, the second as the colour list and the third as the gradient list. It is
                // declared outside the loops, so every LED element must hold exactly three
                // children for the next one to start again at the time list.
                int idx = 0;

                // l_ledData is keyed by each scenario element's position in the data file (0, 1,
                // 2...), not by an id attribute, and inside that by each LED element's id.
                for (int i = 0; i < list.Count; i++)
                {
                    l_ledData.Add(i, new Dictionary<int, SortedDictionary<double, Tuple<System.Windows.Media.Color, int>>>());
                    foreach (XmlNode item in list[i])
                    {
                        l_ledData[i].Add(Convert.ToInt32(item.Attributes["id"].Value), new SortedDictionary<double, Tuple<System.Windows.Media.Color, int>>());
                        foreach (XmlNode item2 in item)
                        {

                            if(idx == 0)
                            {
                                time = item2.InnerText;
                                idx = 1;
                            }
                            else if (idx == 1)
                            {
                                color = item2.InnerText;
                                idx = 2;
                            }
                            else
                            {
                                grad = item2.InnerText;
                                idx = 0;
                            }
                        }

                        // For example, time "0;0.5Z", colour "Red;BlueZ" and grad "0;1Z" become
                        // the entries 0 → (Red, 0) and 0.5 → (Blue, 1).
                        Tuple<List<double>, List<Tuple<System.Windows.Media.Color, int>>> ledData = stringConv(time, color, grad);

                        int count = 0;

                        //Pass converted values to output
                        foreach (double f in ledData.Item1)
                        {
                            // The k-th time is paired with the k-th colour entry, so there must be
                            // at least as many colours as times; the SortedDictionary keeps keys
                            // ordered by time and throws on a repeated time.
                            l_ledData[i][Convert.ToInt32(item.Attributes["id"].Value)].Add(f, Tuple.Create(ledData.Item2[count].Item1, ledData.Item2[count].Item2));
                            count++;
                        }

                    }
                }

                //Delete unnecessary files.
                File.Delete(xmlFileName);
                File.Delete(ledDataFile);
                File.Delete(ocupationFile);

            }

        }

        /// <summary>
        /// Each argument is a list of items, each ending in ';' except the last, which is closed by
        /// 'Z'. Characters build up in temp until a separator: ';' converts and clears it, while
        /// 'Z' converts it only when it is non-empty. An item followed by neither is dropped, e.g.
        /// "1;2" yields only 1.
        /// </summary>
        private Tuple<List<double>, List<Tuple<System.Windows.Media.Color, int>>> stringConv(string time, string values, string grad)
        {
            string temp = "";

            List<double> timeOut = new List<double>();
            List<System.Windows.Media.Color> valOut = new List<System.Windows.Media.Color>();
            List<int> gradOut = new List<int>();

            List<Tuple<System.Windows.Media.Color, int>> final = new List<Tuple<System.Windows.Media.Color, int>>();

            int gradCount = 0;

            //Convert times from string to double
            for (int i = 0; i < time.Length; i++)
            {
                if (time[i] != 'Z')
                {
                    if(time[i] == ';')
                    {
                        timeOut.Add(Convert.ToDouble(temp));
                        temp = "";
                    }
                    else
                    {
                        temp = temp + time[i];
                    }
                }
                else
                {
                    if(temp.Length > 0)
                    timeOut.Add(Convert.ToDouble(temp));

                }
            }

            // 'Z' converts temp without clearing it, so temp must be reset before the next list is
            // read.
            temp = "";

            //Convert values from string to Color
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] != 'Z')
                {
                    if (values[i] == ';')
                    {
                        // ColorConverter accepts named colours and the #RGB, #ARGB, #RRGGBB and
                        // #AARRGGBB forms, and throws FormatException on anything else.
                        valOut.Add((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(temp));
                        temp = "";
                    }
                    else
                    {
                        temp = temp + values[i];
                    }
                }
                else
                {
                    if(temp.Length > 0)
                    valOut.Add((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(temp));
                }
            }

            temp = "";

            //Convert grad values from string to integer
            for (int i = 0; i < grad.Length; i++)
            {
                if (grad[i] != 'Z')
                {
                    if (grad[i] == ';')
                    {
                        gradOut.Add(Convert.ToInt32(temp));
                        temp = "";
                    }
                    else
                    {
                        temp = temp + grad[i];
                    }
                }
                else
                {
                    if(temp.Length > 0)
                    gradOut.Add(Convert.ToInt32(temp));
                }
            }

            // Each colour takes the gradient at the same index, so grad needs at least as many
            // items as values; the times stay in their own list for the caller to pair.
            foreach (System.Windows.Media.Color c in valOut)
            {
                final.Add(Tuple.Create(c, gradOut[gradCount]));
                gradCount++;
            }
            //Merge all values and return

            return new Tuple<List<double>, List<Tuple<System.Windows.Media.Color, int>>>(timeOut, final);
        }
    }
}
