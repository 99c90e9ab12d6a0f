/*
 * Extracts the weight from a pricing scale's serial output, which arrives in one of two shapes.
 * ResolveWeightData first looks for the end pair 0x0A 0x0D and reads either a 20-byte
 * weight-price-amount line or, when the separators do not match, the five bytes just before that
 * pair. Failing that, it looks for the end sequence of the reply to the one-byte command that
 * SendGetWeightCmd sends. ResolveWeight and ResolveWeightResponsive turn the weight bytes into a
 * decimal, the first inserting an implied three-place point and the second using the point the
 * scale sends.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Printer.HardwareDevice.Device.Channel;
using HardwareDevice.Enums;
using HardwareDevice.Extens;
using HardwareDevice.EleScale.DataTransfer;
using NLog;

namespace HardwareDevice.EleScale.Contract
{
    /// <summary>
    /// 大华ACS-BA03计价秤
    /// </summary>
    public class DaHuaAcsPricingScale : AbstractScaleProcessor
    {
        private static readonly Logger s_logger = LogManager.GetLogger("hardware");
        private const Byte PadByte = (Byte)' ';
        /// <summary>
        /// Keeps the low four bits of each byte, so ASCII digits 0x30 to 0x39 become 0 to 9.
        /// </summary>
        private const Byte DataMask = 0x0F;
        private const Byte MinusByte = 0x2D;
        private const Byte DecimalPointSign = 0x2E;
        
        private static readonly Byte[] Separator = { 0x20, 0x20 };
        private static readonly Byte[] EndSign = { 0x0A, 0x0D };
        private static readonly Byte[] ResponsiveEndSign = { 0x20, 0x4B, 0x47 };
        private static readonly Byte[] ResponsiveStartSign = { 0x02, 0x20 };
        private static readonly Byte[] ResponsiveReadWeightInstruction = { 0x50 };
      
        private const int ResponsiveWeightLength = 6;
        private const int ResponsiveMaxWait = 200;
        private const int WeightLength = 5;
        private const int PriceLength = 5;
        private const int AmountLength = 6;

        /// <summary>
        /// 2 start bytes + 6 weight bytes + 3 end bytes = 11.
        /// </summary>
        private static readonly int ResponsiveDataLength = ResponsiveStartSign.Length + ResponsiveWeightLength + ResponsiveEndSign.Length;
        private static readonly int SeparatorLength = Separator.Length;
        /// <inheritdoc />
        public DaHuaAcsPricingScale(SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {
        }

        /// <inheritdoc />
        public override ScaleWeightData ResolveWeightData(byte[] weightDataBytes)
        {
            var index = weightDataBytes.FindSequenceReversed(0, EndSign);
            if (index > -1)
            {
                // 5 + 2 + 5 + 2 + 6 = 20 bytes directly before the end pair. Example: an end pair
                // at 25 gives begin 5, so bytes 5 to 24 are checked, with separators expected at
                // offsets 5 and 12 of that slice.
                var start = WeightLength + SeparatorLength + PriceLength + SeparatorLength + AmountLength;
                var begin = index - start;
                if (begin > -1)
                {
                    var data = weightDataBytes.Skip(begin).Take(start).ToArray();
                    var isFirstSeparator = data.Skip(WeightLength).Take(SeparatorLength).SequenceEqual(Separator);
                    var isSecondSeparator = data.Skip(WeightLength + SeparatorLength + PriceLength).Take(SeparatorLength)
                        .SequenceEqual(Separator);
                    if (isFirstSeparator && isSecondSeparator)
                    {
                        var weightArray = data.Take(WeightLength);
                        return ResolveWeight(weightArray);
                    }
                }

                // Reached when the buffer is too short for the full line or a separator is not two
                // spaces; only the five bytes before the end pair are read. When both separators
                // match, the result of ResolveWeight above is returned even if it is Error, so
                // this path is not tried.
                begin = index - WeightLength;
                if (begin > -1)
                {
                    var weightArray = weightDataBytes.Skip(begin).Take(WeightLength);
                    return ResolveWeight(weightArray);
                }
            }

            index = weightDataBytes.FindSequenceReversed(0, ResponsiveEndSign);
            if (index > -1)
            {
                // index minus 8 points at the expected start pair; the 11-byte reply is cut from
                // there and accepted only if it begins with 0x02 0x20.
                var begin = index - (ResponsiveDataLength - ResponsiveEndSign.Length);
                if (begin > -1)
                {
                    var responsiveData = weightDataBytes.Skip(begin).Take(ResponsiveDataLength).ToArray();
                    if (responsiveData.FindSequence(0, ResponsiveStartSign) == 0)
                    {
                        var weightArray = responsiveData.Skip(ResponsiveStartSign.Length).Take(ResponsiveWeightLength);
                        return ResolveWeightResponsive(weightArray);
                    }
                }
            }

            return ScaleResult.Error;
        }

        private ScaleWeightData ResolveWeight(System.Collections.Generic.IEnumerable<byte> fullWeightBytes)
        {
            // Only leading space padding is dropped; a space after the first digit stays and the
            // mask turns it into 0.
            var weightBytes = fullWeightBytes.SkipWhile(item => item == PadByte);

            var weightBuilder = new StringBuilder();
            foreach (var b in weightBytes)
            {
                if (b == MinusByte)
                    weightBuilder.Append("-");
                else
                    weightBuilder.Append(b & DataMask);
            }

            // The last three digits become decimals. Example: ' 1250' becomes '1250' and then
            // '1.250'; fewer than three characters give Error.
            if (weightBuilder.Length >= 3)
            {
                weightBuilder.Insert(weightBuilder.Length - 3, ".");

                if (decimal.TryParse(weightBuilder.ToString(), out var weight))
                {
                    return ScaleWeightData.FromWeightAutoStableFirst(weight);
                }
            }

            return ScaleResult.Error;
        }

        private ScaleWeightData ResolveWeightResponsive(System.Collections.Generic.IEnumerable<byte> fullWeightBytes)
        {
            var weightBytes = fullWeightBytes.SkipWhile(item => item == PadByte);

            var weightBuilder = new StringBuilder();
            foreach (var b in weightBytes)
            {
                // Here the point comes from the data and none is inserted.
                if (b == DecimalPointSign)
                    weightBuilder.Append(".");
                else if (b == MinusByte)
                    weightBuilder.Append("-");
                else
                    weightBuilder.Append(b & DataMask);
            }

            if (decimal.TryParse(weightBuilder.ToString(), out var weight))
            {
                return ScaleWeightData.FromWeightAutoStableFirst(weight);
            }

            return ScaleResult.Error;
        }

        /// <inheritdoc />
        protected override async Task SendGetWeightCmd()
        {
            // The single byte 0x50 requests the reply form decoded in the second half of
            // ResolveWeightData.
            await _channel.SendAsync(ResponsiveReadWeightInstruction);
            if (s_logger.IsTraceEnabled)
                s_logger.Trace("向秤发送命令(hex)：" + ResponsiveReadWeightInstruction.ToHexString(true));
        }
    }
}
