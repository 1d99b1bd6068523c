/*
 * Drives WinForms code from xUnit tests on a single thread. Every wait pumps the message loop, so
 * task continuations and timers still run while a test waits, and helpers find controls by type or
 * name or raise clicks. ConsoleUnderTest builds a console form over a LersServer that maps one
 * device to a simulated controller. It connects, waits until the console has either loaded or
 * failed, and on dispose disconnects before closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using Lers;
using Lers.Core;
using Lers.Poll;
using Lers.UI.Tabs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ECL310_RemoteConsole.Tests
{
    static class Ui
    {
        /// <summary>Runs the message loop until the condition holds.</summary>
        public static void Pump(Func<bool> until)
        {
            // A wait that has not ended after ten seconds fails the test through the assertion
            // instead of hanging. The short sleep keeps the loop from spinning.
            var end = DateTime.Now.AddSeconds(10);
            while (!until())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(2);
            }
        }

        /// <summary>Runs the action, closing each message box that it opens; returns how many it closed.</summary>
        public static int ClosingMessageBoxes(Action action)
        {
            var closed = 0;
            // A forms timer ticks only while a message loop runs. A modal box runs its own loop,
            // so a tick can close the box while the action is still blocked inside it.
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        box.Close();
                        closed++;
                    }
                };
                timer.Start();
                action();
            }
            return closed;
        }

        /// <summary>Waits for the task with the message loop running, so its continuations can run.</summary>
        public static void Await(Task task)
        {
            Pump(() => task.IsCompleted);
            // GetResult rethrows the task's own exception rather than an AggregateException, which
            // lets Assert.Throws<Exception> match it.
            task.GetAwaiter().GetResult();
        }

        public static T Await<T>(Task<T> task)
        {
            Await((Task)task);
            return task.Result;
        }

        /// <summary>What a mouse click on the node raises in a tree view.</summary>
        public static void Click(TreeView tree, TreeNode node) =>
            typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });

        /// <summary>
        /// The search is depth first: each match comes before its own descendants, and the search
        /// continues inside matches.
        /// </summary>
        public static IEnumerable<T> All<T>(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => c is T found ? new[] { found }.Concat(All<T>(c)) : All<T>(c));

        /// <summary>
        /// Find searches all descendants, and Single makes a missing or repeated name fail.
        /// </summary>
        public static T Named<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        public static SimulatedController Ecl310()
        {
            var controller = new SimulatedController
            {
                Model = "ECL310", FullModelName = "ECL Comfort 310", FirmwareVersion = "1.10",
                SerialNumber = "77", BuildNumber = "5", Application = "A260"
            };
            // Every register set here holds 1, and the loop from 11173 to 11190 adds 18 more.
            foreach (var number in new ushort[] { 8, 12190, 11310, 11200, 11201, 13174 })
                controller.Registers[number] = 1;
            for (ushort number = 11173; number <= 11190; number++)
                controller.Registers[number] = 1;
            return controller;
        }
    }

    /// <summary>A console form over a remote link to the given controller, shown and ready to connect.</summary>
    sealed class ConsoleUnderTest : IDisposable
    {
        public readonly ECL310_RemoteConsoleForm Form = new ECL310_RemoteConsoleForm();

        public ConsoleUnderTest(SimulatedController controller)
        {
            var device = new Equipment { NetworkAddress = "1" };
            var server = new LersServer();
            // The form is given the device and a server whose controller map sends that device to
            // the simulated controller.
            server.Controllers[device] = controller;
            Form.Initialize(new RemoteConsoleFormParams { Device = device }, server);
            Form.Show();
        }

        public ECL310_DeviceConsoleControl Control => Ui.All<ECL310_DeviceConsoleControl>(Form).Single();
        public Control Layout => Ui.Named<Control>(Form, "layoutControl");
        public AccordionControl Accordion => Ui.Named<AccordionControl>(Form, "accordionControl");
        public IEnumerable<string> Groups => Accordion.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text);
        public IEnumerable<string> Log => Ui.All<ListBox>(Form).Single().Items.Cast<string>();
        public SpinEdit Editor(string caption) => Ui.Named<SpinEdit>(Form, caption + "SpinEdit");

        /// <summary>Connects and waits until the console has loaded, or has failed and disconnected.</summary>
        public void Connect()
        {
            Form.RemoteConsole.ConnectAsync();
            WaitIdle();
        }

        /// <summary>
        /// A loaded console shows as an enabled layout. A failed one shows as disconnected with the
        /// console control disabled.
        /// </summary>
        public void WaitIdle() => Ui.Pump(() => Layout.Enabled || (!Form.RemoteConsole.IsConnected && !Control.Enabled));

        public void Dispose()
        {
            Form.RemoteConsole.DisconnectAsync();
            // Waiting for the control to become disabled lets the disconnect finish before the
            // form is closed and disposed.
            Ui.Pump(() => !Control.Enabled);
            Form.Close();
            Form.Dispose();
        }
    }
}
