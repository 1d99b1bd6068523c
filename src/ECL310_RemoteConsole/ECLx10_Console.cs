/*
 * Wraps a RemoteConsole and turns controller operations into named driver requests: device info,
 * batched parameter reads, a single-number keep-alive read and parameter writes. Parameters occupy
 * 16-bit slots, and types I32 and UI32 take two consecutive numbers, PNU and PNU+1; reads and
 * writes both follow this layout. ReadParameters splits the list into batches whose slot count is
 * capped by MaxReadParameterCount, which it resets and then raises after each batch.
 * WriteParameters scales each shown value, converts it to raw bits and writes one or two slots,
 * throwing on the first refused write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Drivers.Dorrevia.EclComfort210.Data;
using Lers;
using Lers.Poll;
using Drivers.Dorrevia.X10.Descriptors;
using Drivers.Dorrevia.X10.Descriptors.Manifest;
using DeviceInfo = Drivers.Dorrevia.EclComfort210.Data.DeviceInfo;

namespace ECL310_RemoteConsole
{
    /// <summary>
    /// Класс предоставляет набор функций для работы с контроллером ECL310 посредством драйвера
    /// </summary>
    internal class ECLx10_Console
    {
        #region Fields

        private readonly RemoteConsole _remoteConsole;
        private byte _maxReadParameterCount;

        #endregion
        
        #region Properties

        public event WriteLogEventHandler WriteLog;

        private void LogMessage(string msg)
        {
            WriteLog?.Invoke(Importance.Info, msg);
        }

        private void LogWarning(string msg)
        {
            WriteLog?.Invoke(Importance.Warning, msg);
        }

        private void LogError(string msg)
        {
            WriteLog?.Invoke(Importance.Error, msg);
        }

        private byte MaxReadParameterCount
        {
            get => this._maxReadParameterCount;
            // Out-of-range values, including the 17 reached by incrementing 16, fall back to 12,
            // so successive batches use caps 12, 13, 14, 15, 16, then 12 again.
            set => this._maxReadParameterCount = value >= 12 && value <= 16 ? value : (byte)12;
        }

        /// <summary>
        /// Признак того, что установлено подключение к контроллеру
        /// </summary>
        public bool IsConnected => this._remoteConsole.IsConnected;
        /// <summary>
        /// Адрес контроллера в сети
        /// </summary>
        public int NetworkAddress { get; set; }

        #endregion

        #region Constructors

        public ECLx10_Console(RemoteConsole remoteConsole)
        {
            this.NetworkAddress = 0;
            this._remoteConsole = remoteConsole;
        }


        #endregion

        #region Methods
        
        public void Reset()
        {
        }

        public async Task<DeviceInfo> ReadDeviceInfo()
        {
            var infoResponse = await this._remoteConsole.ExecDriverRequest("ecl.readDeviceInfo");
            var deviceInfo = new DeviceInfo
                             {
                                 Model = infoResponse.Model,
                                 FullModelName = infoResponse.FullModelName,
                                 FirmwareVersion = infoResponse.FirmwareVersion,
                                 SerialNumber = infoResponse.SerialNumber,
                                 BuildNumber = infoResponse.BuildNumber,
                                 Application = infoResponse.Application
                             };

            return deviceInfo;
        }
        
        /// <summary>
        /// Reads batch after batch until every parameter is read or the connection drops; after a
        /// drop the dictionary holds only the batches finished so far. Keys are PNUs, and if the
        /// list repeats a PNU the first value read is kept.
        /// </summary>
        public async Task<Dictionary<ushort, double>> ReadParameters(List<Parameter> parameters)
        {
            var paramValues = new Dictionary<ushort, double>();
            
            this.MaxReadParameterCount = 12;
            int parameterIndex = 0;
            // Each batch holds at least one parameter, because the 32-bit stop in
            // GetReadParameters needs at least 11 slots already taken, so the index always
            // advances.
            while (parameterIndex < parameters.Count && this._remoteConsole.IsConnected)
            {
                var readParametersList = this.GetReadParameters(parameters, parameterIndex);
                var readParameterCount = readParametersList.Count;
                var parameterNumbers = this.GetReadParameterNumbers(readParametersList);

                var request = new
                {
                    Numbers = parameterNumbers
                };

                // The driver reply is cast to a byte array, and ResponseParser extracts each
                // parameter's value from it.
                var response = new ResponseParser((byte[])await this._remoteConsole.ExecDriverRequest("ecl.readParameters", request));

                foreach (var parameter in readParametersList)
                {
                    var parameterValue = response.GetValue(parameter);

                    if (!paramValues.ContainsKey(parameter.PNU))
                    {
                        paramValues.Add(parameter.PNU, parameterValue);
                    }
                }

                parameterIndex += readParameterCount;
                this.MaxReadParameterCount++;
            }

            return paramValues;
        }

        /// <summary>
        /// Takes parameters from startIndex while the slot count stays under the cap. Example with
        /// cap 12: eleven 16-bit parameters fill slots 0 to 10, and a following UI32 would need
        /// slots 11 and 12, so the loop stops and returns eleven parameters; that UI32 then starts
        /// the next batch.
        /// </summary>
        private List<Parameter> GetReadParameters(List<Parameter> parameters, int startIndex)
        {
            var result = new List<Parameter>();
            int readParamNumbersCount = 0;

            for (int i = startIndex; i < parameters.Count && readParamNumbersCount < this.MaxReadParameterCount; i++)
            {
                var parameter = parameters[i];
                
                // Only one slot is left and this parameter needs two, so it is left whole for the
                // next batch instead of being split.
                if (readParamNumbersCount == (this.MaxReadParameterCount-1) &&
                    (parameter.Type == "UI32" || parameter.Type == "I32"))
                {
                    break;
                }

                result.Add(parameter);
                readParamNumbersCount += (parameter.Type == "UI32" || parameter.Type == "I32") ? 2 : 1;
            }

            return result;
        }

        /// <summary>
        /// Builds the number list sent to the driver: a 16-bit parameter with PNU 20 gives [20], an
        /// I32 with PNU 20 gives [20, 21]. Its length equals the slot count computed in
        /// GetReadParameters.
        /// </summary>
        private ushort[] GetReadParameterNumbers(List<Parameter> readParametersList)
        {
            var result = new List<ushort>();

            foreach (var parameter in readParametersList)
            {
                result.Add(parameter.PNU);

                if (parameter.Type == "UI32" || parameter.Type == "I32")
                {
                    result.Add((ushort)(parameter.PNU + 1));
                }
            }

            return result.ToArray();
        }

        public async Task KeepAlive()
        {
            // The reply is discarded; only the request itself matters here.
            ushort[] parameterNumbers = { 8 };


            var request = new
                          {
                              Numbers = parameterNumbers
                          };

            await this._remoteConsole.ExecDriverRequest("ecl.readParameters", request);
        }

        /// <summary>
        /// Writes each edited value, keyed by PNU, in the dictionary's enumeration order. A PNU
        /// missing from parameters, an unknown type or a refused write throws, and values written
        /// before that point stay written.
        /// </summary>
        public async Task WriteParameters(Dictionary<ushort, double> editParameters, List<Parameter> parameters)
        {
            foreach (var par in editParameters)
            {
                var parameterNumber = par.Key;
                var showValue = par.Value;

                Parameter parameter = this.GetParameter(parameters, parameterNumber);
                var writeValue = this.GetRealParameterValue(showValue, parameter);

                bool result;

                if (parameter.Type == "I32" || parameter.Type == "UI32")
                {
                    result = await this.Write32BitParameterValue(parameterNumber, writeValue);
                }
                else
                {
                    result = await this.Write16BitParameterValue(parameterNumber, writeValue);
                }

                if (!result)
                {
                    throw new Exception($"Ошибка записи значения параметра {parameterNumber}: {showValue}.");
                }
            }
        }

        private Parameter GetParameter(List<Parameter> parameters, ushort parameterNumber)
        {
            var result = parameters.Where(x => x.PNU == parameterNumber).
                                FirstOrDefault();

            if (result == null)
            {
                throw new Exception($"Параметр с номером {parameterNumber} отсутствует в конфигурации.");
            }

            return result;
        }

        /// <summary>
        /// Scales the shown value and turns it into the raw bit pattern to send. Example: 21.5 with
        /// Scale 10 gives 215; -5 with Scale 1 for I16 gives 0xFFFFFFFB, whose low 16 bits 0xFFFB
        /// are its two's-complement form. Convert rounds halves to the even integer, and a negative
        /// value for an unsigned type or a value beyond the Int32 or UInt32 range throws
        /// OverflowException.
        /// </summary>
        private uint GetRealParameterValue(double showValue, Parameter parameter)
        {
            showValue *= parameter.Scale;
            uint writeValue;

            switch (parameter.Type)
            {
                case "I8":
                case "I16":
                case "I32":
                    writeValue = (uint)Convert.ToInt32(showValue);
                    break;

                case "UI8":
                case "UI16":
                case "UI32":
                    writeValue = Convert.ToUInt32(showValue);
                    break;

                default:
                    throw new Exception($"Неизвестный тип данных: {parameter.Type}.");
            }

            return writeValue;
        }

        /// <summary>
        /// Writes the high 16 bits to PNU and the low 16 bits to PNU+1; for example 0x00012345
        /// sends 0x0001 and then 0x2345. If the high write is refused, the low write is not
        /// attempted.
        /// </summary>
        private async Task<bool> Write32BitParameterValue(ushort parameterNumber, uint writeValue)
        {
            var highValue = (ushort)((writeValue & 0xFFFF0000) >> 16);

            var highRequest = new
                            {
                                number = parameterNumber,
                                value = highValue
                            };
            bool highWritten = await this._remoteConsole.ExecDriverRequest("ecl.writeParameter", highRequest);

            if (!highWritten)
            {
                return false;
            }

            return await this.Write16BitParameterValue((ushort)(parameterNumber + 1), writeValue);
        }

        private async Task<bool> Write16BitParameterValue(ushort parameterNumber, uint writeValue)
        {
            // Only the low 16 bits are sent; any higher bits are dropped.
            var lowValue = (ushort)writeValue;

            var request = new
            {
                number = parameterNumber,
                value = lowValue
            };

            return await this._remoteConsole.ExecDriverRequest("ecl.writeParameter", request);
        }

        public Task DisconnectAsync() => this._remoteConsole.DisconnectAsync();
        #endregion
    }
}
