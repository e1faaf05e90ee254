using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Message boxes are closed through Application.OpenForms, which every thread shares.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ABCDmatrix.Tests
{
    static class Messages
    {
        // Runs the action and closes each message box that it shows; gives how many were closed.
        public static int Close(Action action)
        {
            int closed = 0;
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        form.Close();
                        closed++;
                    }
                };
                timer.Start();
                action();
            }
            return closed;
        }
    }
}
