// Stand-in for the metering host's object model: the server with its measure points and devices, the
// plug-in interfaces, and the helpers that the plug-in takes from the host.
using System;
using System.Collections.Generic;
using System.Linq;
using Lers.Core;
using Lers.Poll;
using Lers.UI;
using NaturalSort.Extension;

namespace Lers
{
    public enum Importance { Info, Warning, Error, Details }

    /// <summary>The server the host is connected to; here it holds its data in memory.</summary>
    public class LersServer
    {
        public List<MeasurePoint> MeasurePoints { get; } = new List<MeasurePoint>();

        /// <summary>The simulated controller that answers for each device.</summary>
        public Dictionary<Equipment, SimulatedController> Controllers { get; } = new Dictionary<Equipment, SimulatedController>();
    }
}

namespace Lers.Core
{
    public enum ObjectType { MeasurePoint }

    [Flags]
    public enum MeasurePointInfoFlags { Equipment = 1 }

    public class MeasurePoint
    {
        public string Title { get; set; }
        public Equipment Device { get; set; }

        /// <summary>The stand-in holds its data in memory: there is nothing to load again.</summary>
        public void Refresh(MeasurePointInfoFlags flags)
        {
        }

        public override string ToString() => Title;
    }

    public class Equipment
    {
        public string Title { get; set; }
        public EquipmentModel Model { get; set; }
        public string NetworkAddress { get; set; }
        public PollSettings PollSettings { get; } = new PollSettings();

        public override string ToString() => Title;
    }

    public class EquipmentModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
    }

    public class PollSettings
    {
        public PollConnection[] Connections { get; set; }
    }

    public class PollConnection
    {
        public string Title { get; set; }

        public override string ToString() => Title;
    }
}

namespace Lers.Plugins
{
    public interface IPlugin
    {
        void Initialize(IPluginHost pluginHost);
    }

    public interface IPluginHost
    {
        MainWindow MainWindow { get; }
        LersServer Server { get; }
    }

    public class PluginHost : IPluginHost
    {
        public PluginHost(LersServer server)
        {
            Server = server;
            MainWindow = new MainWindow(server);
        }

        public MainWindow MainWindow { get; }
        public LersServer Server { get; }
    }
}

namespace Lers.Poll.Driver
{
    public class DriverException : Exception
    {
        public DriverException(string message) : base(message)
        {
        }
    }
}

namespace Lers.Utils
{
    public static class EnumerableExtensions
    {
        /// <summary>Orders by text with the numbers in it compared as numbers ("Группа 2" before "Группа 10").</summary>
        public static IOrderedEnumerable<T> NaturalOrderBy<T>(this IEnumerable<T> source, Func<T, string> keySelector) =>
            source.OrderBy(keySelector, StringComparison.CurrentCultureIgnoreCase.WithNaturalSort());
    }
}
