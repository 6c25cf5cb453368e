// Stand-in for NLog.Windows.Forms, which no registry serves: a target that writes each log line
// to the named RichTextBox of the named open form, coloured by the first rule whose condition
// holds.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NLog.Conditions;
using NLog.Targets;

namespace NLog.Windows.Forms
{
    public class RichTextBoxRowColoringRule
    {
        public RichTextBoxRowColoringRule(string condition, string fontColor, string backgroundColor, FontStyle style = FontStyle.Regular)
        {
            Condition = ConditionParser.ParseExpression(condition);
            FontColor = fontColor;
            BackgroundColor = backgroundColor;
            Style = style;
        }

        public ConditionExpression Condition { get; }
        public string FontColor { get; }
        public string BackgroundColor { get; }
        public FontStyle Style { get; }
    }

    [Target("RichTextBox")]
    public class RichTextBoxTarget : TargetWithLayout
    {
        public string ControlName { get; set; }
        public string FormName { get; set; }
        public bool AutoScroll { get; set; }
        public int MaxLines { get; set; }
        /// <summary>
        /// Never read in this stub. In NLog.Windows.Forms, setting this applies the level-based
        /// default colours when no rule in RowColoringRules matches.
        /// </summary>
        public bool UseDefaultRowColoringRules { get; set; }
        /// <summary>
        /// Never read in this stub, which drops the event when the named form or text box is
        /// missing. In NLog.Windows.Forms, when this is set, the target opens a form with a text
        /// box to write to instead.
        /// </summary>
        public bool AllowAccessoryFormCreation { get; set; }
        public IList<RichTextBoxRowColoringRule> RowColoringRules { get; } = new List<RichTextBoxRowColoringRule>();

        protected override void Write(LogEventInfo logEvent)
        {
            var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == FormName);
            var textBox = form?.Controls.Find(ControlName, true).OfType<RichTextBox>().FirstOrDefault();
            if (textBox == null || !textBox.IsHandleCreated)
                return;
            var line = Layout.Render(logEvent);
            var rule = RowColoringRules.FirstOrDefault(r => true.Equals(r.Condition.Evaluate(logEvent)));
            textBox.BeginInvoke((MethodInvoker)(() => Append(textBox, line, rule)));
        }

        private void Append(RichTextBox textBox, string line, RichTextBoxRowColoringRule rule)
        {
            textBox.SelectionStart = textBox.TextLength;
            textBox.SelectionLength = 0;
            if (rule != null)
            {
                textBox.SelectionColor = Color.FromName(rule.FontColor);
                textBox.SelectionBackColor = Color.FromName(rule.BackgroundColor);
                textBox.SelectionFont = new Font(textBox.Font, rule.Style);
            }
            textBox.AppendText(line + "\n");
            if (MaxLines > 0 && textBox.Lines.Length > MaxLines)
            {
                textBox.Select(0, textBox.GetFirstCharIndexFromLine(textBox.Lines.Length - MaxLines));
                textBox.SelectedText = string.Empty;
            }
            if (AutoScroll)
            {
                textBox.SelectionStart = textBox.TextLength;
                textBox.ScrollToCaret();
            }
        }
    }
}
