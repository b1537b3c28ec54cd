/*
 * Exercises the hardware buses once from the constructor: one-byte SPI, I2C and GPIO operations
 * run in turn, and the using declarations dispose the GPIO controller, I2C device, I2C bus and SPI
 * device in reverse order when the constructor returns.
 */
using System;
using System.Device.Gpio;
using System.Device.I2c;
using System.Device.Spi;

namespace ToolControlHardware
{
    internal class HwTest
    {
        /// <summary>
        /// Creating an instance performs all the hardware access, so construction needs SPI bus 1,
        /// I2C bus 1 and GPIO pin 1 to be available.
        /// </summary>
        internal HwTest()
        {
            using SpiDevice spiDevice = SpiDevice.Create(new SpiConnectionSettings(1, 1)
            {
                ClockFrequency = 6250000, // 6.25MHz
                Mode = SpiMode.Mode3
            });
            // Each SPI call moves one byte from a new zeroed array, and the bytes read back are
            // discarded.
            spiDevice.Read(new Span<byte>(new byte[1]));
            spiDevice.Write(new ReadOnlySpan<byte>(new byte[1]));
            spiDevice.TransferFullDuplex(new ReadOnlySpan<byte>(new byte[1]), new Span<byte>(new byte[1]));

            using I2cBus i2cBus = I2cBus.Create(1);
            using I2cDevice i2cDevice = i2cBus.CreateDevice(0x0A);
            // These go to the device at address 0x0A; WriteRead writes one byte and then reads one
            // back.
            i2cDevice.Write(new ReadOnlySpan<byte>(new byte[1]));
            i2cDevice.Read(new Span<byte>(new byte[1]));
            i2cDevice.WriteRead(new ReadOnlySpan<byte>(new byte[1]), new Span<byte>(new byte[1]));

            // The controller closes the pin when it is disposed at the end of this constructor.
            using GpioController gpioController = new GpioController();
            // Opened as an output, so the write drives pin 1 high.
            GpioPin pin = gpioController.OpenPin(1, PinMode.Output);
            pin.Write(PinValue.High);

            // The handler's body is empty, so pin changes have no effect.
            pin.ValueChanged += OnPinValueChanged;
            pin.SetPinMode(PinMode.Output);
        }

        private void OnPinValueChanged(object sender, PinValueChangedEventArgs pinValueChangedEventArgs)
        {
        }
    }
}
