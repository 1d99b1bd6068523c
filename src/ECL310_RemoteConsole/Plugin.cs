/*
 * Registers a measure-point action that opens the ECL Comfort remote console and keeps at most one
 * console form per device. When the action fires, the point's equipment is refreshed, then checked
 * for a device and for one of the two accepted models; otherwise a warning box is shown and no
 * form opens. An already open form for the device is shown and focused; otherwise a new form is
 * initialized with the device's poll connections, added as a page, and tracked until its
 * FormClosed event removes it.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Lers.Core;
using Lers.Plugins;
using DevExpress.XtraEditors;
using Lers.UI;
using Lers.UI.Tabs;


namespace ECL310_RemoteConsole
{
    public class Plugin : IPlugin
    {
        private readonly List<ECL310_RemoteConsoleForm> _visibleForms = new List<ECL310_RemoteConsoleForm>();

        /// <summary>
        /// Set in Initialize and used later by NewForm for the main window and server, so
        /// Initialize must run before any action fires.
        /// </summary>
        internal static IPluginHost Host { get; private set; }

        public void Initialize(IPluginHost pluginHost)
        {
            Host = pluginHost;//Получаем объект хоста
            Host.MainWindow.RegisterObjectAction(ObjectType.MeasurePoint, "ECL Comfort 210/296/310: Удалённый пульт", Properties.Resources.PluginIcon, OnRemoteConsoleOpen);
        }

        private void OnRemoteConsoleOpen(int actionId, object target)
        {
            MeasurePoint measurePoint = (MeasurePoint) target;

            // Refreshed before the checks so that Device reflects current equipment data rather
            // than whatever the target object already held.
            measurePoint.Refresh(MeasurePointInfoFlags.Equipment);
            
            if (measurePoint.Device == null)
            {
                XtraMessageBox.Show("У выбранной точки учёта не задано устройство. Выберите точку учёта с поддерживаемым устройством.", "Ошибка",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            if (!this.CheckDeviceModel(measurePoint.Device))
            {
                XtraMessageBox.Show($"Удалённый пульт ECL Comfort 210/296/310 не поддерживает работу с устройствами {measurePoint.Device.Model.Title}", "Ошибка",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            ECL310_RemoteConsoleForm currentForm = this.GetOpenedForm(measurePoint.Device);

            if (currentForm is null)
            {
                this.NewForm(measurePoint.Device);
            }
            else
            {
                currentForm.Show();
                currentForm.Focus();
            }
        }

        private void currentForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            lock (this._visibleForms)
            {
                this._visibleForms.Remove((ECL310_RemoteConsoleForm)sender);
            }
        }

        private bool CheckDeviceModel(Equipment device)
        {
            // The model's numeric Id is cast to the DeviceModel enum, and only the 210 and 296/310
            // values pass.
            DeviceModel deviceModel = (DeviceModel) device.Model.Id;

            return deviceModel == DeviceModel.ECL_Comfort_296_310 ||
                   deviceModel == DeviceModel.ECL_Comfort_210;
        }

        private void NewForm(Equipment device)
        {
            ECL310_RemoteConsoleForm newConsole = new ECL310_RemoteConsoleForm
                                                    {
                                                        Text = "Удалённый пульт - " + device.ToString()
                                                    };

            newConsole.Initialize(new RemoteConsoleFormParams
                                      {
                                          PollConnections = device.PollSettings.Connections,
                                          SelectedConnection = (device.PollSettings.Connections != null &&
                                                                device.PollSettings.Connections.Length > 0)
                                                                   ? device.PollSettings.Connections[0]
                                                                   : null,
                                          Device = device
                                      }, Host.Server);

            Host.MainWindow.AddPage(newConsole);
            newConsole.Show();

            // Removing the form on close lets a later action for the same device open a fresh form
            // instead of finding this closed one.
            newConsole.FormClosed += this.currentForm_FormClosed;

            lock (this._visibleForms)
            {
                this._visibleForms.Add(newConsole);
            }
        }

        private ECL310_RemoteConsoleForm GetOpenedForm(Equipment device)
        {
            lock (this._visibleForms)
            {
                foreach (var form in this._visibleForms)
                {
                    if (form.Parameters.Device == device)
                    {
                        return form;
                    }
                }
            }

            return null;
        }
    }
}
