using System;
using Drivers.Dorrevia.X10.Descriptors.Manifest;

namespace ECL310_RemoteConsole
{
    /// <summary>
    /// Парсер данных ЕСL.
    /// </summary>
    class ResponseParser
    {
        /// <summary>
        /// Текущий байт.
        /// </summary>
        private int _currentByte = 0;
        
        /// <summary>
        /// Массив байт, используемый парсером для формирования значений.
        /// </summary>
        private readonly byte[] _bytes;

        /// <summary>
        /// Конструирует объект <see cref="ResponseParser"/>.
        /// </summary>
        /// <param name="bytes">Массив байт, используемый парсером для формирования значений.</param>
        public ResponseParser(byte[] bytes)
        {
            // The array is kept as given, so later changes by the caller are seen by the parser.
            _bytes = bytes;
        }

        /// <summary>
        /// Возвращает значение <c>parameter</c> из массива байт.
        /// </summary>
        /// <param name="parameter">Параметр.</param>
        /// <returns>Значение параметра.</returns>
        /// <exception cref="Exception">Ошибочный диапазон.</exception>
        public double GetValue(Parameter parameter)
        {
            // Only catches a cursor already past the end; a partially available value fails later
            // inside Array.Copy.
            if (_currentByte >= _bytes.Length)
            {
                throw new Exception("Указатель на текущий байт за границей байт ответа устройства.");
            }

            double value;

            switch (parameter.Type)
            {
                // I8 and UI8 still consume two bytes, so 8-bit values occupy a full 16-bit slot in
                // the reply.
                case "I8":
                case "I16":
                    value = GetInt16();
                    break;

                case "UI8":
                case "UI16":
                    value = GetUInt16();
                    break;

                case "I32":
                    value = GetInt32();
                    break;

                case "UI32":
                    value = GetUInt32();
                    break;

                default:
                    throw new Exception("Неизвестный тип данных: " + parameter.Type + ".");
            }

            // Integer division does not apply because value is double; e.g. raw 215 with Scale 10
            // gives 21.5. A Scale of 0 yields infinity or NaN, not an exception.
            return value / parameter.Scale;
        }

        /// <summary>
        /// Возвращает текущее значение <see cref="Int16"/>.
        /// </summary>
        /// <returns>Значение <see cref="Int16"/>.</returns>
        private Int16 GetInt16()
        {
            return BitConverter.ToInt16(ReverseBytes(2), 0);
        }

        /// <summary>
        /// Возвращает текущее значение <see cref="UInt16"/>.
        /// </summary>
        /// <returns>Значение <see cref="UInt16"/>.</returns>
        private UInt16 GetUInt16()
        {
            return BitConverter.ToUInt16(ReverseBytes(2), 0);
        }

        /// <summary>
        /// Возвращает текущее значение <see cref="Int32"/>.
        /// </summary>
        /// <returns>Значение <see cref="Int32"/>.</returns>
        private Int32 GetInt32()
        {
            return BitConverter.ToInt32(ReverseBytes(4), 0);
        }

        /// <summary>
        /// Возвращает текущее значение <see cref="UInt32"/>.
        /// </summary>
        /// <returns>Значение <see cref="UInt32"/>.</returns>
        private UInt32 GetUInt32()
        {
            return BitConverter.ToUInt32(ReverseBytes(4), 0);
        }

        /// <summary>
        /// Возвращает массив байт указанной длины.
        /// </summary>
        /// <param name="length">Длина массива байт.</param>
        /// <returns>Массив байт.</returns>
        private byte[] ReverseBytes(int length)
        {
            var bytes = new byte[length];
            // Each read moves the cursor, so parameters must be requested in the same order and
            // with the same types as they lie in the reply. Array.Copy throws when fewer than
            // length bytes remain.
            Array.Copy(_bytes, _currentByte, bytes, 0, length);
            // The reply is big-endian; reversing turns it into the little-endian order
            // BitConverter expects on x86 Windows, e.g. bytes 0x01 0x02 become 0x0201 reversed,
            // read as 0x0102 = 258.
            Array.Reverse(bytes);
            _currentByte += length;
            return bytes;
        }
    }
}
