// Stand-in for WMI (System.Management), a Windows service that Mono does not provide. It holds
// only the members Form1 calls: a watcher polls SerialPort.GetPortNames() every WITHIN seconds of
// its query and raises EventArrived for each port that appeared (__InstanceCreationEvent) or went
// away (__InstanceDeletionEvent), its TargetInstance holding DeviceID = the port name.
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace System.Management
{
    public class WqlEventQuery
    {
        internal readonly string Query;

        public WqlEventQuery(string query)
        {
            Query = query;
        }
    }

    public class PropertyData
    {
        public string Name { get; internal set; }
        public object Value { get; internal set; }
    }

    public class ManagementBaseObject
    {
        public List<PropertyData> Properties { get; } = new List<PropertyData>();

        public object this[string propertyName]
        {
            // An unknown property name makes First throw InvalidOperationException here, whereas
            // System.Management throws ManagementException.
            get { return Properties.First(p => p.Name == propertyName).Value; }
        }

        internal ManagementBaseObject(string name, object value)
        {
            Properties.Add(new PropertyData { Name = name, Value = value });
        }
    }

    public class EventArrivedEventArgs : EventArgs
    {
        public ManagementBaseObject NewEvent { get; internal set; }
    }

    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class ManagementEventWatcher
    {
        public event EventArrivedEventHandler EventArrived;

        private readonly bool creation;
        private readonly int within;
        private ManualResetEvent stop;

        public ManagementEventWatcher(WqlEventQuery query)
        {
            creation = query.Query.Contains("__InstanceCreationEvent");
            within = int.Parse(Regex.Match(query.Query, @"WITHIN\s+(\d+)").Groups[1].Value);
        }

        public void Start()
        {
            stop = new ManualResetEvent(false);
            ManualResetEvent stopped = stop;
            string[] known = SerialPort.GetPortNames();
            new Thread(() =>
            {
                while (!stopped.WaitOne(within * 1000))
                {
                    string[] now = SerialPort.GetPortNames();
                    foreach (string port in creation ? now.Except(known) : known.Except(now))
                    {
                        ManagementBaseObject target = new ManagementBaseObject("DeviceID", port);
                        EventArrived?.Invoke(this, new EventArrivedEventArgs { NewEvent = new ManagementBaseObject("TargetInstance", target) });
                    }
                    known = now;
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            stop?.Set();
        }
    }
}
