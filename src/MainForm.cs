/*
 * Reads comma-separated word groups, one group per line, and writes one formatted keyword per
 * line. Generate parses the input, picks the combining way and applies the match type, and it
 * returns a lazy result. The click handler walks that result and pumps messages between keywords,
 * so a second click or a close request can change runMode and stop the run. Settings are read from
 * FormHelper.Storage on load and written back after closing, so Storage must be set before the
 * form is shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Zeta.EnterpriseLibrary.Windows.Common;

namespace MelraLix
{
    /// <summary>
    /// The main window: generates keywords from groups of words in a run that can be canceled.
    /// </summary>
    public class MainForm : Form
    {
        private readonly ComboBox wayComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly NumericUpDown countUpDown = new NumericUpDown { Value = 2 };
        private readonly ComboBox matchTypeComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        internal readonly Button GenerateButton = new Button { Text = "Generate" };
        private readonly TextBox inputTextBox = new TextBox { Multiline = true, Dock = DockStyle.Fill };
        private readonly TextBox outputTextBox = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
        /// <summary>
        /// Unstarted between runs, Running while the generate loop works, and Canceling once a stop
        /// is asked for; the loop checks it after each keyword.
        /// </summary>
        private RunMode runMode;

        public MainForm()
        {
            Text = "MelraLix";
            Width = 600;
            wayComboBox.Items.AddRange(new object[] { "Combinations", "Permutations", "Choose" });
            matchTypeComboBox.Items.AddRange(Enum.GetNames(typeof(MatchType)));
            Button saveButton = new Button { Text = "Save" };
            GenerateButton.Click += generateButton_Click;
            saveButton.Click += delegate { saveOutput(Program.HistoryFolderPath); };
            FlowLayoutPanel topPanel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            topPanel.Controls.AddRange(new Control[] { wayComboBox, countUpDown, matchTypeComboBox, GenerateButton, saveButton });
            SplitContainer splitContainer = new SplitContainer { Dock = DockStyle.Fill };
            splitContainer.Panel1.Controls.Add(inputTextBox);
            splitContainer.Panel2.Controls.Add(outputTextBox);
            // The splitter is added first so the top panel, added last, docks first, and the fill
            // area takes only the space below it.
            Controls.AddRange(new Control[] { splitContainer, topPanel });
        }

        internal static IEnumerable<string> Generate(string input, string way, int count, MatchType matchType)
        {
            // Splitting on '\n' leaves a trailing '\r', which Trim removes; empty words and
            // wordless lines are dropped, so " red, ,blue\r\n\r\nshoes\r\n" gives the groups {red,
            // blue} and {shoes}.
            string[][] groups = input.Split('\n').Select(line => line.Split(',').Select(word => word.Trim()).Where(word => word.Length > 0).ToArray()).Where(group => group.Length > 0).ToArray();
            IEnumerable<string> words = groups.SelectMany(group => group);
            // Only Combinations keeps the groups apart; the other ways flatten them into one word
            // list, and any text other than the first two falls to Choose, the only way that uses
            // count.
            IEnumerable<IEnumerable<string>> keywords = way == "Combinations" ? CartesianProduct.Combinations(groups) : way == "Permutations" ? Permuter.Permute(words) : Chooser.Choose(words, count);
            // Phrase wraps a keyword in quotes, Exact wraps it in square brackets, and any other
            // match type leaves it bare.
            string format = matchType == MatchType.Phrase ? "\"{0}\"" : matchType == MatchType.Exact ? "[{0}]" : "{0}";

            // Select is lazy, so keywords are built only as the caller enumerates them, which lets
            // the click handler stop midway.
            return keywords.Select(keyword => string.Format(format, string.Join(" ", keyword)));
        }

        protected override void OnLoad(EventArgs e)
        {
            inputTextBox.Text = FormHelper.Storage.RetrieveValue("Input", string.Empty);
            wayComboBox.SelectedItem = FormHelper.Storage.RetrieveValue("Way", "Combinations");
            countUpDown.Value = decimal.Parse(FormHelper.Storage.RetrieveValue("Count", "2"));
            matchTypeComboBox.SelectedItem = FormHelper.Storage.RetrieveValue("MatchType", "Broad");
            base.OnLoad(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A close request during a run is refused and turned into a cancel request, so the
            // window closes only on a later request.
            e.Cancel = runMode == RunMode.Running;
            runMode = e.Cancel ? RunMode.Canceling : runMode;
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            FormHelper.Storage.PersistValue("Input", inputTextBox.Text);
            FormHelper.Storage.PersistValue("Way", wayComboBox.Text);
            FormHelper.Storage.PersistValue("Count", countUpDown.Value.ToString());
            FormHelper.Storage.PersistValue("MatchType", matchTypeComboBox.Text);
            base.OnFormClosed(e);
        }

        private void generateButton_Click(object sender, EventArgs e)
        {
            // A click during a run reaches here through Application.DoEvents in the loop below, so
            // it only marks the run for canceling.
            if (runMode == RunMode.Running)
            {
                runMode = RunMode.Canceling;
                return;
            }

            runMode = RunMode.Running;
            GenerateButton.Text = "Cancel";
            outputTextBox.Clear();
            try
            {
                // The cast takes the list position as the enum value, because the list was filled
                // from Enum.GetNames.
                foreach (string keyword in Generate(inputTextBox.Text, wayComboBox.Text, (int)countUpDown.Value, (MatchType)matchTypeComboBox.SelectedIndex))
                {
                    outputTextBox.AppendText(keyword + Environment.NewLine);
                    Application.DoEvents();
                    if (runMode == RunMode.Canceling)
                    {
                        // Leaving by this exception skips the auto-save, so a canceled run keeps
                        // its partial output on screen but writes no file.
                        throw new StopProcessingException();
                    }
                }

                if (outputTextBox.TextLength > 0)
                {
                    saveOutput(Program.AutoSaveHistoryFolderPath);
                }
            }
            catch (StopProcessingException)
            {
            }

            runMode = RunMode.Unstarted;
            GenerateButton.Text = "Generate";
        }

        private void saveOutput(DirectoryInfo folder)
        {
            // The name is the local time to the second, so two saves into one folder within the
            // same second write the same file.
            File.WriteAllText(Path.Combine(folder.FullName, DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + ".txt"), outputTextBox.Text);
        }
    }
}
