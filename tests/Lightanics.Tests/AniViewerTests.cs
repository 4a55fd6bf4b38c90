/*
 * xUnit tests that drive the AniViewer Form1 through its real controls, using the demo.ltn sample.
 * Each test builds the form through open, which answers the file dialog Form1 shows while it is
 * constructed, then steps, plays or switches tabs and checks the time label and the LED colours.
 * Dispose closes the form after each test, and some tests call it themselves before reopening.
 * Parallel runs are turned off at assembly level, because every test sets the process-wide current
 * directory and uses files in the temp folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AniViewer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lightanics.Tests
{
    public class AniViewerTests : IDisposable
    {
        /// <summary>
        /// Resolved next to the test assembly, so the sample must be copied to the output
        /// directory.
        /// </summary>
        static readonly string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "demo.ltn");
        Form1 form;

        public AniViewerTests()
        {
            // Form1 unzips the project into the working directory
            Environment.CurrentDirectory = Path.GetTempPath();
        }

        /// <summary>
        /// Dispose does not null form, so a test that calls it itself must reassign form or set it
        /// to null before xUnit calls it again. DoEvents lets the close messages run before the
        /// next form is built.
        /// </summary>
        public void Dispose()
        {
            if (form != null)
            {
                form.Close();
                form.Dispose();
                Application.DoEvents();
            }
        }

        // Starts Form1 as Program.Main does and answers its OpenFileDialog with the file, or Cancel when null
        static Form1 open(string file)
        {
            // Installs a WinForms synchronization context on the test thread before any form or
            // timer is created.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            // The timer ticks inside the file dialog's own message loop while new Form1() is still
            // running. It waits for a window titled "Open", stops itself so it won't answer twice,
            // types the path into the empty combo box, and clicks Open, or clicks Cancel when file
            // is null.
            timer.Tick += (s, e) =>
            {
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Open");
                if (dlg == null)
                    return;
                timer.Stop();
                if (file != null)
                    all<ComboBox>(dlg).First(c => c.Text == "").Text = file;
                all<Button>(dlg).First(b => b.Text == (file == null ? "Cancel" : "Open")).PerformClick();
            };
            timer.Start();
            Form1 form = new Form1();
            // By now the constructor has returned, which means the dialog has already been
            // answered.
            timer.Dispose();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Walks the control tree depth first, yielding a match before its own descendants.
        /// </summary>
        static IEnumerable<T> all<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T)
                    yield return (T)c;
                foreach (T t in all<T>(c))
                    yield return t;
            }
        }

        T find<T>(string name) where T : Control
        {
            // Searches all nested controls and takes the first match; a missing name throws.
            return (T)form.Controls.Find(name, true)[0];
        }

        TableLayoutPanel grid(int tab)
        {
            // Relies on each tab page holding its TableLayoutPanel as its first control.
            return (TableLayoutPanel)find<TabControl>("tabControl1").TabPages[tab].Controls[0];
        }

        uint argb(int tab, string led)
        {
            // Cast to uint so the result can be compared with literals such as 0xFFFF0000u, where
            // the top byte is alpha.
            return (uint)grid(tab).Controls[led].BackColor.ToArgb();
        }

        string time()
        {
            return find<Label>("lblTimeValue").Text;
        }

        /// <summary>
        /// DoEvents lets the tab-change handling finish before the next assertion reads the form.
        /// </summary>
        void select(int tab)
        {
            find<TabControl>("tabControl1").SelectedIndex = tab;
            Application.DoEvents();
        }

        void step(int times)
        {
            for (int i = 0; i < times; i++)
                find<Button>("btnStep").PerformClick();
        }

        [Fact]
        public void Open_shows_each_led_in_the_layout_and_a_tab_per_scenario_at_time_0()
        {
            form = open(sample);

            // Tab 0 is the layout tab, whose header has a leading space; each scenario adds one
            // tab after it.
            Assert.Equal(new[] { " Layout", "Blink", "Wave" }, find<TabControl>("tabControl1").TabPages.Cast<TabPage>().Select(t => t.Text));
            // led id: column and row less the smallest occupied ones, bgd
            var layout = new[] { Tuple.Create(0, 0, 0xFFFF0000u), Tuple.Create(1, 0, 0xFFFF0000u), Tuple.Create(2, 0, 0xFF00FF00u),
                                 Tuple.Create(0, 1, 0xFF00FF00u), Tuple.Create(1, 1, 0xFF0000FFu), Tuple.Create(2, 1, 0xFF0000FFu) };
            for (int i = 0; i < layout.Length; i++)
            {
                Control led = grid(0).Controls["led" + i];
                Assert.Equal(new TableLayoutPanelCellPosition(layout[i].Item1, layout[i].Item2), grid(0).GetCellPosition(led));
                Assert.Equal(layout[i].Item3, (uint)led.BackColor.ToArgb());
            }
            // Blink: actuators 0 (led0, led1) and 1 (led2, led3 inverted); Wave: actuators 1 and 2 (led4, led5)
            Assert.Equal(new[] { "led0", "led1", "led2", "led3" }, grid(1).Controls.Cast<Control>().Select(c => c.Name).OrderBy(n => n));
            // led3 has the same colour as led2 but with alpha 00 instead of FF, since 255 - 255 =
            // 0.
            Assert.Equal(new[] { 0xFFFF0000u, 0xFFFF0000u, 0xFF00FF00u, 0x0000FF00u }, new[] { "led0", "led1", "led2", "led3" }.Select(n => argb(1, n)));
            Assert.Equal(new[] { "led2", "led3", "led4", "led5" }, grid(2).Controls.Cast<Control>().Select(c => c.Name).OrderBy(n => n));
            Assert.Equal(new[] { 0xFF00FF00u, 0x0000FF00u, 0xFF0000FFu, 0xFF0000FFu }, new[] { "led2", "led3", "led4", "led5" }.Select(n => argb(2, n)));

            // an upper-case extension, opened from the directory it is unzipped into
            string upper = Path.Combine(Path.GetTempPath(), "demo.LTN");
            // The copy sits in the temp folder, which is also the working directory, so the
            // project is unzipped beside the file it came from; the file must still exist
            // afterwards.
            File.Copy(sample, upper, true);
            Dispose();
            form = open(upper);
            Assert.Equal(3, find<TabControl>("tabControl1").TabCount);
            Assert.True(File.Exists(upper));
        }

        [Fact]
        public void Play_passes_the_keyframes_at_the_cycle_time_then_goes_back_to_0()
        {
            form = open(sample);
            select(1);

            // Form1's own handler has already set the colours when this one runs
            var seen = new List<string>();
            NumericUpDown numTime = find<NumericUpDown>("numTime");
            // Records the time and the colours of led0 and led2 on every time change while
            // playing.
            numTime.ValueChanged += (s, e) => seen.Add(numTime.Value + " " + argb(1, "led0").ToString("X8") + " " + argb(1, "led2").ToString("X8"));
            find<Button>("btnPlay").PerformClick();
            // Play disables its button while running; the loop pumps messages for up to 10 s until
            // the button is enabled again.
            Assert.False(find<Button>("btnPlay").Enabled);
            Stopwatch watch = Stopwatch.StartNew();
            while (!find<Button>("btnPlay").Enabled && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(1);
            }

            // channel chA: cycle time 20 (ms between steps), last keyframe at 40
            Assert.Equal(new[] { "20 FF000000 FF00FF00", "40 FFFFFF00 40FF00FF", "60 FFFFFF00 40FF00FF", "0 FFFF0000 FF00FF00" }, seen);
            // Three steps 20 ms apart (20, 40, 60) take at least 60 ms; the step to 60 comes after
            // the last keyframe, so it still shows the colours from 40 before the time wraps to 0.
            Assert.True(watch.ElapsedMilliseconds >= 60);
            Assert.Equal("0", time());
            Assert.True(find<Button>("btnPlay").Enabled);
            Assert.True(find<TabControl>("tabControl1").Enabled);
        }

        [Fact]
        public void Step_advances_the_time_by_1_and_shows_a_keyframe_once_reached()
        {
            form = open(sample);
            select(2);

            // After 49 single steps no new keyframe has been reached, so led2 keeps its green from
            // time 0.
            step(49);
            Assert.Equal("49", time());
            Assert.Equal(0xFF00FF00u, argb(2, "led2"));
            step(1);
            Assert.Equal("50", time());
            Assert.Equal(0x80FFFFFFu, argb(2, "led2"));
            Assert.Equal(0xFF0000FFu, argb(2, "led4"));
        }

        [Fact]
        public void Zero_and_a_change_of_tab_bring_the_time_back_to_0()
        {
            form = open(sample);
            select(2);

            // After 100 steps led4 has moved off its time-0 blue.
            step(100);
            Assert.Equal(0xFFFF8000u, argb(2, "led4"));
            find<Button>("btnZero").PerformClick();
            Assert.Equal("0", time());
            // Zero restores the time-0 colours, the same ones the layout tab shows.
            Assert.Equal(new[] { 0xFF00FF00u, 0xFF0000FFu, 0xFF0000FFu }, new[] { "led2", "led4", "led5" }.Select(n => argb(2, n)));

            // Time is left at 50 so the tab change has something to reset.
            step(50);
            select(1);
            Assert.Equal("0", time());
            Assert.Equal(0m, find<NumericUpDown>("numTime").Value);
        }

        [Fact]
        public void Step_reads_both_keyframe_forms_inverts_alpha_and_wraps_after_the_last_keyframe()
        {
            form = open(sample);
            select(1);

            step(40);
            // actuator 0: "0;20;40Z", actuator 1: "0;40;Z"; led3 is inverted
            Assert.Equal(0xFFFFFF00u, argb(1, "led0"));
            Assert.Equal(0x40FF00FFu, argb(1, "led2"));
            // Inverted alpha: led2's 0x40 becomes 255 - 64 = 191, i.e. 0xBF.
            Assert.Equal(0xBFFF00FFu, argb(1, "led3"));
            // One step past the last keyframe at 40 wraps to 0 and restores the time-0 colours.
            step(1);
            Assert.Equal("0", time());
            Assert.Equal(0xFFFF0000u, argb(1, "led0"));
            Assert.Equal(0x0000FF00u, argb(1, "led3"));
        }

        [Fact]
        public void Cancel_or_a_file_not_ending_in_ltn_loads_nothing()
        {
            string other = Path.Combine(Path.GetTempPath(), "demo.zip");
            File.Copy(sample, other, true);

            foreach (string file in new[] { null, other })
            {
                // A null file cancels the dialog, and the .zip copy is rejected for its extension;
                // both leave only the empty layout tab.
                form = open(file);
                Assert.Equal(1, find<TabControl>("tabControl1").TabCount);
                Assert.Empty(find<TabControl>("tabControl1").TabPages[0].Controls.Cast<Control>());
                Dispose();
            }
            // Already disposed in the loop, so it is cleared to stop the class Dispose from
            // closing it a second time.
            form = null;
        }

        [Fact]
        public void HexConverter_reads_AARRGGBB()
        {
            form = open(null);

            // The bytes come out in the order of the hex pairs in the string.
            Assert.Equal(new byte[] { 0xFF, 0x00, 0xFF, 0x80 }, form.hexConverter("#FF00FF80"));
            Assert.Equal(new byte[] { 0x0A, 0x1B, 0x2C, 0x3D }, form.hexConverter("#0A1B2C3D"));
        }
    }
}
