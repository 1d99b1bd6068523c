/*
 * Checks the console's rules against a simulated controller: turning a response buffer into typed,
 * scaled values, splitting reads into requests, stopping writes at a refusal, building editor
 * pages from device descriptions, and setting editor decimals, steps and locks from a parameter.
 * Most tests connect a RemoteConsole to a SimulatedController and inspect the controller's
 * recorded requests and registers. The form-level tests go through ConsoleUnderTest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using Drivers.Dorrevia.X10.Descriptors.Manifest;
using Lers.Poll;
using Xunit;

namespace ECL310_RemoteConsole.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// Every parameter made here has Max 10 and the caption "P" plus its number. Writable is
        /// text, so a read-only parameter is given the string "false".
        /// </summary>
        private static Parameter P(string type, int scale = 1, ushort pnu = 1, string writable = "true") =>
            new Parameter { PNU = pnu, Type = type, Scale = scale, Max = 10, Writable = writable, Caption = "P" + pnu };

        private static ECLx10_Console Connected(SimulatedController controller)
        {
            var link = new RemoteConsole(controller);
            link.ConnectAsync();
            return new ECLx10_Console(link);
        }

        [Fact]
        public void ResponseParser_ReadsEachTypeBigEndianWithScale()
        {
            // One parser serves all the calls below in sequence. A plain UI16 read is expected to
            // throw at the end, even though the same type read fine earlier, so the order of these
            // assertions is part of the test.
            var parser = new ResponseParser(new byte[] { 0xFF, 0xFE, 0x00, 0xC8, 0xFF, 0x9C, 0x01, 0x2C, 0xFF, 0xFF, 0xFF, 0xF6, 0x00, 0x01, 0x00, 0x00 });

            Assert.Equal(-2, parser.GetValue(P("I8")));
            Assert.Equal(200, parser.GetValue(P("UI8")));
            Assert.Equal(-10, parser.GetValue(P("I16", 10)));
            Assert.Equal(3, parser.GetValue(P("UI16", 100)));
            Assert.Equal(-10, parser.GetValue(P("I32")));
            Assert.Equal(65536, parser.GetValue(P("UI32")));
            Assert.Throws<Exception>(() => parser.GetValue(P("UI16")));
            Assert.Throws<Exception>(() => new ResponseParser(new byte[2]).GetValue(P("F32")));
        }

        [Fact]
        public void ReadParameters_GrowsBatchesFrom12To16AndKeeps32BitWhole()
        {
            var controller = new SimulatedController();
            for (ushort number = 1; number <= 120; number++)
                controller.Registers[number] = number;
            var console = Connected(controller);

            Ui.Await(console.ReadParameters(Enumerable.Range(1, 90).Select(n => P("UI16", pnu: (ushort)n)).ToList()));
            // The 90 numbers go out in requests of 12, 13, 14, 15, 16, 12 and 8, which add up to
            // 90.
            Assert.Equal(new[] { 12, 13, 14, 15, 16, 12, 8 }, controller.Requests.Select(r => r.Numbers.Length));

            controller.Requests.Clear();
            var parameters = Enumerable.Range(101, 11).Select(n => P("UI16", pnu: (ushort)n)).ToList();
            parameters.Add(P("I32", pnu: 112));
            parameters.Add(P("UI16", pnu: 114));
            var values = Ui.Await(console.ReadParameters(parameters));
            // Numbers 101 to 111 take the first request. The I32 at 112 also needs 113, so it goes
            // whole into the second request along with 114.
            Assert.Equal(new ushort[] { 112, 113, 114 }, controller.Requests[1].Numbers);
            // The high register comes first: 112 * 65536 + 113 = 7340145.
            Assert.Equal(112 * 65536 + 113, values[112]);
        }

        [Fact]
        public void ReadParameters_RepeatedNumberKeepsFirstValue()
        {
            // Both entries use number 5, with scales 1 and 10. The expected 70 is the raw value at
            // scale 1, so the first entry wins.
            var controller = new SimulatedController { Registers = { [5] = 70 } };

            var values = Ui.Await(Connected(controller).ReadParameters(new List<Parameter> { P("UI16", 1, 5), P("UI16", 10, 5) }));

            Assert.Equal(70, values[5]);
        }

        [Fact]
        public void WriteParameters_StopsAtRefusedWriteAndRejectsNumberMissingFromDescription()
        {
            var controller = new SimulatedController { Registers = { [1] = 0, [3] = 0 } };
            var console = Connected(controller);
            var parameters = new List<Parameter> { P("UI16", pnu: 1), P("UI16", pnu: 2), P("UI16", pnu: 3) };

            Assert.Throws<Exception>(() => Ui.Await(console.WriteParameters(new Dictionary<ushort, double> { [1] = 10, [2] = 20, [3] = 30 }, parameters)));
            // Only registers 1 and 3 exist. Register 1 took its value while 3 kept 0, so the
            // failure at 2 ended the write.
            Assert.Equal(10, controller.Registers[1]);
            Assert.Equal(0, controller.Registers[3]);

            // A number absent from the described parameters must throw as well.
            Assert.Throws<Exception>(() => Ui.Await(console.WriteParameters(new Dictionary<ushort, double> { [4] = 1 }, parameters)));
        }

        [Fact]
        public void Descriptions_AddParametersInNumberOrderAndNeverReadGroupZero()
        {
            var controller = Ui.Ecl310();
            using (var console = new ConsoleUnderTest(controller))
            {
                console.Connect();

                var added = console.Editor("Ограничение обратки");
                // The first editor must share a page with the second and lie above it.
                Assert.Same(console.Editor("Темп. помещения, день").Parent, added.Parent);
                Assert.True(added.Top < console.Editor("Темп. помещения, день").Top);
                // Numbers 2 and 3 must not appear in any request. The model code must still show
                // 310, although every register set by Ui.Ecl310 holds 1.
                Assert.DoesNotContain(controller.Requests.SelectMany(r => r.Numbers), n => n == 2 || n == 3);
                Assert.Equal(310, console.Editor("Код модели").Value);
            }
        }

        [Fact]
        public void Descriptions_MissingAdditionalWarnsAndMissingMainDisconnects()
        {
            // Registers 11174 to 11201, 28 in all, are set for an ECL210 running A217. It connects
            // but logs a warning naming A217.
            var ecl210 = new SimulatedController { Model = "ECL210", FirmwareVersion = "1.08", Application = "A217" };
            for (ushort number = 11174; number <= 11201; number++)
                ecl210.Registers[number] = 1;
            using (var console = new ConsoleUnderTest(ecl210))
            {
                console.Connect();
                Assert.True(console.Form.RemoteConsole.IsConnected);
                Assert.Contains(console.Log, line => line.Contains("Warning") && line.Contains("A217"));
            }

            // A model with no registers set here must log an error and end up disconnected.
            using (var console = new ConsoleUnderTest(new SimulatedController { Model = "ECL999", FirmwareVersion = "1.0", Application = "A260" }))
            {
                console.Connect();
                Assert.Contains(console.Log, line => line.Contains("Error") && line.Contains("не установлен список возможных параметров"));
                Assert.False(console.Form.RemoteConsole.IsConnected);
            }
        }

        [Fact]
        public void ControlGenerator_TakesDecimalsAndStepFromScaleAndLocksReadOnly()
        {
            var configuration = new Configuration
            {
                DeviceInfo = new DeviceInfo { Groups = new[] { new Group { Caption = "G", Parameters = new[] { P("UI16", 1, 1), P("UI16", 10, 2), P("UI16", 100, 3, "false") } } } },
                ConversionsRoot = new ConversionRoot { Conversions = new Conversion[0] }
            };
            var editors = new Dictionary<SpinEdit, ushort>();
            using (var form = new Form())
            {
                var frame = new NavigationFrame { Parent = form };
                ControlGenerator.Generate(configuration, frame, new AccordionControlElement(), new Dictionary<AccordionControlElement, NavigationPage>(), editors);
                form.Show();
                var editor = editors.ToDictionary(e => e.Value, e => e.Key);

                // Decimal places follow the scale's power of ten and the step is its inverse:
                // scale 100 gives 2 places and a step of 0.01.
                Assert.Equal((0, 1m), (editor[1].DecimalPlaces, editor[1].Increment));
                Assert.Equal((1, 0.1m), (editor[2].DecimalPlaces, editor[2].Increment));
                Assert.Equal((2, 0.01m), (editor[3].DecimalPlaces, editor[3].Increment));
                Assert.True(editor[3].ReadOnly);
                // Every part of the writable editor is visible once the form is shown, but the
                // read-only editor has at least one hidden part.
                Assert.Equal(new[] { true, false }, new[] { editor[2], editor[3] }.Select(e => e.Controls.Cast<Control>().All(part => part.Visible)));
                // Max 10 over scales 1 and 10 matches [0:10] and [0:1]. Three parameters give only
                // these two labels that start with a bracket.
                Assert.Equal(new[] { "[0:10]", "[0:1]" }, Ui.All<LabelControl>(frame).Select(l => l.Text).Where(t => t.StartsWith("[")));
            }
        }
    }
}
