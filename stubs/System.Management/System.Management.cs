// Stand-in for the notebook firmware's WMI interface, which Mono's System.Management does not
// implement. It holds only what OneKeyTheater's WMIACPI.cs and MainForm.cs use, with the
// signatures of .NET Framework's System.Management, and keeps the firmware's state as files in
// the folder $STANDIN_DIR:
// - WMIACPI_IO: the one instance of that class has as IOBytes the content of this file (128 zero
//   bytes while it is absent); Put() writes IOBytes back to it. Other classes have no instances.
// - <event class>, e.g. WMIACPIEvent: a started watcher looks for this file about every 100 ms,
//   reads and deletes it, and raises EventArrived on its own thread with the bytes as EvtBytes.
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace System.Management
{
    /// <summary>
    /// The scope's path is ignored here, while .NET's ManagementScope keeps it as its Path and
    /// connects to that namespace when first used.
    /// </summary>
    static class StandIn
    {
        public static string FilePath(string name)
        {
            return Path.Combine(Environment.GetEnvironmentVariable("STANDIN_DIR"), name);
        }
    }

    public class ManagementScope
    {
        public ManagementScope(string path)
        {
        }
    }

    public class EventQuery
    {
    }

    public class WqlEventQuery : EventQuery
    {
        internal string EventClassName;

        public WqlEventQuery(string eventClassName)
        {
            EventClassName = eventClassName;
        }
    }

    public class ObjectQuery
    {
    }

    public class SelectQuery : ObjectQuery
    {
        internal string ClassName;

        public SelectQuery(string className)
        {
            ClassName = className;
        }
    }

    public enum ManagementStatus
    {
        NoError = 0
    }

    public class ManagementException : SystemException
    {
        public ManagementStatus ErrorCode { get; private set; }
    }

    public class PropertyData
    {
        public object Value { get; internal set; }
    }

    public class PropertyDataCollection
    {
        private Dictionary<string, PropertyData> properties = new Dictionary<string, PropertyData>();

        /// <summary>
        /// A name never set throws KeyNotFoundException here, while .NET's PropertyDataCollection
        /// throws a ManagementException with ErrorCode NotFound.
        /// </summary>
        public virtual PropertyData this[string propertyName]
        {
            get { return properties[propertyName]; }
        }

        internal void Set(string propertyName, object value)
        {
            if (!properties.ContainsKey(propertyName))
            {
                properties[propertyName] = new PropertyData();
            }
            properties[propertyName].Value = value;
        }
    }

    public class ManagementBaseObject : IDisposable
    {
        private PropertyDataCollection properties = new PropertyDataCollection();

        public virtual PropertyDataCollection Properties
        {
            get { return properties; }
        }

        /// <summary>
        /// A property is added the first time it is set here, while .NET's SetPropertyValue throws
        /// a ManagementException for a name the class does not define.
        /// </summary>
        public void SetPropertyValue(string propertyName, object propertyValue)
        {
            properties.Set(propertyName, propertyValue);
        }

        // The stand-in's objects hold nothing to release.
        public void Dispose()
        {
        }
    }

    public class ManagementPath
    {
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal string StateFile;

        public ManagementPath Put()
        {
            File.WriteAllBytes(StateFile, (byte[])Properties["IOBytes"].Value);
            return new ManagementPath();
        }
    }

    public class ManagementObjectCollection : IDisposable
    {
        private List<ManagementBaseObject> objects;

        internal ManagementObjectCollection(List<ManagementBaseObject> objects)
        {
            this.objects = objects;
        }

        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(objects.GetEnumerator());
        }

        public void Dispose()
        {
        }

        public class ManagementObjectEnumerator : IDisposable
        {
            private List<ManagementBaseObject>.Enumerator enumerator;

            internal ManagementObjectEnumerator(List<ManagementBaseObject>.Enumerator enumerator)
            {
                this.enumerator = enumerator;
            }

            public ManagementBaseObject Current
            {
                get { return enumerator.Current; }
            }

            public bool MoveNext()
            {
                return enumerator.MoveNext();
            }

            public void Dispose()
            {
            }
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private SelectQuery query;

        /// <summary>
        /// The scope is ignored, and a query that is not a SelectQuery makes the cast throw
        /// InvalidCastException. .NET's searcher uses the scope and takes any ObjectQuery.
        /// </summary>
        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            this.query = (SelectQuery)query;
        }

        public ManagementObjectCollection Get()
        {
            var objects = new List<ManagementBaseObject>();

            if (query.ClassName == "WMIACPI_IO")
            {
                var io = new ManagementObject { StateFile = StandIn.FilePath("WMIACPI_IO") };
                io.SetPropertyValue("IOBytes", File.Exists(io.StateFile) ? File.ReadAllBytes(io.StateFile) : new byte[128]);
                objects.Add(io);
            }
            return new ManagementObjectCollection(objects);
        }

        public void Dispose()
        {
        }
    }

    public class EventArrivedEventArgs : EventArgs
    {
        internal EventArrivedEventArgs(ManagementBaseObject newEvent)
        {
            NewEvent = newEvent;
        }

        public ManagementBaseObject NewEvent { get; private set; }
    }

    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class ManagementEventWatcher
    {
        private WqlEventQuery query;
        private ManualResetEvent stopped = new ManualResetEvent(false);

        public event EventArrivedEventHandler EventArrived;

        /// <summary>
        /// Here too the scope is ignored, and a query other than a WqlEventQuery makes the cast
        /// throw. .NET's watcher takes any EventQuery.
        /// </summary>
        public ManagementEventWatcher(ManagementScope scope, EventQuery query)
        {
            this.query = (WqlEventQuery)query;
        }

        public void Start()
        {
            stopped.Reset();
            new Thread(Watch) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            stopped.Set();
        }

        private void Watch()
        {
            string file = StandIn.FilePath(query.EventClassName);

            while (!stopped.WaitOne(100))
            {
                if (!File.Exists(file))
                {
                    continue;
                }

                byte[] bytes = File.ReadAllBytes(file);
                File.Delete(file);

                var newEvent = new ManagementBaseObject();
                newEvent.SetPropertyValue("EvtBytes", bytes);
                if (EventArrived != null)
                {
                    EventArrived(this, new EventArrivedEventArgs(newEvent));
                }
            }
        }
    }
}
