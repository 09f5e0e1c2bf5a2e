using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace QuickSnapshot.Tests
{
    /// <summary>
    /// Runs the program as its Main does, on a UI thread of its own, answers each message box it
    /// shows and records the captions of the boxes and the main window in the order they appear.
    /// Once the main window is shown OnShown runs, then the window is closed and the close
    /// question gets CloseAnswer.
    /// </summary>
    public class ProgramDriver
    {
        public readonly List<string> Captions = new List<string>();
        public Action<Form1> OnShown = main => { };
        public DialogResult CloseAnswer = DialogResult.No;
        private readonly HashSet<Form> seen = new HashSet<Form>();

        /// <summary>
        /// The self-delete test starts this in a process of its own; args[0] answers the close
        /// question.
        /// </summary>
        static void Main(string[] args)
        {
            new ProgramDriver { CloseAnswer = (DialogResult)Enum.Parse(typeof(DialogResult), args[0]) }.Run();
            Console.WriteLine("Still running");
        }

        public void Run()
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    // A timer started before the first message box ticks inside every modal loop.
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                    timer.Tick += (sender, e) => AnswerForms();
                    timer.Start();
                    typeof(Form1).Assembly.EntryPoint.Invoke(null, null);
                    timer.Dispose();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(60)))
            {
                throw new TimeoutException("The program did not end; seen: " + String.Join(", ", Captions));
            }
            if (error != null)
            {
                throw error;
            }
        }

        private void AnswerForms()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Visible || !seen.Add(form))
                {
                    continue;
                }
                Captions.Add(form.Text);
                if (form.Modal)
                {
                    form.DialogResult = form.Text.EndsWith(" is closing...") ? CloseAnswer : DialogResult.OK;
                }
                else
                {
                    Form1 main = (Form1)form;
                    main.BeginInvoke(new Action(() =>
                    {
                        OnShown(main);
                        main.Close();
                    }));
                }
            }
        }
    }
}
