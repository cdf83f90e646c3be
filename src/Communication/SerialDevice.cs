namespace Norremex.Communication
{
    /// <summary>
    /// One serial port found on the system. Two devices are equal when port and description are.
    /// </summary>
    public class SerialDevice
    {
        public string PortName { get; private set; }
        public string Describe { get; private set; }

        public SerialDevice(string portName, string describe)
        {
            PortName = portName;
            Describe = describe;
        }

        public override bool Equals(object obj)
        {
            SerialDevice other = obj as SerialDevice;
            return other != null && PortName == other.PortName && Describe == other.Describe;
        }

        public override int GetHashCode()
        {
            return (PortName + "|" + Describe).GetHashCode();
        }

        public override string ToString()
        {
            return Describe;
        }
    }
}
