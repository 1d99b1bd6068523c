// Stand-in for the host's windows: the main window with its measure points and object actions, and
// the base form of every remote console.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lers.Core;
using Lers.Poll;

namespace Lers.UI
{
    /// <summary>Lists the server's measure points; pages open inside it as MDI children.</summary>
    public class MainWindow : Form
    {
        private readonly ListBox _measurePoints = new ListBox { Dock = DockStyle.Left, Width = 200 };
        private readonly ToolStrip _actions = new ToolStrip();

        public MainWindow(LersServer server)
        {
            Text = "Учёт энергоресурсов";
            IsMdiContainer = true;
            ClientSize = new Size(1100, 720);
            _measurePoints.Items.AddRange(server.MeasurePoints.ToArray());
            Controls.Add(_measurePoints);
            Controls.Add(_actions);
        }

        /// <summary>Adds an action on the selected measure point, the only kind of object listed here.</summary>
        public void RegisterObjectAction(ObjectType objectType, string title, Image image, Action<int, object> handler)
        {
            var actionId = _actions.Items.Count + 1;
            var button = new ToolStripButton(title, image);
            button.Click += (sender, e) =>
            {
                if (_measurePoints.SelectedItem != null)
                    handler(actionId, _measurePoints.SelectedItem);
            };
            _actions.Items.Add(button);
        }

        public void AddPage(Form page)
        {
            page.MdiParent = this;
            page.WindowState = FormWindowState.Maximized;
        }
    }
}

namespace Lers.UI.Tabs
{
    public class RemoteConsoleFormParams
    {
        public PollConnection[] PollConnections { get; set; }
        public PollConnection SelectedConnection { get; set; }
        public Equipment Device { get; set; }
        public bool ConnectToDriver { get; set; }
    }

    /// <summary>
    /// A connection selector and a connect button at the top, the plug-in's UserArea in the middle and
    /// the log at the bottom.
    /// </summary>
    public class RemoteConsoleForm : Form
    {
        private readonly ComboBox _connections = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Button _connectButton = new Button { Dock = DockStyle.Right, Width = 120, Text = "Подключить", Enabled = false };
        private readonly ListBox _log = new ListBox { Dock = DockStyle.Bottom, Height = 110 };

        public RemoteConsoleForm()
        {
            var top = new Panel { Dock = DockStyle.Top, Height = 26 };
            top.Controls.Add(_connections);
            top.Controls.Add(_connectButton);
            Controls.Add(UserArea);
            Controls.Add(top);
            Controls.Add(_log);
            _connectButton.Click += ConnectButton_Click;
        }

        protected Panel UserArea { get; } = new Panel { Dock = DockStyle.Fill };

        public RemoteConsoleFormParams Parameters { get; private set; }

        public RemoteConsole RemoteConsole { get; private set; }

        public virtual void Initialize(RemoteConsoleFormParams param, LersServer server)
        {
            Parameters = param;
            _connections.Items.AddRange(param.PollConnections ?? new PollConnection[0]);
            _connections.SelectedItem = param.SelectedConnection;
            if (!param.ConnectToDriver)
                return;
            server.Controllers.TryGetValue(param.Device, out var controller);
            RemoteConsole = new RemoteConsole(controller);
            RemoteConsole.Connected += (sender, e) => SetConnected(true);
            RemoteConsole.Disconnected += (sender, e) => SetConnected(false);
            _connectButton.Enabled = true;
        }

        public void AddLogRecord(Importance importance, DateTime time, string message)
        {
            _log.Items.Add($"{time:HH:mm:ss}  {importance}  {message}");
            _log.TopIndex = _log.Items.Count - 1;
        }

        private void SetConnected(bool connected)
        {
            _connectButton.Text = connected ? "Отключить" : "Подключить";
            _connections.Enabled = !connected;
            AddLogRecord(Importance.Info, DateTime.Now, connected ? $"Подключено: {_connections.SelectedItem}." : "Отключено.");
        }

        private async void ConnectButton_Click(object sender, EventArgs e)
        {
            if (RemoteConsole.IsConnected)
                await RemoteConsole.DisconnectAsync();
            else
                await RemoteConsole.ConnectAsync();
        }
    }
}
