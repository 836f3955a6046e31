using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ASCOM.EncoderDsc.Tests
{
    /// <summary>
    /// Answers the windows that the driver opens, as a user would: a Windows Forms timer on the
    /// test's thread ticks inside the driver's modal loops and hands each newly shown window to the
    /// next answer in turn.
    /// </summary>
    internal sealed class Ui : IDisposable
    {
        private readonly Queue<Action<Form>> m_answers;
        private readonly Timer m_timer = new Timer();
        private readonly List<Form> m_answered = new List<Form>();
        public readonly List<string> Seen = new List<string>();

        public Ui(params Action<Form>[] a_answers)
        {
            m_answers = new Queue<Action<Form>>(a_answers);
            m_timer.Interval = 100;
            m_timer.Tick += Tick;
            m_timer.Start();
        }

        /// <summary>
        /// A window gets an answer each time it is shown: it counts as answered until it is
        /// hidden. The answer runs after the tick, outside it.
        /// </summary>
        private void Tick(object sender, EventArgs e)
        {
            Form shown = null;
            foreach (Form form in Application.OpenForms)
            {
                if (form.Visible && !m_answered.Contains(form))
                {
                    shown = form;
                }
            }
            if (shown == null)
            {
                return;
            }
            m_answered.Add(shown);
            shown.VisibleChanged += Hidden;
            Seen.Add(shown.Text + ": " + MessageText(shown));
            // A window that the test did not expect is closed, so that the test fails rather than
            // waits for ever
            Action<Form> answer = (m_answers.Count > 0) ? m_answers.Dequeue() : (f => f.Close());
            shown.BeginInvoke(new MethodInvoker(delegate { answer(shown); }));
        }

        private void Hidden(object sender, EventArgs e)
        {
            Form form = (Form)sender;
            if (!form.Visible)
            {
                form.VisibleChanged -= Hidden;
                m_answered.Remove(form);
            }
        }

        public static T Find<T>(Form a_form, string a_sName) where T : Control
        {
            return (T)a_form.Controls.Find(a_sName, true)[0];
        }

        public static void Press(Form a_form, string a_sText)
        {
            foreach (Control control in All(a_form))
            {
                if (control is Button && control.Text.Trim() == a_sText)
                {
                    ((Button)control).PerformClick();
                    return;
                }
            }
            throw new InvalidOperationException("No button " + a_sText + " on " + a_form.Text);
        }

        public static string MessageText(Form a_form)
        {
            // Mono's message box paints its text; the form keeps it in a private field
            System.Reflection.FieldInfo field = a_form.GetType().GetField("msgbox_text",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            string text = (field == null) ? "" : (string)field.GetValue(a_form);
            foreach (Control control in All(a_form))
            {
                if (!(control is Button))
                {
                    text += control.Text;
                }
            }
            return text;
        }

        private static IEnumerable<Control> All(Control a_parent)
        {
            foreach (Control control in a_parent.Controls)
            {
                yield return control;
                foreach (Control child in All(control))
                {
                    yield return child;
                }
            }
        }

        public void Dispose()
        {
            m_timer.Dispose();
        }
    }
}
