/*
 * Checks properties that models compute from raw strings: the monitor's device status from two
 * connection strings, and resource type and status enums.
 */
using CALVIVO.Common;
using CALVIVO.Model;
using Xunit;

namespace CALVIVO.Tests
{
    public class ModelRuleTests
    {
        [Fact]
        public void MonitorIsValidOnlyOnceUsbAndMonitorAreBothConnected()
        {
            var monitor = new DeviceMonitorDataModel();
            monitor.USBStatus = "Connected";
            // The status comparison is case-sensitive, so lowercase "connected" keeps the device
            // invalid.
            monitor.MonitorStatus = "connected";
            Assert.Equal(MonitorDeviceStatus.NoMonitorDevice, monitor.deviceStatus);
            Assert.False(monitor.MonitorIsConnected);

            // The device becomes ValidMonitorDevice only once both strings are exactly
            // "Connected".
            monitor.MonitorStatus = "Connected";
            Assert.Equal(MonitorDeviceStatus.ValidMonitorDevice, monitor.deviceStatus);
        }

        [Fact]
        public void ResourceTypeAndStatusAreParsedFromTheirStrings()
        {
            // The numeric string "1" maps to Video.
            var resource = new ResourceDataModel() { typeId = "1", status = "Downloading" };
            Assert.Equal(ResourceType.Video, resource.ResourceType);
            Assert.Equal(ResourceStatu.Downloading, resource.ResourceStatus);

            // The enum name also parses.
            resource.typeId = "App";
            // An unrecognized status falls back to None.
            resource.status = "Unknown";
            Assert.Equal(ResourceType.App, resource.ResourceType);
            Assert.Equal(ResourceStatu.None, resource.ResourceStatus);
        }
    }
}
