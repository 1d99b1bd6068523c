/*
 * Drives an ECL device's parameter console: after a connect it reads the device identity through
 * ECLx10_Console, loads the embedded XML parameter description matching the model and firmware,
 * merges an optional extra description keyed by the application, builds editor pages and fills
 * them with values read from the device. Spin editor changes are collected by PNU and sent by the
 * write button, after which the groups holding the written parameters are read again. Initialize
 * must run before any other public call, and a timer keep-alive runs only while the controls are
 * unlocked.
 */
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using Drivers.Dorrevia.EclComfort210.Data;
using Drivers.Dorrevia.X10.Descriptors.Manifest;
using DeviceInfo = Drivers.Dorrevia.EclComfort210.Data.DeviceInfo;
using Lers;
using Lers.Core;
using Lers.Poll;
using Lers.Poll.Driver;
using Lers.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ECL310_RemoteConsole
{
  public partial class ECL310_DeviceConsoleControl : XtraUserControl
  {
    /// <summary>
    /// None is the starting value of _state, so the first ConnectChanged always switches state.
    /// </summary>
    enum State { None, Disconnected, Ready, SendingData }

    State _state;
    ECLx10_Console _eclConsole;
    Configuration _configuration;

    /// <summary>
    /// Pending user edits, PNU to new value; a second edit of the same PNU overwrites the first,
    /// and the map is emptied on reconnect and after each write.
    /// </summary>
    readonly Dictionary<ushort, double> _editParameters = new Dictionary<ushort, double>();
    /// <summary>
    /// Filled by ControlGenerator; links each generated editor to the PNU it shows.
    /// </summary>
    readonly Dictionary<SpinEdit, ushort> _parameterSpinEditors = new Dictionary<SpinEdit, ushort>();
    readonly Dictionary<AccordionControlElement, NavigationPage> _accordionPage = new Dictionary<AccordionControlElement, NavigationPage>();

    public event WriteLogEventHandler WriteLog;
    internal void LogMessage(string msg) => WriteLog?.Invoke(Importance.Details, msg);
    internal void LogWarning(string msg) => WriteLog?.Invoke(Importance.Warning, msg);
    internal void LogError(string msg) => WriteLog?.Invoke(Importance.Error, msg);

    /// <summary>
    /// Builds a new list on every access from all groups except group number 0, sorted by PNU;
    /// needs _configuration to be set.
    /// </summary>
    List<Parameter> Parameters =>
      _configuration.DeviceInfo.Groups
        .Where(x => x.GroupNumber != 0)
        .SelectMany(x => x.Parameters)
        .OrderBy(x => x.PNU)
        .ToList();

    public ECL310_DeviceConsoleControl()
    {
      InitializeComponent();
    }

    /// <summary>
    /// WriteLog is added to the console by its current delegate value, so handlers attached to this
    /// control's WriteLog after this call are not forwarded by the console. int.Parse throws on a
    /// non-numeric address.
    /// </summary>
    public void Initialize(RemoteConsole remoteConsole, Equipment device)
    {
      _eclConsole = new ECLx10_Console(remoteConsole);
      _eclConsole.WriteLog += WriteLog;
      _eclConsole.NetworkAddress = int.Parse(device.NetworkAddress);
      layoutControl.Enabled = false;
    }

    private void TabPageControl_SizeChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Stopping the timer keeps keep-alive ticks from running while a write or disconnect has the
    /// controls disabled.
    /// </summary>
    private void LockControls()
    {
      LockControls(true);
      timer.Stop();
    }
    private void UnlockControls()
    {
      LockControls(false);
      timer.Start();
    }
    private void LockControls(bool isLock)
    {
      layoutControl.Enabled = !isLock;
    }

    /// <summary>
    /// The console is reset on every change, but SetState ignores a repeat of the current state, so
    /// two connected notifications read the device only once.
    /// </summary>
    public async Task ConnectChanged(bool connected)
    {
      _eclConsole.Reset();
      if (connected)
        await SetState(State.Ready);
      else
        await SetState(State.Disconnected);
    }
    /// <summary>
    /// Errors are not rethrown: they are logged and the console is disconnected.
    /// </summary>
    public async Task KeepAlive()
    {
      try
      {
        await _eclConsole.KeepAlive();
      }
      catch (Exception e)
      {
        LogError(e.Message ?? "");
        await _eclConsole.DisconnectAsync();
      }
    }

    /// <summary>
    /// The state is stored only after the handler finishes; because SetReady catches its own
    /// exceptions, _state becomes Ready even when reading failed.
    /// </summary>
    private async Task SetState(State newState)
    {
      if (newState == _state)
        return;
      else
        switch (newState)
        {
          case State.Ready:
            await SetReady();
            break;
          case State.Disconnected:
            SetDisconnected();
            break;
          case State.SendingData:
            LockControls();
            break;
        }
      _state = newState;
    }

    /// <summary>
    /// Change handlers are attached only after ReadParameters, so values loaded from the device are
    /// not recorded as user edits; the controls and timer are enabled last.
    /// </summary>
    private async Task SetReady()
    {
      ClearControlParameters();

      try
      {
        var deviceInfo = await ReadDeviceInfo();

        eclDeviceModelInfoLabelControl.Text = $"{deviceInfo.FullModelName} #{deviceInfo.SerialNumber}";
        eclProductInfoLabelControl.Text = $"{deviceInfo.FirmwareVersion} {deviceInfo.BuildNumber} {deviceInfo.Application}";

        _configuration = GetConfiguration(deviceInfo);

        if (_configuration == null)
          return;

        GenerateControl(deviceInfo, _configuration);

        await ReadParameters(Parameters);

        foreach (var editor in _parameterSpinEditors.Keys)
        {
          editor.EditValueChanged += SpinEdit_EditValueChanged;
        }

        UnlockControls();
      }
      catch (Exception e)
      {
        LogError(e.Message ?? "");
        await _eclConsole.DisconnectAsync();
      }
    }
    /// <summary>
    /// Pages are disposed before the maps and the frame are cleared so the old editors from a
    /// previous connection do not linger.
    /// </summary>
    private void ClearControlParameters()
    {
      _editParameters.Clear();
      _parameterSpinEditors.Clear();

      foreach (var page in _accordionPage.Values)
        page.Dispose();
      _accordionPage.Clear();
      navigationFrame.Pages.Clear();
      navigationFrame.Controls.Clear();
      accordionControlElement.Elements.Clear();
    }

    /// <summary>
    /// Only DriverException is rewrapped with a readable message; other exceptions pass through
    /// unchanged.
    /// </summary>
    private async Task<DeviceInfo> ReadDeviceInfo()
    {
      try
      {
        return await _eclConsole.ReadDeviceInfo();
      }
      catch (DriverException e)
      {
        throw new Exception($"Ошибка чтения информации об устройстве: {e.Message}.");
      }
    }

    /// <summary>
    /// Throws when no main description exists; otherwise never returns null.
    /// </summary>
    private Configuration GetConfiguration(DeviceInfo deviceInfo)
    {
      var mainConfig = GetMainConfiguration(deviceInfo);
      var additionalConfig = GetAdditionalConfiguration(deviceInfo);

      // A missing additional description is only a warning. The exception is raised when the main
      // description is missing, since the additional one is merged into it.
      if (mainConfig == null)
        throw new Exception("Для устройства не установлен список возможных параметров.");

      return MergeConfigurations(mainConfig, additionalConfig);
    }
    /// <summary>
    /// The resource name uses two spaces and underscores for dots, e.g. Model "ECL310" with
    /// firmware "1.10" looks for "ECL310  Sys Ver 1_10.xml"; returns null when no such embedded
    /// resource exists.
    /// </summary>
    private Configuration GetMainConfiguration(DeviceInfo deviceInfo)
    {
      string resourceFile = $"{deviceInfo.Model}  Sys Ver {deviceInfo.FirmwareVersion.Replace('.', '_')}.xml";

      var serializer = new XmlSerializer(typeof(Configuration));
      var manifest = Assembly.GetExecutingAssembly().GetManifestResourceStream($"ECL310_RemoteConsole.Resources.{resourceFile}");
      if (manifest == null)
        return null;

      using (var reader = new StreamReader(manifest))
        return (Configuration)serializer.Deserialize(reader);
    }
    private AdditionalConfiguration GetAdditionalConfiguration(DeviceInfo deviceInfo)
    {
      string resourceFile = $"{deviceInfo.Application}.xml";

      var serializer = new XmlSerializer(typeof(AdditionalConfiguration));
      var manifest = Assembly.GetExecutingAssembly().GetManifestResourceStream($"ECL310_RemoteConsole.Resources.{resourceFile}");
      if (manifest == null)
      {
        LogWarning($"Описание дополнительных параметров для версии {deviceInfo.Application} не найдены.");
        return null;
      }

      using (var reader = new StreamReader(manifest))
        return (AdditionalConfiguration)serializer.Deserialize(reader);
    }
    /// <summary>
    /// Changes mainConfig in place. ToDictionary throws if the main description repeats a group
    /// number. For a known group number, Union appends additional parameters not already present by
    /// Parameter's equality; an unknown group number is added whole. Groups without parameters are
    /// dropped.
    /// </summary>
    private Configuration MergeConfigurations(Configuration mainConfig, AdditionalConfiguration additionalConfig)
    {
      if (additionalConfig == null)
        return mainConfig;

      var groups = mainConfig.DeviceInfo.Groups.ToDictionary(x => x.GroupNumber);
      foreach (var additionalGroup in additionalConfig.DeviceInfo.Groups)
      {
        if (additionalGroup == null)
          continue;

        if (groups.TryGetValue(additionalGroup.GroupNumber, out Group group))
          group.Parameters = group.Parameters.Union(additionalGroup.Parameters).ToArray();
        else
          groups[additionalGroup.GroupNumber] = additionalGroup;

      }

      //Сортируем группы по возрастанию
      mainConfig.DeviceInfo.Groups = groups.Values
        .Where(x => x.Parameters != null)
        .NaturalOrderBy(x => x.Caption)
        .ToArray();
      foreach (var group in mainConfig.DeviceInfo.Groups)
      {
        //Сортируем параметры по возрастанию PNU
        group.Parameters = group.Parameters.OrderBy(x => x.PNU).ToArray();
      }


      return mainConfig;
    }

    /// <summary>
    /// deviceInfo is only checked; the generator works from the configuration alone.
    /// </summary>
    private void GenerateControl(DeviceInfo deviceInfo, Configuration configuration)
    {
      if (deviceInfo == null) throw new ArgumentNullException(nameof(deviceInfo));
      if (configuration == null) throw new ArgumentNullException(nameof(configuration));

      ControlGenerator.Generate(configuration, navigationFrame, accordionControlElement, _accordionPage, _parameterSpinEditors);
    }

    /// <summary>
    /// Events from anything that is not a mapped SpinEdit are ignored.
    /// </summary>
    private void SpinEdit_EditValueChanged(object sender, EventArgs e)
    {
      var editor = sender as SpinEdit;
      if (editor == null)
        return;
      if (_parameterSpinEditors.TryGetValue(editor, out ushort pnu))
        _editParameters[pnu] = (double)editor.Value;
    }

    /// <summary>
    /// Editors whose PNU is absent from the result keep their old value. A DriverException is
    /// rewrapped only while still connected; after a disconnect it propagates as is.
    /// </summary>
    private async Task ReadParameters(List<Parameter> parameters)
    {
      try
      {
        var parameterValues = await _eclConsole.ReadParameters(parameters);
        foreach (var editor in _parameterSpinEditors)
        {
          if (parameterValues.TryGetValue(editor.Value, out double parameterValue))
            editor.Key.EditValue = parameterValue;
        }
      }
      catch (DriverException e) when (_eclConsole.IsConnected)
      {
        throw new Exception($"Ошибка чтения параметров. {e.Message}.");
      }
    }
    private void SetDisconnected()
    {
      LockControls();
      timer.Stop();
    }

    /// <summary>
    /// async void, so an exception escaping WriteParameters would surface on the UI thread;
    /// WriteParameters catches all of its own.
    /// </summary>
    private async void setSimpleButton_Click(object sender, EventArgs e)
    {
      await WriteParameters();
    }

    /// <summary>
    /// On any failure the controls stay locked and the console is disconnected; UnlockControls is
    /// reached only on success.
    /// </summary>
    private async Task WriteParameters()
    {
      if (!_eclConsole.IsConnected)
        return;
      if (!_editParameters.Any())
      {
        XtraMessageBox.Show(this, "Нет изменённых параметров для записи.", ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }

      try
      {
        LockControls();

        await _eclConsole.WriteParameters(_editParameters, Parameters);

        // The keys are copied with ToList before the map is cleared, so the lazy query below still
        // sees the written PNUs.
        var parametersToRead = GetParaetersToRead(_configuration, _editParameters.Keys.ToList());
        _editParameters.Clear();

        if (parametersToRead != null)
        {
          // Handlers are detached for the re-read, so device values are not recorded as user edits.
          foreach (var editor in _parameterSpinEditors.Keys)
          {
            editor.EditValueChanged -= SpinEdit_EditValueChanged;
          }
          //Повторное чтение обновлённых параметров
          await ReadParameters(parametersToRead.SelectMany(x => x).ToList());

          foreach (var editor in _parameterSpinEditors.Keys)
          {
            editor.EditValueChanged += SpinEdit_EditValueChanged;
          }
        }
        UnlockControls();
      }
      catch (Exception ex)
      {
        LogError(ex.Message ?? "");
        await _eclConsole.DisconnectAsync();
      }
    }

    /// <summary>
    /// Lazy; yields one parameter array per pair of edited PNU and group containing it, e.g. edits
    /// to two PNUs of the same group yield that group's array twice. Returns null only when
    /// configuration is null.
    /// </summary>
    private static IEnumerable<Parameter[]> GetParaetersToRead(Configuration configuration, List<ushort> editParametersKeys)
    {
      IEnumerable<Parameter[]> parametersToRead = null;
      if (configuration != null)
        parametersToRead = editParametersKeys.SelectMany(param => configuration.DeviceInfo.Groups, (param, configGroup) => new { param, configGroup })
               .Where(e => e.configGroup.Parameters.Any(x => x.PNU == e.param))
               .Select(e => e.configGroup.Parameters);
      return parametersToRead;
    }

    /// <summary>
    /// Elements without a page, such as the group header, do nothing.
    /// </summary>
    private void accordionControl_ElementClick(object sender, ElementClickEventArgs e)
    {
      NavigationPage page;
      if (_accordionPage.TryGetValue(e.Element, out page))
        navigationFrame.SelectedPage = page;
    }

    /// <summary>
    /// Runs every 5000 ms while the timer is started by UnlockControls.
    /// </summary>
    private async void timer_Tick(object sender, EventArgs e)
    {
      await KeepAlive();
    }
  }
}
