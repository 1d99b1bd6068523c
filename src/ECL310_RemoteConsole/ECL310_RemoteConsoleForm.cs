/*
 * Hosts the ECL310 device console control inside the remote-console form and ties it to the
 * connection state. The constructor builds the control to fill UserArea and routes its log
 * messages into the form's log. Initialize turns on driver connection, hands the remote console
 * and device to the control, and subscribes to connect and disconnect events. The control stays
 * disabled from Load until Connected, and each connect or disconnect toggles it and reports the
 * new state to it.
 */
using System;
using System.Windows.Forms;
using Lers;
using Lers.UI.Tabs;

namespace ECL310_RemoteConsole
{
    public partial class ECL310_RemoteConsoleForm : RemoteConsoleForm
    {
        #region Fields
        private readonly ECL310_DeviceConsoleControl eclConsoleControl;
        #endregion

        #region Constructors
        public ECL310_RemoteConsoleForm()
        {
            InitializeComponent();

            this.Load += ECL310_RemoteConsoleForm_Load;

            this.eclConsoleControl = new ECL310_DeviceConsoleControl
                                     {
                                         Parent = this.UserArea,
                                         Dock = DockStyle.Fill
                                     };
            this.eclConsoleControl.WriteLog += this.EclConsoleControl_WriteLog;
        }
        #endregion

        #region Overrides of RemoteConsoleForm

        public override void Initialize(RemoteConsoleFormParams param, LersServer server)
        {
            // Set before base.Initialize so the base sees the driver-connection flag in the
            // parameters it receives.
            param.ConnectToDriver = true;
            base.Initialize(param, server);

            this.eclConsoleControl.Initialize(this.RemoteConsole, param.Device);
            this.eclConsoleControl.Dock = DockStyle.Fill;

            this.RemoteConsole.Connected += this.RemoteConsole_Connected;
            this.RemoteConsole.Disconnected += this.RemoteConsole_Disconnected;
        }

        #endregion

        private void EclConsoleControl_WriteLog(Importance importance, string message)
        {
            // Log entries coming from the control are stamped with the local time at which they
            // arrive here.
            this.AddLogRecord(importance, DateTime.Now, message);
        }
        private void ECL310_RemoteConsoleForm_Load(object sender, EventArgs e)
        {
            this.eclConsoleControl.Enabled = false;
        }

        private async void RemoteConsole_Connected(object sender, EventArgs e)
        {
            this.eclConsoleControl.Enabled = true;
            await this.eclConsoleControl.ConnectChanged(true);
        }

        private async void RemoteConsole_Disconnected(object sender, EventArgs e)
        {
            this.eclConsoleControl.Enabled = false;
            await this.eclConsoleControl.ConnectChanged(false);
        }

        private async void Timer_Tick(object sender, EventArgs e)
        {
            await this.eclConsoleControl.KeepAlive();
        }
    }
}
