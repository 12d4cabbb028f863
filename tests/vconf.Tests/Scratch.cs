using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace allatro.Tests
{
    // The registry, the start folder and the modal dialogs that the tests share.
    static class Scratch
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "vconf-tests");
        public static readonly string Start = Path.Combine(Folder, "start");

        // Mono keeps HKLM under MONO_REGISTRY_PATH and HKCU under $HOME/.mono/registry, and reads
        // both once: point them at the scratch folder before anything opens the registry.
        static Scratch()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "hklm"));
            Type keyHandler = typeof(Registry).Assembly.GetType("Microsoft.Win32.KeyHandler");
            keyHandler.GetField("user_store", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Path.Combine(Folder, "hkcu"));
        }

        // An empty registry and an empty start folder.
        public static void Reset()
        {
            // The list is a copy, because disposing a form takes it out of OpenForms while the
            // loop runs.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Dispose();
            }
            // Passing false makes a missing key a no-op instead of an exception.
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Sage", false);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Sage", false);
            if (Directory.Exists(Start))
            {
                Directory.Delete(Start, true);
            }
            Directory.CreateDirectory(Start);
        }

        // Runs an action that opens modal dialogs, and answers them in turn with the buttons named: returns their captions.
        public static string[] Answer(Action action, params string[] buttons)
        {
            var answered = new System.Collections.Generic.List<Form>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The timer ticks inside the modal loop of the open dialog. The last unanswered
                // modal form is the one shown most recently.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && !answered.Contains(f));
                // Dialogs beyond the buttons named stay open.
                if (dialog != null && answered.Count < buttons.Length)
                {
                    answered.Add(dialog);
                    // First throws if no button has that text.
                    dialog.Controls.OfType<Button>().First(b => b.Text == buttons[answered.Count - 1]).PerformClick();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposing the timer in finally keeps it from clicking dialogs that later tests
                // open.
                timer.Dispose();
            }
            return answered.Select(f => f.Text).ToArray();
        }

        // A control or field of a form, by its name in the form's code.
        public static T Get<T>(this Form form, string name)
        {
            // An unknown name makes GetField return null, so GetValue throws.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }
    }
}
