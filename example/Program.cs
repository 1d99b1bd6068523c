// Example host: does the host's part with the stand-in host from stubs/Lers. It sets up a server with
// four measure points and simulated controllers, loads the plug-in and shows the main window.
using System;
using System.Windows.Forms;
using ECL310_RemoteConsole;
using Lers;
using Lers.Core;
using Lers.Plugins;
using Lers.Poll;

static class Program
{
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        var server = new LersServer();

        // Model id 310 is DeviceModel.ECL_Comfort_296_310. A negative register value is stored as
        // its 16-bit two's complement: unchecked((ushort)-2) is 0xFFFE, 65534.
        var ecl310 = AddPoint(server, "ТУ 1", "ECL Comfort 310", (int)DeviceModel.ECL_Comfort_296_310);
        // Controllers are keyed by the Equipment instance itself, because
        // RemoteConsoleForm.Initialize looks up param.Device in this dictionary. A device with no
        // entry gets a console on which every driver request throws DriverException.
        server.Controllers[ecl310] = new SimulatedController
        {
            Model = "ECL310", FullModelName = "ECL Comfort 310", FirmwareVersion = "1.10",
            SerialNumber = "310004512", BuildNumber = "7412", Application = "A260",
            Registers =
            {
                [2] = 310, [3] = 110, [8] = 1, [11173] = 45, [11174] = 22, [11175] = 17, [11176] = 16, [11177] = unchecked((ushort)-2),
                [11178] = 15, [11179] = 85, [11180] = unchecked((ushort)-15), [11181] = 120, [11182] = 0, [11183] = 5230,
                [11184] = 0xFFFF, [11185] = unchecked((ushort)-10), [11186] = 80, [11187] = 30, [11188] = 35, [11189] = 10,
                [11190] = 18, [12190] = 55, [11310] = 40, [11200] = unchecked((ushort)-52), [11201] = 623,
                [13174] = 20
            }
        };

        // This controller holds only the nine registers listed. Reading any other number makes the
        // simulated controller throw DriverException, and writing one returns false.
        var ecl210 = AddPoint(server, "ТУ 2", "ECL Comfort 210", (int)DeviceModel.ECL_Comfort_210);
        server.Controllers[ecl210] = new SimulatedController
        {
            Model = "ECL210", FullModelName = "ECL Comfort 210", FirmwareVersion = "1.08",
            SerialNumber = "210001187", BuildNumber = "6520", Application = "A217",
            Registers =
            {
                [2] = 210, [8] = 1, [11174] = 21, [11175] = 16, [11176] = 14, [11177] = 1, [11179] = 80,
                [11200] = unchecked((ushort)-31), [11201] = 584
            }
        };

        // ТУ 3 has no device and ТУ 4 has model id 1, which DeviceModel lacks. This puts points
        // outside the two ECL models into the list.
        server.MeasurePoints.Add(new MeasurePoint { Title = "ТУ 3" });
        AddPoint(server, "ТУ 4", "Теплосчётчик", 1);

        // MainWindow copies server.MeasurePoints when PluginHost builds it. Every point therefore
        // has to be added before this, and points added later would not be listed.
        var host = new PluginHost(server);
        new Plugin().Initialize(host);
        Application.Run(host.MainWindow);
    }

    /// <summary>
    /// Adds a measure point that owns a new device, then returns that device so the caller can key
    /// a SimulatedController to it.
    /// </summary>
    static Equipment AddPoint(LersServer server, string title, string model, int modelId)
    {
        var device = new Equipment
        {
            Title = model,
            Model = new EquipmentModel { Id = modelId, Title = model },
            NetworkAddress = "1"
        };
        device.PollSettings.Connections = new[] { new PollConnection { Title = "GSM-модем" } };
        server.MeasurePoints.Add(new MeasurePoint { Title = title, Device = device });
        return device;
    }
}
