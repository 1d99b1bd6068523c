using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Lers;
using Lers.Core;
using Lers.Plugins;
using Xunit;

namespace ECL310_RemoteConsole.Tests
{
    public class JobTests
    {
        private static ToolStripItem Action(PluginHost host) => Ui.All<ToolStrip>(host.MainWindow).Single().Items[0];

        [Fact]
        public void Initialize_RegistersMeasurePointActionWithTitleAndIcon()
        {
            var host = new PluginHost(new LersServer());
            new Plugin().Initialize(host);

            Assert.Equal("ECL Comfort 210/296/310: Удалённый пульт", Action(host).Text);
            Assert.Equal(new Size(16, 16), Action(host).Image.Size);
            host.MainWindow.Dispose();
        }

        [Fact]
        public void Action_OpensOnePagePerSupportedDevice()
        {
            var server = new LersServer();
            MeasurePoint Point(int modelId) => new MeasurePoint { Device = new Equipment { Model = new EquipmentModel { Id = modelId }, NetworkAddress = "1" } };
            var ecl = Point((int)DeviceModel.ECL_Comfort_210);
            var heatMeter = Point(1);
            // Index 0 is the ECL 210 point, index 1 is a point without a device, and index 2 is a
            // device with model id 1.
            server.MeasurePoints.AddRange(new[] { ecl, new MeasurePoint(), heatMeter });
            var host = new PluginHost(server);
            new Plugin().Initialize(host);
            host.MainWindow.Show();
            var points = Ui.All<ListBox>(host.MainWindow).Single();
            void Open(int index)
            {
                points.SelectedIndex = index;
                Action(host).PerformClick();
            }

            Open(0);
            Open(0);
            // Opening the same point twice is expected to leave a single page. After that page is
            // closed, opening the point again must give a new form.
            var first = Assert.Single(host.MainWindow.MdiChildren);
            first.Close();
            Open(0);
            Assert.NotSame(first, Assert.Single(host.MainWindow.MdiChildren));
            // Two is one for each unsupported point: the point without a device and the model id 1
            // point. The check that follows confirms neither of them added a page.
            Assert.Equal(2, Ui.ClosingMessageBoxes(() =>
            {
                Open(1);
                Open(2);
            }));
            Assert.Single(host.MainWindow.MdiChildren);
            host.MainWindow.Close();
            host.MainWindow.Dispose();
        }

        [Fact]
        public void Connect_ShowsIdentityGroupsAndScaledValues()
        {
            var controller = Ui.Ecl310();
            controller.Registers[11180] = unchecked((ushort)-15);
            controller.Registers[11181] = 120;
            // 11182 and 11183 form one 32-bit value, high word first: 1 × 65536 + 2 = 65538.
            controller.Registers[11182] = 1;
            controller.Registers[11183] = 2;
            // 0xFFFF then 0xFFF6 form 0xFFFFFFF6, which is -10 as a signed 32-bit value. Register
            // 11180 = -15 appears as -1.5, and 11181 = 120 as 1.2, each with one decimal place.
            controller.Registers[11184] = 0xFFFF;
            controller.Registers[11185] = 0xFFF6;
            using (var console = new ConsoleUnderTest(controller))
            {
                console.Connect();

                Assert.Equal("ECL Comfort 310 #77", Ui.Named<LabelControl>(console.Form, "eclDeviceModelInfoLabelControl").Text);
                Assert.Equal("1.10 5 A260", Ui.Named<LabelControl>(console.Form, "eclProductInfoLabelControl").Text);
                Assert.Equal(new[] { "0. Сведения о контроллере", "1. Контур отопления", "2. Горячее водоснабжение", "4. Контур 2", "9. Состояние выходов", "10. Датчики" },
                    console.Groups);
                Assert.Equal(-1.5m, console.Editor("Коррекция датчика S1").Value);
                Assert.Equal(1.2m, console.Editor("Влияние помещения").Value);
                Assert.Equal(65538m, console.Editor("Наработка насоса").Value);
                Assert.Equal(-10m, console.Editor("Поправка часов").Value);
            }
        }

        [Fact]
        public void ClickOnGroup_ShowsItsPage()
        {
            using (var console = new ConsoleUnderTest(Ui.Ecl310()))
            {
                console.Connect();
                Assert.True(console.Editor("Код модели").Visible);

                // The accordion is a TreeView here. Clicking this node raises ElementClick with
                // the element stored in the node's Tag: the second child of the first top-level
                // element.
                var node = console.Accordion.Nodes[0].Nodes[1];
                Ui.Click(console.Accordion, node);

                Assert.True(console.Editor("Ограничение обратки").Visible);
                Assert.False(console.Editor("Код модели").Visible);
            }
        }

        [Fact]
        public void Write_SendsChangedValuesRawAndReadsTheirGroupsBack()
        {
            var controller = Ui.Ecl310();
            using (var console = new ConsoleUnderTest(controller))
            {
                console.Connect();
                var write = Ui.Named<SimpleButton>(console.Form, "setSimpleButton");
                // Raw values expected below: -3 becomes 0xFFFD (65536 - 3), and -2.5 becomes -25,
                // which is 0xFFE7. -500 is 0xFFFFFE0C, split over 11184 (0xFFFF) and 11185
                // (0xFE0C).
                console.Editor("Смещение графика").Value = -3;
                console.Editor("Коррекция датчика S1").Value = -2.5m;
                console.Editor("Поправка часов").Value = -500;

                write.PerformClick();
                console.WaitIdle();

                Assert.Equal(0xFFFD, controller.Registers[11177]);
                Assert.Equal(0xFFE7, controller.Registers[11180]);
                Assert.Equal(0xFFFF, controller.Registers[11184]);
                Assert.Equal(0xFE0C, controller.Registers[11185]);
                // Collects every parameter number sent from the first write onward. 11173 was not
                // written, so finding it shows a read that followed the writes.
                var readBack = controller.Requests.SkipWhile(r => r.Request != "ecl.writeParameter").SelectMany(r => r.Numbers);
                Assert.Contains((ushort)11173, readBack);
                Assert.Equal(-2.5m, console.Editor("Коррекция датчика S1").Value);

                var sent = controller.Requests.Count;
                // A second click with nothing changed is expected to give one message box and send
                // no request, so the Requests count stays the same.
                Assert.Equal(1, Ui.ClosingMessageBoxes(write.PerformClick));
                Assert.Equal(sent, controller.Requests.Count);
            }
        }

        [Fact]
        public void KeepAlive_ReadsNumber8AndDisconnectsWhenRefused()
        {
            var controller = Ui.Ecl310();
            using (var console = new ConsoleUnderTest(controller))
            {
                console.Connect();

                Ui.Await(console.Control.KeepAlive());
                Assert.Equal(new ushort[] { 8 }, controller.Requests.Last().Numbers);
                Assert.True(console.Form.RemoteConsole.IsConnected);

                // With register 8 gone, the simulated read throws DriverException naming parameter
                // 8. That error is expected in the log, along with a dropped link and a disabled
                // layout.
                controller.Registers.Remove(8);
                Ui.Await(console.Control.KeepAlive());
                console.WaitIdle();

                Assert.Contains(console.Log, line => line.Contains("Error") && line.Contains("параметра 8"));
                Assert.False(console.Form.RemoteConsole.IsConnected);
                Assert.False(console.Layout.Enabled);
            }
        }

        [Fact]
        public void Disconnect_LocksAndReconnectLoadsAgain()
        {
            var controller = Ui.Ecl310();
            using (var console = new ConsoleUnderTest(controller))
            {
                console.Connect();
                // Disconnected is posted through the synchronization context, so its handlers run
                // only after that callback is processed. This is why the test waits for the
                // control to disable instead of checking right after the call.
                console.Form.RemoteConsole.DisconnectAsync();
                Ui.Pump(() => !console.Control.Enabled);
                Assert.False(console.Layout.Enabled);

                // The value is changed while disconnected and expected as 25 after reconnecting,
                // which shows the values are read again on connect rather than kept.
                controller.Registers[11174] = 25;
                console.Connect();

                Assert.True(console.Layout.Enabled);
                Assert.Equal(6, console.Groups.Count());
                Assert.Equal(25m, console.Editor("Темп. помещения, день").Value);
            }
        }
    }
}
