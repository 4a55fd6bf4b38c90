/*
 * Writes a project's animation tables as pairs of XML files: one under data holding a
 * semicolon-separated value list, and one under structure describing that list's element type,
 * range and length. exportProject asks for a target folder and creates a fresh export folder with
 * data and structure subfolders. It then makes two passes over the same thirteen table indices.
 * The first pass builds each value list in the shared line5 field and counts its entries into
 * dataLength. The second pass fills a shared 23-line template and writes those counts as
 * ARRAYSIZE, so it must run after the first. Several tables walk the same per-animation timeline
 * in the same order, so their entries line up by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Windows;
using AniViewer;

namespace lightani
{
    /// <summary>
    /// Holds the export routine together with the folder paths and header lines that its two
    /// writing passes share. The fields are overwritten on each call, so a second export replaces
    /// the paths and buffers left by the first.
    /// </summary>
    class Export
    {
        /// <summary>
        /// e_ledData maps an animation key to actuator keys, each with a time-sorted timeline of a
        /// colour and an integer. e_scenChans gives each animation's channel name, e_chanCT that
        /// channel's cycle time, e_scenActs the actuators allowed in each animation, and e_chanSet
        /// the actuator ids of each channel. Every animation key in e_ledData must also be in
        /// e_scenChans and e_scenActs, and its channel must be in e_chanCT, or the indexers throw
        /// KeyNotFoundException.
        /// </summary>
        public void exportProject(Dictionary<int, Led> e_ledSet, Dictionary<int, string> e_scenChans, Dictionary<int, Scenario> e_scenSet, Dictionary<int, List<int>> e_scenActs,
                                Dictionary<string, List<int>> e_chanSet, Dictionary<string, int> e_chanCT, Dictionary<string, int> e_chanWT, int[] e_ledCount, List<string> e_ocuPos, int e_scenNumber, int e_noGroups, 
                                Dictionary<int, Dictionary<int, SortedDictionary<double, Tuple<System.Windows.Media.Color, int>>>> e_ledData, string currFile)
        {
            // One counter per output table, indexed like the switch cases 0 to 12. The first pass
            // increments a counter once per value written, and the second pass publishes it as
            // ARRAYSIZE. Its length also drives both loops, so adding a table means growing it and
            // adding a case to each switch.
            int[] dataLength = new int[13];

            // The using block disposes the dialog. Cancelling it, or picking a blank path, skips
            // the whole export, so no folders or files are created.
            using (System.Windows.Forms.FolderBrowserDialog FBD = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (FBD.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrWhiteSpace(FBD.SelectedPath))
                {                   
                        // The export always goes into a new subfolder of the chosen folder and
                        // never into an existing one.
                        folderPath = FBD.SelectedPath + "\\new_export";
                        // Appends _x until the path does not exist, then creates it with its data
                        // and structure subfolders. Example: with new_export and new_export_x
                        // already present, the third pass finds new_export_x_x free and uses it.
                        while (true)
                        {
  
                            // The subfolder paths are recomputed on each pass so they follow the
                            // final value of folderPath.
                            folderData = folderPath + "\\data";
                            folderStructur = folderPath + "\\structure";
                            // Only the top folder is tested. If it exists, the loop moves on to a
                            // new name, so an existing data or structure subfolder is never
                            // written into.
                            if (!Directory.Exists(folderPath))
                            {
                                Directory.CreateDirectory(folderPath);
                                Directory.CreateDirectory(folderData);
                                Directory.CreateDirectory(folderStructur);
                            break;
                            }
                            else
                            {
                                // The suffix grows by _x per collision, so repeated exports into
                                // the same folder produce new_export, new_export_x, new_export_x_x
                                // and so on.
                                folderPath += "_x";
                            }
                        }
                        
                        // The loop runs each table's case exactly once, in index order 0 to 12.
                        // These indices are also the dataLength slots that the second pass reads.
                        for (int i = 0; i < dataLength.Length; i++)
                        {
                            switch (i)
                            {
                                case 0://ACTUATOR_AR
                                    // line5 is a shared field, so each case resets it to the
                                    // opening value tag before appending. Without the reset, a
                                    // case would carry over the previous table's values.
                                    line5 = "<value TYPE=\"dec\">";
                                    using (StreamWriter sw = new StreamWriter(folderData + "\\ACTUATOR_AR.xml"))
                                    {
                                        // Every data file starts with the same XML declaration,
                                        // doctype and ditem root, and only the comment line
                                        // changes per table.
                                        sw.WriteLine(line1);
                                        sw.WriteLine(line2);
                                        line3 = "<!-- CUSTOMER\\ACTUATOR_AR.xml DOORS-ID  -->";
                                        sw.WriteLine(line3);
                                        sw.WriteLine(line4);

                                        // Lists the actuator key of every event, animation by
                                        // animation and in time order. Within one time step, keys
                                        // follow the order of the animation's actuator entries.
                                        // GRADIENT_AR, RELATIVE_TIME_AR and TARGET_VALUE_AR repeat
                                        // this exact traversal and filter, and NUMBER_OF_EVENT_AR
                                        // counts it per animation. Position k in each per-event
                                        // table therefore describes the same event.
                                        foreach (var kvp in e_ledData)
                                        {
                                            // end is the latest event time across all actuators of
                                            // this animation. Max on an empty timeline throws
                                            // InvalidOperationException, so each actuator entry
                                            // needs at least one event. Negative times leave end
                                            // at 0.
                                            double end = 0;
                                            foreach (var kvp1 in kvp.Value)
                                            {
                                                if (kvp1.Value.Keys.Max() > end)
                                                    end = kvp1.Value.Keys.Max();
                                            }
                                            // Steps j from 0 to end in increments of the
                                            // animation's channel cycle time, which must be
                                            // positive for the loop to advance. Because j is an
                                            // int compared against double keys, only events at
                                            // whole multiples of the cycle time are exported.
                                            // Example: with cycle time 20 and events at 0, 20 and
                                            // 35, end is 35, j visits only 0 and 20, and the event
                                            // at 35 is not listed.
                                            for (int j = 0; j <= end; j += e_chanCT[e_scenChans[kvp.Key]])
                                            {
                                                foreach (var kvp1 in kvp.Value)
                                                {
                                                    // An event is written only if its actuator belongs
                                                    // to this animation in e_scenActs and has an entry
                                                    // at exactly time j.
                                                    if (e_scenActs[kvp.Key].Contains(kvp1.Key) && kvp1.Value.ContainsKey(j))
                                                    {
                                                        line5 += Convert.ToString(kvp1.Key) + ";";
                                                        dataLength[i]++;
                                                    }
                                                }
                                            }
                                        }
                                        // Drops the trailing separator. With no values, the result
                                        // is just the opening tag followed directly by the closing
                                        // tag.
                                        line5 = line5.TrimEnd(';');
                                        line5 += "</value>";
                                        sw.WriteLine(line5);
                                        sw.WriteLine(lineEnd);
                                    }
                                    break;
                                case 1://ACTUATOR_STARTUP_AR
                                    line5 = "<value TYPE=\"dec\">";
                                    string fileAct = folderData + "\\ACTUATOR_STARTUP_AR.xml";
                                    // Keys and values are both the actuator id, so iterating
                                    // Values yields all ids in ascending order. Add throws
                                    // ArgumentException if an id appears in two channels, so each
                                    // actuator must be listed under one channel only.
                                    SortedDictionary<int, int> sortChan = new SortedDictionary<int, int>();
                                    using (StreamWriter sw = new StreamWriter(fileAct))
                                    {
                                        sw.WriteLine(line1);
                                        sw.WriteLine(line2);
                                        line3 = "<!-- CUSTOMER\\ACTUATOR_STARTUP_AR.xml DOORS-ID  -->";
                                        sw.WriteLine(line3);
                                        sw.WriteLine(line4);

                                        // Flattens every channel's id list. A channel with an
                                        // empty list adds nothing.
                                        foreach (var kvp in e_chanSet.Values)
                                        {
                                            foreach (var kvp1 in kvp)
                                            {
                                                sortChan.Add(kvp1, kvp1);
                                            }
                                        }
                                        // Each id is written once, so dataLength[1] ends as the
                                        // total number of ids across all channels.
                                        foreach(var kvp1 in sortChan.Values)
                                        {
                                            line5 += Convert.ToString(kvp1) + ";";
                                            dataLength[i]++;
                                        }

                                        line5 = line5.TrimEnd(';');
                                        line5 += "</value>";
                                        sw.WriteLine(line5);
                                        sw.WriteLine(lineEnd);
                                    }
                                    break;
                                case 2://GRADIENT_AR
                                    line5 = "<value TYPE=\"dec\">";
                                    using (StreamWriter sw = new StreamWriter(folderData + "\\GRADIENT_AR.xml"))
                                    {
                                        sw.WriteLine(line1);
                                        sw.WriteLine(line2);
                                        line3 = "<!-- CUSTOMER\\GRADIENT_AR.xml DOORS-ID  -->";
                                        sw.WriteLine(line3);
                                        sw.WriteLine(line4);

                                        foreach (var kvp in e_ledData)
                                        {
                                            double end = 0;
                                            foreach (var kvp1 in kvp.Value)
                                            {
                                                if (kvp1.Value.Keys.Max() > end)
                                                    end = kvp1.Value.Keys.Max();
                                            }
                                            for (int j = 0; j <= end; j += e_chanCT[e_scenChans[kvp.Key]])
                                            {
                                                foreach (var kvp1 in kvp.Value)
                                                {
                                                    if (e_scenActs[kvp.Key].Contains(kvp1.Key) && kvp1.Value.ContainsKey(j))
                                                    {
                                                        // Writes the event's integer tuple item instead of
                                                        // the actuator key. Otherwise the walk matches
                                                        // ACTUATOR_AR, so the k-th gradient belongs to the
                                                        // k-th actuator entry there.
                                                        line5 += Convert.ToString(kvp1.Value[j].Item2) + ";";
                                                        dataLength[i]++;
                                                    }
                                                }
                                            }
                                        }
                                        line5 = line5.TrimEnd(';');
                                        line5 += "</value>";
                                        sw.WriteLine(line5);
                                        sw.WriteLine(lineEnd);
                                    }
                                    break;
                                case 3://NUMBER_OF_ACT_PER_CHANNEL_AR
                                    line5 = "<value TYPE=\"dec\">";
                                    using (StreamWriter sw = new StreamWriter(folderData + "\\NUMBER_OF_ACT_PER_CHANNEL_AR.xml"))
                                    {
                                        sw.WriteLine(line1);
                                        sw.WriteLine(line2);
                                        line3 = "<!-- CUSTOMER\\NUMBER_OF_ACT_PER_CHANNEL_AR.xml DOORS-ID  -->";
                                        sw.WriteLine(line3);
                                        sw.WriteLine(line4);

                                        // Writes one entry per channel, giving how many actuator
                                        // ids that channel lists. As a result, dataLength[3]
                                        // equals the channel count written to NUMBER_OF_CHANNELS.
                                        foreach (var kvp in e_chanSet.Values)
                                        {
                                                line5 += Convert.ToString(kvp.Count) + ";";
                                                dataLength[i]++;
                                        }

                                        line5 = line5.TrimEnd(';');
                                        line5 += "</value>";
                                        sw.WriteLine(line5);
                                        sw.WriteLine(lineEnd);

                                    }
                                    break;
                                case 4://NUMBER_OF_ACTUATORS
                                    line5 = "<value TYPE=\"dec\">";
                                    using (StreamWriter sw = new StreamWriter(folderData + "\\NUMBER_OF_ACTUATORS.xml"))
                                    {
                                        sw.WriteLine(line1);
                                        sw.WriteLine(line2);
                                        line3 = "<!-- CUSTOMER\\NUMBER_OF_ACTUATORS.xml DOORS-ID  -->";
                                        sw.WriteLine(line3);
                                        sw.WriteLine(line4);
                                        // Sums the channel lists into a single total; for example,
                                        // channels with 3 and 2 ids give 5. Case 1 would already
                                        // have thrown on a repeated id, so this total equals the
                                        // number of ids written to ACTUATOR_STARTUP_AR.
                                        int tmp = 0;
                                        foreach (var kvp in e_chanSet.Values)
                                        {
                                             tmp += kvp.Count;
                                        }
                                        line5 += Convert.ToString(tmp);
                                        // Scalar tables still record a length of 1, which becomes
                                        // ARRAYSIZE 1 in their structure file.
                                        dataLength[i]++;
                                        line5 += "</value>";
                                        sw.WriteLine(line5);
                                        sw.WriteLine(lineEnd);
                                    }
                                    break;
                                case 5://NUMBER_OF_ANIMATIONS
                                    line5 = "<value TYPE=\"dec\">";
                                    using (StreamWriter sw = new StreamWriter(folderData + "\\NUMBER_OF_ANIMATIONS.xml"))
                                    {
                                        sw.WriteLine(line1);
                                        sw.WriteLine(line2);
                                        line3 = "<!-- CUSTOMER\\NUMBER_OF_ANIMATIONS.xml DOORS-ID  -->";
                                        sw.WriteLine(line3);
                                        sw.WriteLine(line4);
                                        // Counts the animations that have LED data, which is the
                                        // same set the timeline walks iterate, rather than the
                                        // entries of e_scenSet.
                                        line5 += Convert.ToString(e_ledData.Count);
                                        dataLength[i]++;
                                        line5 += "</value>";
                                        sw.WriteLine(line5);
                                        sw.WriteLine(lineEnd);
                                    }
                                    break;
                                case 6://NUMBER_OF_EVENT_AR
                                    line5 = "<value TYPE=\"dec\">";
                                    using (StreamWriter sw = new StreamWriter(folderData + "\\NUMBER_OF_EVENT_AR.xml"))
                                    {
                                        sw.WriteLine(line1);
                                        sw.WriteLine(line2);
                                        line3 = "<!-- CUSTOMER\\NUMBER_OF_EVENT_AR.xml DOORS-ID  -->";
                                        sw.WriteLine(line3);
                                        sw.WriteLine(line4);
                                        // Counts the events of each animation using the same walk
                                        // and filter as ACTUATOR_AR, writing one count per
                                        // animation. Example: animations with 4 and 2 exported
                                        // events give 4;2, and the 6 entries of ACTUATOR_AR split
                                        // into their first 4 and last 2.
                                        int tmp = 0;
                                        foreach (var kvp in e_ledData)
                                        {
                                            double end = 0;
                                            foreach (var kvp1 in kvp.Value)
                                            {
                                                if (kvp1.Value.Keys.Max() > end)
                                                    end = kvp1.Value.Keys.Max();
                                            }
                                            for (int j = 0; j <= end; j += e_chanCT[e_scenChans[kvp.Key]])
                                            {
                                                foreach (var kvp1 in kvp.Value)
                                                {
                                                    if (e_scenActs[kvp.Key].Contains(kvp1.Key) && kvp1.Value.ContainsKey(j))
                                                    {
                                                        tmp++;
                                                    }
                                                }
                                            }
                                            // An animation with no exported event still writes 0.
                                            // This keeps exactly one entry per animation, so the
                                            // list has as many entries as NUMBER_OF_ANIMATIONS
                                            // states.
                                            line5 += Convert.ToString(tmp) + ";";
                                            dataLength[i]++;
                                            // Resetting the counter per animation makes each entry
                                            // a per-animation count rather than a running total.
                                            tmp = 0;
                                        }

                                        line5 = line5.TrimEnd(';');
                                        line5 += "</value>";
                                        sw.WriteLine(line5);
                                        sw.WriteLine(lineEnd);
                                    }
                                    break;
                                case 7://NUMBER_OF_CHANNELS
                                    line5 = "<value TYPE=\"dec\">";
                                    using (StreamWriter sw = new StreamWriter(folderData + "\\NUMBER_OF_CHANNELS.xml"))
                                    {
                                        sw.WriteLine(line1);
                                        sw.WriteLine(line2);
                                        line3 = "<!-- CUSTOMER\\NUMBER_OF_CHANNELS.xml DOORS-ID  -->";
                                        sw.WriteLine(line3);
                                        sw.WriteLine(line4);
                                        // A single value: the number of channels in e_chanSet.
                                        line5 += Convert.ToString(e_chanSet.Count);
                                        dataLength[i]++;
                                        line5 += "</value>";
                                        sw.WriteLine(line5);
                                        sw.WriteLine(lineEnd);
                                    }
                                    break;
                                case 8://PRIORITY_AR
                                    line5 = "<value TYPE=\"dec\">";
                                    using (StreamWriter sw = new StreamWriter(folderData + "\\PRIORITY_AR.xml"))
                                    {
                                        sw.WriteLine(line1);
                                        sw.WriteLine(line2);
                                        line3 = "<!-- CUSTOMER\\PRIORITY_AR.xml DOORS-ID  -->";
                                        sw.WriteLine(line3);
                                        sw.WriteLine(line4);
                                        // Writes one priority per scenario in e_scenSet's
                                        // enumeration order. This is a different collection from
                                        // the e_ledData keys that order the event tables.
                                        foreach(var kvp in e_scenSet.Values)
                                        {
                                            line5 += Convert.ToString(kvp.priority) + ";";
                                            dataLength[i]++;
                                        }
                                        line5 = line5.TrimEnd(';');
                                        line5 += "</value>";
                                        sw.WriteLine(line5);
                                        sw.WriteLine(lineEnd);
                                    }
                                    break;
                                case 9://RELATIVE_TIME_AR
                                    line5 = "<value TYPE=\"dec\">";
                                    using (StreamWriter sw = new StreamWriter(folderData + "\\RELATIVE_TIME_AR.xml"))
                                    {
                                        sw.WriteLine(line1);
                                        sw.WriteLine(line2);
                                        line3 = "<!-- CUSTOMER\\RELATIVE_TIME_AR.xml DOORS-ID  -->";
                                        sw.WriteLine(line3);
                                        sw.WriteLine(line4);
                                        // tmp holds the time of the last step already reported
                                        // with a delay. It is reset to 0 at the start of each
                                        // animation, so a delay never spans two animations.
                                        double tmp = 0;
                                        foreach (var kvp in e_ledData)
                                        {
                                            tmp = 0;
                                            double end = 0;
                                            foreach (var kvp1 in kvp.Value)
                                            {
                                                if (kvp1.Value.Keys.Max() > end)
                                                    end = kvp1.Value.Keys.Max();
                                            }
                                            // Uses the same traversal and filter as ACTUATOR_AR,
                                            // so each delay sits at the position of its own event.
                                            for (int j = 0; j <= end; j += e_chanCT[e_scenChans[kvp.Key]])
                                            {
                                                foreach (var kvp1 in kvp.Value)
                                                {
                                                    if (e_scenActs[kvp.Key].Contains(kvp1.Key) && kvp1.Value.ContainsKey(j))
                                                    {
                                                        // The first event of a time step later than tmp gets
                                                        // the gap in cycles and moves tmp forward. Further
                                                        // events in the same step, and every event at time
                                                        // 0, get 0. Example with cycle time 20: two events
                                                        // at 0 and one at 60 give 0;0;3, because (60 - 0) /
                                                        // 20 = 3.
                                                        if (j > tmp)
                                                        {
                                                            // j and tmp are both multiples of the cycle time, so
                                                            // this division gives a whole number of cycles.
                                                            line5 += Convert.ToString((j - tmp) / e_chanCT[e_scenChans[kvp.Key]]) + ";";
                                                            tmp = j;
                                                            dataLength[i]++;
                                                        }
                                                        else
                                                        {
                                                            line5 += "0;";
                                                            dataLength[i]++;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        line5 = line5.TrimEnd(';');
                                        line5 += "</value>";
                                        sw.WriteLine(line5);
                                        sw.WriteLine(lineEnd);
                                    }
                                    break;
                                case 10://TARGET_VAL_STARTUP_AR
                                    line5 = "<value TYPE=\"dec\">";
                                    string fileTarget = folderData + "\\TARGET_VAL_STARTUP_AR.xml";
                                    using (StreamWriter sw = new StreamWriter(fileTarget))
                                    {
                                        sw.WriteLine(line1);
                                        sw.WriteLine(line2);
                                        line3 = "<!-- CUSTOMER\\TARGET_VAL_STARTUP_AR.xml DOORS-ID  -->";
                                        sw.WriteLine(line3);
                                        sw.WriteLine(line4);

                                        // Walks each channel's actuator ids in the order stored in
                                        // e_chanSet and writes one start-up value per id.
                                        foreach (var kvp in e_chanSet.Values)
                                        {
                                            foreach (var act in kvp)
                                            {
                                                // Maps the actuator id to the key of the first LED
                                                // whose group equals it. First throws
                                                // InvalidOperationException when no LED carries that
                                                // group. When several do, only the first one's
                                                // settings are used.
                                                var individ = e_ledSet.First(x => x.Value.group == act).Key;
                                            // A pwm of 0 selects on/off output. The value is 1
                                            // when the first element of hexConverter's result for
                                            // the button's background string is 255, and 0
                                            // otherwise.
                                            if (e_ledSet[individ].pwm == 0)
                                            {
                                                // The source is the LED button's Background brush at
                                                // the moment of export, converted to its string
                                                // form.
                                                if (fun.hexConverter(Convert.ToString(e_ledSet[individ].butt.Background))[0] == 255)
                                                {
                                                    line5 += "1;";
                                                }
                                                else
                                                {
                                                    line5 += "0;";
                                                }
                                                // Each id counts once, whichever branch wrote it, so
                                                // dataLength[10] equals the number of ids across all
                                                // channels.
                                                dataLength[i]++;
                                            }
                                            else
                                            {
                                                // Any other pwm setting scales that element to the 0
                                                // to 200 range described in the TARGET_VALUE_AR
                                                // structure file. For 255: 255 / 2.55 = 100, doubled
                                                // to 200. For 128: 128 / 2.55 ≈ 50.2, rounded to 50,
                                                // doubled to 100. Rounding before doubling means
                                                // only even numbers are produced.
                                                line5 += Convert.ToString(Math.Round(fun.hexConverter(Convert.ToString(e_ledSet[individ].butt.Background))[0] / 2.55) * 2) + ";";
                                                dataLength[i]++;
                                            }
                                        }
                                            }
                                        
                                        line5 = line5.TrimEnd(';');
                                        line5 += "</value>";
                                        sw.WriteLine(line5);
                                        sw.WriteLine(lineEnd);
                                    }
                                    break;
                                case 11://TARGET_VALUE_AR
                                    line5 = "<value TYPE=\"dec\">";
                                    using (StreamWriter sw = new StreamWriter(folderData + "\\TARGET_VALUE_AR.xml"))
                                    {
                                        sw.WriteLine(line1);
                                        sw.WriteLine(line2);
                                        line3 = "<!-- CUSTOMER\\TARGET_VALUE_AR.xml DOORS-ID  -->";
                                        sw.WriteLine(line3);
                                        sw.WriteLine(line4);
                                        // Uses the same event walk as ACTUATOR_AR, so each target
                                        // value lines up with the actuator entry at the same
                                        // position.
                                        foreach(var kvp in e_ledData)
                                        {
                                            double end = 0;
                                            foreach (var kvp1 in kvp.Value)
                                            {
                                                if (kvp1.Value.Keys.Max() > end)
                                                    end = kvp1.Value.Keys.Max();
                                            }
                                            for(int j = 0; j <= end; j += e_chanCT[e_scenChans[kvp.Key]])
                                            {
                                                foreach (var kvp1 in kvp.Value)
                                                {
                                                    if(e_scenActs[kvp.Key].Contains(kvp1.Key) && kvp1.Value.ContainsKey(j))
                                                    {
                                                        // As in TARGET_VAL_STARTUP_AR, the event's actuator
                                                        // key is looked up as an LED group. The first LED of
                                                        // that group decides whether the value is on/off or
                                                        // scaled, and a missing group makes First throw.
                                                        var individ = e_ledSet.First(x => x.Value.group == kvp1.Key).Key;
                                                        if (e_ledSet[individ].pwm == 0)
                                                        {
                                                            // Unlike the start-up table, the source here is the
                                                            // colour stored in the event at time j, not the
                                                            // button's current background.
                                                            if (fun.hexConverter(Convert.ToString(kvp1.Value[j].Item1))[0] == 255)
                                                            {
                                                                line5 += "1;";
                                                            }
                                                            else
                                                            {
                                                                line5 += "0;";
                                                            }
                                                            // Only one value is written per event, whichever
                                                            // branch is taken, so this count stays equal to the
                                                            // count in ACTUATOR_AR.
                                                            dataLength[i]++;
                                                        }
                                                        else
                                                        { 
                                                            // Applies the same 0 to 200 scaling as the start-up
                                                            // table; for example, an element of 128 gives 100.
                                                            line5 += Convert.ToString(Math.Round(fun.hexConverter(Convert.ToString(kvp1.Value[j].Item1))[0] / 2.55) * 2) + ";";
                                                            dataLength[i]++;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        line5 = line5.TrimEnd(';');
                                        line5 += "</value>";
                                        sw.WriteLine(line5);
                                        sw.WriteLine(lineEnd);
                                    }
                                    break;
                                case 12://WAIT_TIME_AR
                                    line5 = "<value TYPE=\"dec\">";
                                    using (StreamWriter sw = new StreamWriter(folderData + "\\WAIT_TIME_AR.xml"))
                                    {
                                        sw.WriteLine(line1);
                                        sw.WriteLine(line2);
                                        line3 = "<!-- CUSTOMER\\WAIT_TIME_AR.xml DOORS-ID  -->";
                                        sw.WriteLine(line3);
                                        sw.WriteLine(line4);

                                        // Writes one wait time per entry of e_chanWT, in that
                                        // dictionary's enumeration order. Its length therefore
                                        // follows e_chanWT, not e_chanSet.
                                        foreach (var kvp in e_chanWT.Values)
                                        {
                                            line5 += Convert.ToString(kvp) + ";";
                                            dataLength[i]++;
                                        }

                                        line5 = line5.TrimEnd(';');
                                        line5 += "</value>";
                                        sw.WriteLine(line5);
                                        sw.WriteLine(lineEnd);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        // The template for every structure file. Slots 2, 4, 6, 9, 10, 11 and 13
                        // are blanks that each case below overwrites, and the rest are fixed. Each
                        // case sets all seven slots, so values from the previous table never leak
                        // into the next file.
                        string[] line = new string[23];
                        line[0] = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>";
                        line[1] = "<!DOCTYPE sitem SYSTEM \"./sitem.dtd\">";
                        line[2] = "";
                        line[3] = "<sitem>";
                        line[4] = "";
                        line[5] = "<autor>sollavia</autor>";
                        line[6] = "";
                        line[7] = "<readonly BOOL=\"false\"/>";
                        line[8] = "<target MEM=\"ROM\"/>";
                        line[9] = "";
                        line[10] = "";
                        line[11] = "";
                        // These fields are the same for every table: offset 0 and an identity
                        // encode and decode formula, so stored values equal the written numbers.
                        line[12] = "<offset>0</offset>";
                        line[13] = "";
                        line[14] = "<formula>";
                        line[15] = "<encode>x/1</encode>";
                        line[16] = "<decode>x*1</decode>";
                        line[17] = "</formula>";
                        line[18] = "<namingconvention>Ani</namingconvention>";
                        line[19] = "<traceability>";
                        line[20] = "<doorsid></doorsid>";
                        line[21] = "</traceability>";
                        line[22] = "</sitem>";
                    // The second pass over the same indices. It must follow the first because
                    // ARRAYSIZE reads the counts collected there.
                    for (int i = 0; i < dataLength.Length; i++)
                    {
                        switch (i)
                        {
                            case 0://ACTUATOR_AR
                                using (StreamWriter sw = new StreamWriter(folderStructur + "\\ACTUATOR_AR.xml"))
                                {
                                    line[2] = "<!-- structure/ACTUATOR_AR.xml DOORS-ID  -->";
                                    // Each title and file name matches the data file written under
                                    // the same index in the first pass.
                                    line[4] = "<titel>ACTUATOR_AR</titel>";
                                    line[6] = "<comment>Actuator ID for current anim. step SysIS_460)</comment>";
                                    // ARRAYSIZE is the number of values in the matching data file;
                                    // for example, 6 exported events give ARRAYSIZE="6".
                                    line[9] = "<datatype TYPE=\"u8\" ARRAYSIZE=\"" + dataLength[i] + "\"/>";
                                    line[10] = "<max>255</max>";
                                    line[11] = "<min>0</min>";
                                    line[13] = "<metricunit>Array</metricunit>";
                                    // Writes all 23 template lines in order, including the blank
                                    // ones.
                                    foreach (string s in line)
                                    {
                                        sw.WriteLine(s);
                                    }
                                    
                                }
                                break;
                            case 1://ACTUATOR_STARTUP_AR
                                using (StreamWriter sw = new StreamWriter(folderStructur + "\\ACTUATOR_STARTUP_AR.xml"))
                                {
                                    line[2] = "<!-- structure/ACTUATOR_STARTUP_AR.xml DOORS-ID  -->";
                                    line[4] = "<titel>ACTUATOR_STARTUP_AR</titel>";
                                    line[6] = "<comment>Actuators which are processed in start-up phase (SysIS_467)</comment>";
                                    line[9] = "<datatype TYPE=\"u8\" ARRAYSIZE=\"" + dataLength[i] + "\"/>";
                                    line[10] = "<max>255</max>";
                                    line[11] = "<min>0</min>";
                                    line[13] = "<metricunit>Array</metricunit>";
                                    foreach (string s in line)
                                    {
                                        sw.WriteLine(s);
                                    }

                                }
                                break;
                            case 2://GRADIENT_AR
                                using (StreamWriter sw = new StreamWriter(folderStructur + "\\GRADIENT_AR.xml"))
                                {
                                    line[2] = "<!-- structure/GRADIENT_AR.xml DOORS-ID  -->";
                                    line[4] = "<titel>GRADIENT_AR</titel>";
                                    line[6] = "<comment>Gradient to reach target value (SysIS_462)</comment>";
                                    // Gradients are declared u16 with a range of 0 to 65535, wider
                                    // than the u8 tables.
                                    line[9] = "<datatype TYPE=\"u16\" ARRAYSIZE=\"" + dataLength[i] + "\"/>";
                                    line[10] = "<max>65535</max>";
                                    line[11] = "<min>0</min>";
                                    line[13] = "<metricunit>Array</metricunit>";
                                    foreach (string s in line)
                                    {
                                        sw.WriteLine(s);
                                    }

                                }
                                break;
                            case 3://NUMBER_OF_ACT_PER_CHANNEL_AR
                                using (StreamWriter sw = new StreamWriter(folderStructur + "\\NUMBER_OF_ACT_PER_CHANNEL_AR.xml"))
                                {
                                    line[2] = "<!-- structure/NUMBER_OF_ACT_PER_CHANNEL_AR.xml DOORS-ID  -->";
                                    line[4] = "<titel>NUMBER_OF_ACT_PER_CHANNEL_AR</titel>";
                                    line[6] = "<comment>How many actuators belongs to each channel (SysIS_205)</comment>";
                                    line[9] = "<datatype TYPE=\"u8\" ARRAYSIZE=\"" + dataLength[i] + "\"/>";
                                    line[10] = "<max>255</max>";
                                    line[11] = "<min>0</min>";
                                    line[13] = "<metricunit>Array</metricunit>";
                                    foreach (string s in line)
                                    {
                                        sw.WriteLine(s);
                                    }

                                }
                                break;
                            case 4://NUMBER_OF_ACTUATORS
                                using (StreamWriter sw = new StreamWriter(folderStructur + "\\NUMBER_OF_ACTUATORS.xml"))
                                {
                                    line[2] = "<!-- structure/NUMBER_OF_ACTUATORS.xml DOORS-ID  -->";
                                    line[4] = "<titel>NUMBER_OF_ACTUATORS</titel>";
                                    line[6] = "<comment>Overall number of actuators (SysIS_464)</comment>";
                                    line[9] = "<datatype TYPE=\"u8\" ARRAYSIZE=\"" + dataLength[i] + "\"/>";
                                    line[10] = "<max>255</max>";
                                    line[11] = "<min>0</min>";
                                    // Scalar tables use the unit - instead of Array, matching
                                    // their ARRAYSIZE of 1.
                                    line[13] = "<metricunit>-</metricunit>";
                                    foreach (string s in line)
                                    {
                                        sw.WriteLine(s);
                                    }

                                }
                                break;
                            case 5://NUMBER_OF_ANIMATIONS
                                using (StreamWriter sw = new StreamWriter(folderStructur + "\\NUMBER_OF_ANIMATIONS.xml"))
                                {
                                    line[2] = "<!-- structure/NUMBER_OF_ANIMATIONS.xml DOORS-ID  -->";
                                    line[4] = "<titel>NUMBER_OF_ANIMATIONS</titel>";
                                    line[6] = "<comment>Overall number of animations (SysIS_466)</comment>";
                                    line[9] = "<datatype TYPE=\"u8\" ARRAYSIZE=\"" + dataLength[i] + "\"/>";
                                    line[10] = "<max>255</max>";
                                    line[11] = "<min>0</min>";
                                    line[13] = "<metricunit>-</metricunit>";
                                    foreach (string s in line)
                                    {
                                        sw.WriteLine(s);
                                    }
                                }
                                break;
                            case 6://NUMBER_OF_EVENT_AR
                                using (StreamWriter sw = new StreamWriter(folderStructur + "\\NUMBER_OF_EVENT_AR.xml"))
                                {
                                    line[2] = "<!-- structure/NUMBER_OF_EVENT_AR.xml DOORS-ID  -->";
                                    line[4] = "<titel>NUMBER_OF_EVENT_AR</titel>";
                                    line[6] = "<comment>Number of events for each animation (SysIS_458)</comment>";
                                    // Event counts are declared u16, so a single animation's count
                                    // may exceed 255 without leaving the declared range.
                                    line[9] = "<datatype TYPE=\"u16\" ARRAYSIZE=\"" + dataLength[i] + "\"/>";
                                    line[10] = "<max>65535</max>";
                                    line[11] = "<min>0</min>";
                                    line[13] = "<metricunit>Array</metricunit>";
                                    foreach (string s in line)
                                    {
                                        sw.WriteLine(s);
                                    }
                                }
                                break;
                            case 7://NUMBER_OF_CHANNELS
                                using (StreamWriter sw = new StreamWriter(folderStructur + "\\NUMBER_OF_CHANNELS.xml"))
                                {
                                    line[2] = "<!-- structure/NUMBER_OF_CHANNELS.xml DOORS-ID  -->";
                                    line[4] = "<titel>NUMBER_OF_CHANNELS</titel>";
                                    line[6] = "<comment>Overall number of channels (SysIS_465)</comment>";
                                    line[9] = "<datatype TYPE=\"u8\" ARRAYSIZE=\"" + dataLength[i] + "\"/>";
                                    line[10] = "<max>255</max>";
                                    line[11] = "<min>0</min>";
                                    line[13] = "<metricunit>-</metricunit>";
                                    foreach (string s in line)
                                    {
                                        sw.WriteLine(s);
                                    }
                                }
                                break;
                            case 8://PRIORITY_AR
                                using (StreamWriter sw = new StreamWriter(folderStructur + "\\PRIORITY_AR.xml"))
                                {
                                    line[2] = "<!-- structure/PRIORITY_AR.xml DOORS-ID  -->";
                                    line[4] = "<titel>PRIORITY_AR</titel>";
                                    line[6] = "<comment>Priorities of animations (SysIS_463)</comment>";
                                    line[9] = "<datatype TYPE=\"u8\" ARRAYSIZE=\"" + dataLength[i] + "\"/>";
                                    line[10] = "<max>255</max>";
                                    line[11] = "<min>0</min>";
                                    line[13] = "<metricunit>Array</metricunit>";
                                    foreach (string s in line)
                                    {
                                        sw.WriteLine(s);
                                    }
                                }
                                break;
                            case 9://RELATIVE_TIME_AR
                                using (StreamWriter sw = new StreamWriter(folderStructur + "\\RELATIVE_TIME_AR.xml"))
                                {
                                    line[2] = "<!-- structure/RELATIVE_TIME_AR.xml DOORS-ID  -->";
                                    line[4] = "<titel>RELATIVE_TIME_AR</titel>";
                                    line[6] = "<comment>Relative time to next animation step (unit: how many cycles shall animMgr wait till next step) (SysIS_459)</comment>";
                                    // Declared as u8, so the declared range covers gaps between
                                    // steps of at most 255 cycles.
                                    line[9] = "<datatype TYPE=\"u8\" ARRAYSIZE=\"" + dataLength[i] + "\"/>";
                                    line[10] = "<max>255</max>";
                                    line[11] = "<min>0</min>";
                                    line[13] = "<metricunit>Array</metricunit>";
                                    foreach (string s in line)
                                    {
                                        sw.WriteLine(s);
                                    }
                                }
                                break;
                            case 10://TARGET_VAL_STARTUP_AR
                                using (StreamWriter sw = new StreamWriter(folderStructur + "\\TARGET_VAL_STARTUP_AR.xml"))
                                {
                                    line[2] = "<!-- structure/TARGET_VAL_STARTUP_AR.xml DOORS-ID  -->";
                                    line[4] = "<titel>TARGET_VAL_STARTUP_AR</titel>";
                                    line[6] = "<comment>Target values during start up (SysIS_468)</comment>";
                                    line[9] = "<datatype TYPE=\"u8\" ARRAYSIZE=\"" + dataLength[i] + "\"/>";
                                    line[10] = "<max>255</max>";
                                    line[11] = "<min>0</min>";
                                    line[13] = "<metricunit>Array</metricunit>";
                                    foreach (string s in line)
                                    {
                                        sw.WriteLine(s);
                                    }
                                }
                                break;
                            case 11://TARGET_VALUE_AR
                                using (StreamWriter sw = new StreamWriter(folderStructur + "\\TARGET_VALUE_AR.xml"))
                                {
                                    line[2] = "<!-- structure/TARGET_VALUE_AR.xml DOORS-ID  -->";
                                    line[4] = "<titel>TARGET_VALUE_AR</titel>";
                                    // The \n escapes put line breaks inside the comment element.
                                    // The text documents the 0/1 and 0 to 200 encodings produced
                                    // in the data pass.
                                    line[6] = "<comment>Target value for current anim. step.\n- for DO actuator set 0 - OFF, 1 - ON,\n- for PWM actuator set 0(0% duty) - 200(100% duty) - resolution 0,5% pre one digit.  (SysIS_461)</comment>";
                                    line[9] = "<datatype TYPE=\"u8\" ARRAYSIZE=\"" + dataLength[i] + "\"/>";
                                    line[10] = "<max>255</max>";
                                    line[11] = "<min>0</min>";
                                    line[13] = "<metricunit>Array</metricunit>";
                                    foreach (string s in line)
                                    {
                                        sw.WriteLine(s);
                                    }
                                }
                                break;
                            case 12://WAIT_TIME_AR
                                using (StreamWriter sw = new StreamWriter(folderStructur + "\\WAIT_TIME_AR.xml"))
                                {
                                    line[2] = "<!-- structure/WAIT_TIME_AR.xml DOORS-ID  -->";
                                    line[4] = "<titel>WAIT_TIME_AR</titel>";
                                    line[6] = "<comment>Wait time in start-up phase (unit: how many cycles shall animMgr wait till start of animation) (SysIS_209)</comment>";
                                    line[9] = "<datatype TYPE=\"u8\" ARRAYSIZE=\"" + dataLength[i] + "\"/>";
                                    line[10] = "<max>255</max>";
                                    line[11] = "<min>0</min>";
                                    line[13] = "<metricunit>Array</metricunit>";
                                    foreach (string s in line)
                                    {
                                        sw.WriteLine(s);
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Supplies hexConverter, which both target-value tables use.
        /// </summary>
        Functs fun = new Functs();
        /// <summary>
        /// Set on each export; the data and structure folder paths are derived from it.
        /// </summary>
        string folderPath = "";
        string folderData = "";
        string folderStructur = "";
        /// <summary>
        /// Header and footer lines shared by every data file. line3 is the per-table comment and
        /// line5 accumulates the value list; each case overwrites both.
        /// </summary>
        string line1 = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>";
        string line2 = "<!DOCTYPE ditem SYSTEM \"./ditem.dtd\">";
        string line3 = "";
        string line4 = "<ditem>";
        string line5 = "<value TYPE=\"dec\">";
        string lineEnd = "</ditem>";
    }
}
