// Stand-in for the host's remote link to a device's driver, and for the driver and controller behind
// it: a simulated controller that holds its identity and its registers in memory.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Lers.Poll.Driver;

namespace Lers.Poll
{
    public class RemoteConsole
    {
        private readonly SimulatedController _controller;
        private readonly SynchronizationContext _context = SynchronizationContext.Current ?? new SynchronizationContext();
        private readonly System.Windows.Forms.Timer _idleTimer = new System.Windows.Forms.Timer();

        public RemoteConsole(SimulatedController controller)
        {
            _controller = controller;
            _idleTimer.Tick += (sender, e) => DisconnectAsync();
        }

        /// <summary>The link closes itself when no request has passed for this long.</summary>
        public static TimeSpan IdleTime { get; set; } = TimeSpan.FromSeconds(20);

        public bool IsConnected { get; private set; }

        /// <summary>Raised on the creating thread after the call that connected has returned.</summary>
        public event EventHandler Connected;

        /// <summary>Raised on the creating thread after the call that disconnected has returned.</summary>
        public event EventHandler Disconnected;

        public Task ConnectAsync()
        {
            if (!IsConnected)
            {
                IsConnected = true;
                RestartIdleTimer();
                _context.Post(_ => Connected?.Invoke(this, EventArgs.Empty), null);
            }
            return Task.CompletedTask;
        }

        public Task DisconnectAsync()
        {
            if (IsConnected)
            {
                IsConnected = false;
                _idleTimer.Stop();
                _context.Post(_ => Disconnected?.Invoke(this, EventArgs.Empty), null);
            }
            return Task.CompletedTask;
        }

        public async Task<dynamic> ExecDriverRequest(string request, object parameters = null)
        {
            await Task.Yield();
            if (!IsConnected)
                throw new DriverException("Нет связи с устройством.");
            if (_controller == null)
                throw new DriverException("Устройство не отвечает.");
            RestartIdleTimer();
            return _controller.Answer(request, parameters);
        }

        private void RestartIdleTimer()
        {
            _idleTimer.Stop();
            _idleTimer.Interval = (int)IdleTime.TotalMilliseconds;
            _idleTimer.Start();
        }
    }

    /// <summary>
    /// The driver and the controller in one: answers the driver's requests from its identity values and
    /// its 16-bit registers by parameter number.
    /// </summary>
    public class SimulatedController
    {
        public string Model { get; set; }
        public string FullModelName { get; set; }
        public string FirmwareVersion { get; set; }
        public string SerialNumber { get; set; }
        public string BuildNumber { get; set; }
        public string Application { get; set; }
        public Dictionary<ushort, ushort> Registers { get; } = new Dictionary<ushort, ushort>();

        /// <summary>The reads and writes it was sent, with the parameter numbers that each named: the traffic on the line.</summary>
        public List<(string Request, ushort[] Numbers)> Requests { get; } = new List<(string, ushort[])>();

        internal object Answer(string request, object parameters)
        {
            switch (request)
            {
                case "ecl.readDeviceInfo":
                    return this;
                case "ecl.readParameters":
                    var numbers = (ushort[])Read(parameters, "Numbers");
                    Requests.Add((request, numbers));
                    var reply = new byte[numbers.Length * 2];
                    for (int i = 0; i < numbers.Length; i++)
                    {
                        if (!Registers.TryGetValue(numbers[i], out var value))
                            throw new DriverException($"Контроллер отклонил чтение параметра {numbers[i]}.");
                        reply[2 * i] = (byte)(value >> 8);
                        reply[2 * i + 1] = (byte)value;
                    }
                    return reply;
                case "ecl.writeParameter":
                    var number = (ushort)Read(parameters, "number");
                    Requests.Add((request, new[] { number }));
                    if (!Registers.ContainsKey(number))
                        return false;
                    Registers[number] = (ushort)Read(parameters, "value");
                    return true;
                default:
                    throw new DriverException($"Неизвестный запрос {request}.");
            }
        }

        /// <summary>The requests are anonymous objects of the caller's: their values are read by name.</summary>
        private static object Read(object parameters, string name) => parameters.GetType().GetProperty(name).GetValue(parameters);
    }
}
